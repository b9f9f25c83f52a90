/*
 * Handles GCM callbacks. Incoming messages become a tap-to-open system notification, and
 * registration changes are passed to the app's remote-notification service. The logger and
 * notification service come from ServiceContainer. Both may be missing, so every use is
 * null-conditional.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Util;
using Android.Widget;
using Gcm.Client;
using WelneRel.Core;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Receives raw payload data in <see cref="OnMessage"/>
    /// This handles Google Cloud Messaging (Google Play Services)
    /// The device will request an authentication token from GCM and register with Azure Notification Hubs
    /// </summary>
    [Service]
    public class PushService : GcmServiceBase
    {
        /// <summary>
        /// This must be set before Android creates the service, because the constructor passes it
        /// to the GCM base class.
        /// </summary>
        public static string ProjectId { get; set; }

        public const int NotificationId = 1;

        public PushService()
            : base(ProjectId)
        {
            LoadServices();
        }

        /// <summary>
        /// TryResolve leaves a field null if nothing is registered. The registration callbacks call
        /// this again, so services registered after construction are still picked up.
        /// </summary>
        private void LoadServices()
        {
            if (_logger == null)
            {
                ServiceContainer.TryResolve(out _logger);
            }
            if (_notifications == null)
            {
                ServiceContainer.TryResolve(out _notifications);
            }
        }

        private Logger _logger;
        private IRemoteNotifications _notifications;

        protected override void OnError(Context context, string errorId)
        {
            _logger?.Important($"GCM Error: {errorId}");
        }

        protected override void OnMessage(Context context, Intent intent)
        {
            // The "message" extra matches the $(message) field in the hub template. If it is
            // missing or empty, no notification is shown.
            string msg = intent.Extras.GetString("message");
            if (!string.IsNullOrEmpty(msg))
            {
                var largeIcon = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.ic_launcher);
                var notification = new Android.Support.V7.App.NotificationCompat.Builder(this)
                    .SetLargeIcon(largeIcon)
                    .SetColor(Color.Rgb(38, 90, 252))
                    .SetContentIntent(PendingIntent.GetActivity(this, 0, new Intent(this, typeof(MainActivity)), 0))
                    .SetSmallIcon(Resource.Drawable.status_icon)
                    .SetContentTitle(context.Resources.GetString(Resource.String.app_name))
                    .SetContentText(msg)
                    .SetAutoCancel(true)
                    .SetDefaults(Android.Support.V4.App.NotificationCompat.DefaultAll)
                    .Build();
                var manager = (NotificationManager)GetSystemService(NotificationService);
                // Every message uses the fixed id 1, so a new message replaces the one already
                // showing instead of adding another.
                manager.Notify(NotificationId, notification);
            }
        }

        protected override void OnRegistered(Context context, string registrationId)
        {
            LoadServices();
            _logger?.Important($"GCM registered successfully.");
            // The GCM registration id becomes the token that RemoteNotifications later registers
            // with the hub.
            _notifications?.RegisterToken(registrationId);
        }

        protected override void OnUnRegistered(Context context, string registrationId)
        {
            LoadServices();
            _logger?.Important("GCM unregistered!");
            _notifications?.UnregisterToken(registrationId);
        }
    }
}
