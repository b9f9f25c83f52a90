// Stand-in for Xamarin.Azure.NotificationHubs.Android (WindowsAzure.Messaging), written for this project: the hub is not reached, nothing registers.
using Android.Content;
using Android.Runtime;

namespace WindowsAzure.Messaging
{
	[Register ("com/microsoft/windowsazure/messaging/NotificationHub", DoNotGenerateAcw = true)]
	public class NotificationHub : Java.Lang.Object
	{
		public NotificationHub (string notificationHubPath, string connectionString, Context context)
		{
			NotificationHubPath = notificationHubPath;
		}

		public string NotificationHubPath { get; }

		public virtual TemplateRegistration RegisterTemplate (string pnsHandle, string templateName, string template, params string[] tags)
			=> new TemplateRegistration (pnsHandle, templateName, template, tags);

		public virtual void UnregisterAll (string pnsHandle) { }
	}

	[Register ("com/microsoft/windowsazure/messaging/TemplateRegistration", DoNotGenerateAcw = true)]
	public class TemplateRegistration : Java.Lang.Object
	{
		internal TemplateRegistration (string pnsHandle, string templateName, string template, string[] tags)
		{
			PNSHandle = pnsHandle;
			TemplateName = templateName;
			Template = template;
			Tags = tags;
		}

		public string PNSHandle { get; }
		public string TemplateName { get; }
		public string Template { get; }
		public string[] Tags { get; }
	}
}
