// Stand-in for HockeySDK.Xamarin (HockeyApp crash reports, feedback and metrics), written for this project: nothing is reported or kept.
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace HockeyApp
{
	public static class MetricsManager
	{
		public static void TrackEvent (string eventName, Dictionary<string, string> properties = null, Dictionary<string, double> measurements = null) { }
	}
}

namespace HockeyApp.Android
{
	public static class CrashManager
	{
		public static bool TerminateOnUnobservedTaskException { get; set; }

		/// <summary>
		/// The listener is ignored, so its upload choice, description and user ID are never read,
		/// unlike in HockeySDK's Register.
		/// </summary>
		public static void Register (Context context, string appIdentifier, CrashManagerListener listener) { }
	}

	[Register ("net/hockeyapp/android/CrashManagerListener", DoNotGenerateAcw = true)]
	public abstract class CrashManagerListener : Java.Lang.Object
	{
		protected CrashManagerListener () { }

		public virtual bool ShouldAutoUploadCrashes () => false;
		public virtual string Description => null;
		public virtual string UserID => null;
	}

	public static class FeedbackManager
	{
		public static void Register (Context context, string appIdentifier) { }
		public static void SetUserName (string userName) { }
		public static void ShowFeedbackActivity (Context context) { }
	}
}
