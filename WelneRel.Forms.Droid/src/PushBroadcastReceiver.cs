/*
 * Accepts GCM message, registration and retry broadcasts, only from senders holding the C2DM send
 * permission. The Gcm.Client base class forwards each broadcast to PushService.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Gcm.Client;

namespace WelneRel.Forms.Droid
{
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.gcm.intent.RETRY" }, Categories = new[] { "@PACKAGE_NAME@" })]
    public class PushBroadcastReceiver : GcmBroadcastReceiverBase<PushService>
    {
    }
}
