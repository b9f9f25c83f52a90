// Stand-in for Xamarin.Azure.NotificationHubs.Android (WindowsAzure.Messaging), written for this project: the hub is not reached, nothing registers.
using Android.Content;
using Android.Runtime;

namespace WindowsAzure.Messaging
{
	[Register ("com/microsoft/windowsazure/messaging/NotificationHub", DoNotGenerateAcw = true)]
	public class NotificationHub : Java.Lang.Object
	{
		public NotificationHub (string notificationHubPath, string connectionString, Context context) { }

		/// <summary>
		/// Returns a blank registration at once; the real method calls the hub over the network.
		/// </summary>
		public virtual TemplateRegistration RegisterTemplate (string pnsHandle, string templateName, string template, params string[] tags)
			=> new TemplateRegistration ();

		public virtual void UnregisterAll (string pnsHandle) { }
	}

	[Register ("com/microsoft/windowsazure/messaging/TemplateRegistration", DoNotGenerateAcw = true)]
	public class TemplateRegistration : Java.Lang.Object
	{
		internal TemplateRegistration () { }
	}
}
