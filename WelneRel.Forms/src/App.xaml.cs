/*
 * Sets up the Forms application. The constructor shows DottedLinePage and, except on iOS, calls
 * Stats.InitiallizePlayer. OnStart starts App Center except on iOS and logs a start event through
 * Stats. OnSleep waits for Stats.PostStatsAsync to finish.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using WelneRel.Core;

namespace WelneRel.Forms
{
	public partial class App : Application
	{
		public App()
		{
			InitializeComponent();

			MainPage = new DottedLinePage();
			if (Device.RuntimePlatform != Device.iOS)
				WelneRel.Core.Stats.InitiallizePlayer(this.GetAppName(), this.GetAppVersion());

		}

		protected override void OnStart()
		{
			if (Device.RuntimePlatform != Device.iOS)
				AppCenter.Start("ios=YOUR_IOS_APP_SECRET;" + "android=YOUR_ANDROID_APP_SECRET", typeof(Analytics), typeof(Crashes));

			// This runs on every platform, including iOS, where InitiallizePlayer was skipped in
			// the constructor.
			Stats.LevelUp("App", "started on: " + Device.RuntimePlatform);

		}

		protected override void OnSleep()
		{
			// Wait() blocks the calling thread until posting ends, so OnSleep does not return
			// before the stats are sent.
			Stats.PostStatsAsync().Wait();
		}

		protected override void OnResume()
		{
			// Handle when your app resumes
		}
	}
}
