/*
 * Schedules and cancels one-off local notifications through the Android alarm service, and posts
 * them when the alarm fires. Queue and Delete build the same broadcast PendingIntent, keyed by a
 * request code made from the queue and action ids, so Delete cancels what Queue set for the same
 * pair. When the alarm fires, the receiver reads the title and description extras and posts a
 * notification unless the app is in the foreground.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using Xamarin.Forms;
using Color = Android.Graphics.Color;

namespace WelneRel.Forms.Droid.Controls
{
    public class LocalNotification : ILocalNotifications
    {
        public void Queue(string queueId, string actionId, TimeSpan time)
        {
            // Calendar.Instance starts at the current time, and adding the offset gives the
            // absolute wall-clock time that RtcWakeup alarms need, e.g. now plus 90 minutes.
            Java.Util.Calendar cal = Java.Util.Calendar.Instance;
            cal.TimeInMillis += (long)time.TotalMilliseconds;

            var requestCode = GetRequestCode(queueId, actionId);

            AlarmManager am = Android.App.Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            var intent = new Intent(Android.App.Application.Context, typeof(AlarmNotificationReceiver));
            intent.PutExtra("Title", "NBALife".Localize());
            intent.PutExtra("Description", queueId.Localize());
            // UpdateCurrent reuses an existing PendingIntent with the same request code and intent
            // and replaces its extras, so queueing the same pair again reschedules the alarm
            // instead of adding a second one.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, requestCode, intent, PendingIntentFlags.UpdateCurrent);
            // SetExactAndAllowWhileIdle, available from API 23, fires at the exact time even while
            // the device is idle; older versions fall back to Set.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                am.SetExactAndAllowWhileIdle(AlarmType.RtcWakeup, cal.TimeInMillis, pendingIntent);
            else
                am.Set(AlarmType.RtcWakeup, cal.TimeInMillis, pendingIntent);
        }

        public void Delete(string queueId, string actionId)
        {
            var requestCode = GetRequestCode(queueId, actionId);

            AlarmManager am = Android.App.Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            var intent = new Intent(Android.App.Application.Context, typeof(AlarmNotificationReceiver));
            // PendingIntent matching ignores extras, so this intent without Title and Description
            // still matches the one built in Queue when the request code is the same.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, requestCode, intent, PendingIntentFlags.UpdateCurrent);
            am.Cancel(pendingIntent);
        }

        /// <summary>
        /// Joins both ids with a dash and hashes the result, so the pair ("a", "b") yields the hash
        /// of "a-b".
        /// </summary>
        int GetRequestCode(string queueId, string actionId)
        {
            var name = queueId + "-" + actionId;
            return name.GetHashCode();
        }
    }

    [BroadcastReceiver]
    public class AlarmNotificationReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // GetMyMemoryState fills in the importance of this app's own process, which decides
            // whether a notification is shown.
            ActivityManager.RunningAppProcessInfo info = new ActivityManager.RunningAppProcessInfo();
            ActivityManager.GetMyMemoryState(info);
            if(info.Importance == Importance.Foreground) //App running do not display a notification.
            {
                return;
            }

            var title = intent.GetStringExtra("Title");
            var description = intent.GetStringExtra("Description");

            var largeIcon = global::Android.Graphics.BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.full_icon);

            Intent backIntent = new Intent(context, typeof(MainActivity));
            Notification notification = new Android.Support.V7.App.NotificationCompat.Builder(context)
                .SetLargeIcon(largeIcon)
                .SetColor(Color.Rgb(38, 90, 252))
                .SetContentIntent(PendingIntent.GetActivity(context, 0, backIntent, PendingIntentFlags.UpdateCurrent))
                .SetSmallIcon(Resource.Drawable.Icon)
                .SetContentTitle(title)
                .SetContentText(description)
                .SetAutoCancel(true)
                .SetDefaults((int)NotificationDefaults.All)
                .Build();

            NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            // Every notification uses id 1, so a new one replaces any earlier one still shown
            // rather than stacking.
            notificationManager.Notify(1, notification);
        }
    }
}
