/*
 * Runs the Android app inside FormsHost, from its splash activity through MainActivity, and checks
 * what the platform layer does. Each test builds a host with Start, which ends on a new player's
 * DraftDayPage, or with OnMainPage, which also ends on MainPage. It then acts through the
 * launcher's Home, Return and Restart, or calls services inside host.Invoke, and waits on
 * conditions with RunUntil. The hosts are disposed by using. Process-wide state, namely
 * status.json, AssetManager.Root and the static MediaPlayer, SoundPool and NotificationManager
 * hooks, is put back in finally blocks so later tests see it unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.Services;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Droid;
using WelneRel.Forms.Droid.Controls;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xunit;
using XApplication = Xamarin.Forms.Application;

namespace WelneRel.Tests
{
	/// <summary>
	/// The Android start: the app started from its icon (SplashActivity, then MainActivity)
	/// through the launcher stand-in against the game server stand-in, its lifecycle, and the Android
	/// services as MainActivity registers them.
	/// </summary>
	public class AndroidStartTests
	{
		/// <summary>
		/// A new install: the splash opens MainActivity, whose login makes a new player.
		/// </summary>
		static FormsHost Start(TextWriter output = null)
		{
			// Starting at SplashActivity rather than MainActivity makes the splash-to-main
			// handover part of every test that uses this helper.
			var host = new FormsHost(activity: typeof(SplashActivity), output: output);
			host.RunUntil(() => host.Describe().StartsWith("== Page: DraftDayPage"));
			return host;
		}

		/// <summary>
		/// The player (Ann) is made on another device, and the app is started again.
		/// </summary>
		static FormsHost OnMainPage(TextWriter output = null)
		{
			var host = Start(output);
			// The wait needs both the MainPage description and PlacesFragment, so callers begin
			// with that fragment showing, not just the page.
			host.FinishPlayer("Places");
			host.RunUntil(() => host.Describe().StartsWith("== Page: MainPage") && host.Fragment is PlacesFragment);
			return host;
		}

		/// <summary>
		/// Resolution goes through host.Invoke, the same route the tests use for every other call
		/// into the app.
		/// </summary>
		static T Service<T>(FormsHost host) => host.Invoke(() => ServiceContainer.Resolve<T>());

		/// <summary>
		/// Runs the steps with the in-process server's status.json (beside it, in the tests' folder) set to the
		/// status given, then puts the file back; no other test runs meanwhile.
		/// </summary>
		static void WithStatus(string status, System.Action steps)
		{
			// The file's text is read before it is overwritten, so the finally can restore it
			// exactly even when an assertion inside steps throws.
			var path = Path.Combine(AppContext.BaseDirectory, "status.json");
			var up = File.ReadAllText(path);
			File.WriteAllText(path, status);
			try
			{
				steps();
			}
			finally
			{
				File.WriteAllText(path, up);
			}
		}

		[Fact]
		public void SplashOpensMainActivityWhoseLoginTakesTheSavedPlayerToMainPage()
		{
			var screens = new StringWriter();
			using var host = OnMainPage(screens);
			var shown = screens.ToString();
			// LastIndexOf takes the latest splash in the output, and each later IndexOf searches
			// only after the previous hit. Together they prove the order splash, then login, then
			// main page. The whole output is the failure message.
			var start = shown.LastIndexOf("== Activity: SplashActivity");
			var login = shown.IndexOf("== Page: LoginPage", start + 1);
			Assert.True(start >= 0 && login > start && shown.IndexOf("== Page: MainPage", login) > login, shown);
			// With no images to fetch, the login's progress still counts to 100.
			Assert.DoesNotContain("NaN%", shown);
			Assert.IsType<MainActivity>(host.Launcher.CurrentActivity);

			host.Tap("CrewIcon");
			host.RunUntil(() => host.Popup is CrewlessView);
		}

		[Fact]
		public void BackgroundSendsTheOfflineActionAndForegroundBringsBackTheServersProgress()
		{
			using var host = OnMainPage();
			var sent = new List<string>();
			// The offline action's path is looked up first, and every ApiMessage Id is then
			// recorded, so the wait below can see that this action was actually sent.
			var offline = host.Invoke(() => host.Game.Resolver.Lookup<ActionViewModel>("Offline").Path);
			var handle = host.Invoke(() => host.Game.Messenger.Subscribe<ApiMessage>(m => sent.Add(m.Id)));
			// The server refuses the saved login's token: the offline action signs in again, or the foreground is skipped.
			host.Invoke(() => host.Game.Server.Client.AuthToken = "stale");

			host.Launcher.Home();
			// Both conditions are needed: IsBackgrounded alone could turn true before the offline
			// action's message goes out.
			host.RunUntil(() => MainActivity.IsBackgrounded && sent.Contains(offline));
			// Meanwhile the player plays on elsewhere.
			host.RunOnServer("MELTANIALife.Player.Properties.Fame.Set", ("_Value", 120));
			host.Launcher.Return();
			// FAME 120 can only appear if the foreground fetched the value set on the server while
			// the app was away. IsBackgrounded must also be false again.
			host.RunUntil(() => host.Describe().Contains("button: FAME 120") && !MainActivity.IsBackgrounded);
			// Keeps the subscription handle reachable until after the last wait that reads sent.
			GC.KeepAlive(handle);
		}

		[Fact]
		public void MaintenanceInTheServersStatusFileStopsTheForegroundLoginWithTheMaintenancePopup()
		{
			using var host = OnMainPage();
			WithStatus("{ \"Maintenance\": true }", () =>
			{
				host.Launcher.Home();
				// Home then Return is the foreground path whose login reads the status file.
				host.Launcher.Return();
				host.RunUntil(() => host.Popup is AssistErrorPopup);
				Assert.Contains("under maintenance", host.Describe());
			});
		}

		[Fact]
		public void MaintenanceOnAReturnToTheIntroShowsNoPopupThereAndItsTextAtTheNextStart()
		{
			using var host = Start();
			WithStatus("{ \"Maintenance\": true }", () =>
			{
				host.Launcher.Home();
				host.Launcher.Return();
				// OnStart has ended once the app no longer counts as backgrounded.
				host.RunUntil(() => !MainActivity.IsBackgrounded);
				Assert.StartsWith("== Page: DraftDayPage", host.Describe());
				host.Restart();
				host.RunUntil(() => host.Describe().Contains("popup: OkayPopUp"));
				Assert.Contains("under maintenance", host.Describe());
			});
		}

		[Fact]
		public void AMinimumVersionAboveTheManifestsVersionNameAsksForAnUpdateOnAReturnAndAtAColdStart()
		{
			using var host = OnMainPage();
			WithStatus("{ \"MinimumVersion\": \"99.0\" }", () =>
			{
				host.Launcher.Home();
				host.Launcher.Return();
				// A minimum version of 99.0 sits above the manifest's version name, so the
				// foreground check raises AppUpdatePopUp.
				host.RunUntil(() => host.Popup is AppUpdatePopUp);
				host.Restart();
				// At a cold start the same popup is expected over LoginPage rather than MainPage.
				host.RunUntil(() => host.Describe().StartsWith("== Page: LoginPage") && host.Describe().Contains("popup: AppUpdatePopUp"));
			});
		}

		[Fact]
		public void ActivityResultsGoToPurchasesThenAchievementsThenFacebook()
		{
			using var host = Start();
			// The casts fail unless MainActivity registered the Android implementations behind
			// these service types.
			var purchases = (AndroidPurchaseService)Service<PurchaseService>(host);
			var achievements = (AndroidAchievementService)Service<IAchievementService>(host);
			var facebook = (AndroidFacebookService)Service<FacebookService>(host);
			host.Invoke(() =>
			{
				// The purchase screen's result, then the Play Games sign-in resolution's; Facebook takes the rest.
				Assert.True(purchases.HandleActivityResult(1001, Result.Canceled, null));
				Assert.False(purchases.HandleActivityResult(9000, Result.Canceled, null));
				Assert.True(achievements.HandleActivityResult(9000, Result.Canceled, null));
				Assert.False(purchases.HandleActivityResult(64206, Result.Ok, null));
				Assert.False(achievements.HandleActivityResult(64206, Result.Ok, null));
				Assert.True(facebook.HandleActivityResult(64206, Result.Ok, null));
			});
			// Each code is then sent through the current activity's own PerformActivityResult. The
			// app must still end on MainActivity afterwards.
			foreach (var code in new[] { 1001, 9000, 64206 })
				host.Invoke(() => host.Launcher.CurrentActivity.PerformActivityResult(code, Result.Canceled, null));
			host.RunUntil(() => host.Launcher.CurrentActivity is MainActivity);
		}

		[Fact]
		public void ThemeLoopsFromTheAssetsStopsInTheBackgroundAndSoundsPlayAtTheirVolume()
		{
			// The theme's asset, which the checkout does not hold, as the device has it.
			var assets = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welnerel-assets-" + Guid.NewGuid().ToString("N"))).FullName;
			// A one-byte file is enough, because the test checks the player's path, looping and
			// volume, not the audio.
			File.WriteAllBytes(Path.Combine(assets, "NBALifeTheme.mp3"), new byte[1]);
			// The asset root and both static events are shared by the whole process, so they are
			// saved here and undone in finally.
			var root = AssetManager.Root;
			var themes = new List<MediaPlayer>();
			var sounds = new List<(int, float)>();
			Action<MediaPlayer> started = themes.Add;
			Action<int, float> played = (id, volume) => sounds.Add((id, volume));
			AssetManager.Root = assets;
			MediaPlayer.Started += started;
			SoundPool.Played += played;
			try
			{
				using var host = OnMainPage();
				// The saved music setting is on, so the login starts the theme.
				var theme = host.Invoke(() => themes.Last());
				Assert.Equal(Path.Combine(assets, "NBALifeTheme.mp3"), theme.DataSource);
				Assert.True(theme.IsPlaying && theme.Looping);
				Assert.Equal(.6f, theme.LeftVolume);

				host.Launcher.Home();
				host.RunUntil(() => !theme.IsPlaying);
				host.Launcher.Return();
				// themes.Last() != theme means the return started a new MediaPlayer rather than
				// resuming the stopped one.
				host.RunUntil(() => themes.Last() != theme && themes.Last().IsPlaying);

				host.Invoke(() => Service<ISoundManager>(host).PlaySound(SoundFile.Swish));
				// The sound must play with the same .6 volume as the theme.
				Assert.Contains((0x7F08000B, .6f), sounds);
			}
			finally
			{
				AssetManager.Root = root;
				MediaPlayer.Started -= started;
				SoundPool.Played -= played;
				Directory.Delete(assets, true);
			}
		}

		[Fact]
		public void LocalNotificationIsScheduledAndShownOnlyWhileTheGameIsInTheBackground()
		{
			using var host = Start();
			var notifications = Service<ILocalNotifications>(host);
			var alarms = (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);
			// Keys that exist before queueing are recorded, so the single new alarm can be picked
			// out from any set during start.
			var before = alarms.Alarms.Keys.ToList();
			// 3600000 ms is the one hour queued below. The range check allows 5 s either way for
			// the time between reading the clock and queueing.
			var due = Java.Lang.JavaSystem.CurrentTimeMillis() + 3600000;
			host.Invoke(() => notifications.Queue("Workout", "Finish", TimeSpan.FromHours(1)));
			var alarm = Assert.Single(alarms.Alarms, a => !before.Contains(a.Key));
			Assert.InRange(alarm.Value, due - 5000, due + 5000);

			var shown = new List<Notification>();
			Action<int, Notification> notified = (id, notification) => shown.Add(notification);
			NotificationManager.Notified += notified;
			try
			{
				var receiver = new AlarmNotificationReceiver();
				host.Invoke(() => receiver.OnReceive(Application.Context, alarm.Key.Intent));
				// While the app is in the foreground, the receiver shows nothing. After Home, the
				// same intent yields exactly one notification, carrying the intent's Description
				// extra and opening MainActivity.
				Assert.Empty(shown);
				host.Launcher.Home();
				host.Invoke(() => receiver.OnReceive(Application.Context, alarm.Key.Intent));
				var notification = Assert.Single(shown);
				Assert.Equal(alarm.Key.Intent.GetStringExtra("Description"), notification.Text);
				Assert.Equal(typeof(MainActivity), notification.ContentIntent.Intent.ComponentType);
			}
			finally
			{
				NotificationManager.Notified -= notified;
			}

			// Deleting with the same two names removes that alarm from the manager.
			host.Invoke(() => notifications.Delete("Workout", "Finish"));
			Assert.DoesNotContain(alarm.Key, alarms.Alarms.Keys);
		}

		[Fact]
		public void PushRegistrationKeepsTheTokenAndAPushMessageShowsANotification()
		{
			using var host = Start();
			var settings = Service<ISettings>(host);
			// This returns null when PushSettings is missing or has no Token key, which the final
			// wait relies on.
			string Token() => settings.Read<Dictionary<string, string>>("PushSettings").GetAwaiter().GetResult()?.GetValueOrDefault("Token");
			// The device has no Google services, so the token comes only by a GCM broadcast.
			var receiver = new PushBroadcastReceiver();
			// The action becomes com.google.android.c2dm.intent.REGISTRATION or .RECEIVE, each
			// carrying one string extra.
			Intent Gcm(string action, string extra, string value) => new Intent("com.google.android.c2dm.intent." + action).PutExtra(extra, value);

			host.Invoke(() => receiver.OnReceive(Application.Context, Gcm("REGISTRATION", "registration_id", "token-1")));
			host.RunUntil(() => Token() == "token-1");

			var shown = new List<Notification>();
			Action<int, Notification> notified = (id, notification) => shown.Add(notification);
			NotificationManager.Notified += notified;
			try
			{
				host.Invoke(() => receiver.OnReceive(Application.Context, Gcm("RECEIVE", "message", "Your box is ready")));
				Assert.Equal("Your box is ready", Assert.Single(shown).Text);
			}
			finally
			{
				NotificationManager.Notified -= notified;
			}

			// A REGISTRATION intent carrying "unregistered" instead of a registration_id clears
			// the kept token.
			host.Invoke(() => receiver.OnReceive(Application.Context, Gcm("REGISTRATION", "unregistered", "token-1")));
			host.RunUntil(() => Token() == null);
		}

		[Fact]
		public async Task AchievementsNeedPlayGamesAndSignOutStopsTheAutomaticSignIn()
		{
			using var host = Start();
			var achievements = (AndroidAchievementService)Service<IAchievementService>(host);
			// The device has no Play services: signing in fails, and an unlock waits for a sign-in.
			var signIn = host.Invoke(() => achievements.SignIn());
			// The task comes out of Invoke unawaited, so its failure can be awaited and asserted
			// here with ThrowsAsync.
			Assert.Equal("Google Play Game Services not available.", (await Assert.ThrowsAsync<Exception>(() => signIn)).Message);
			// The unlock completes without throwing even though no sign-in happened.
			await host.Invoke(() => achievements.UnlockAchievement("com.alsavio.nbalife.onfire"));
			Assert.False(achievements.IsSignedIn);

			await host.Invoke(() => achievements.SignOut());
			// Sign-out is observed through the DeclineAutoSignIn flag being true in the Forms
			// application's Properties.
			host.RunUntil(() => XApplication.Current.Properties.TryGetValue("DeclineAutoSignIn", out var declined) && (bool)declined);
		}

		[Fact]
		public async Task SettingsAreKeptAsFilesInTheAppsFilesFolder()
		{
			using var host = Start();
			var settings = Service<ISettings>(host);
			// The new player's login, saved at the first start.
			var login = await settings.Read<Dictionary<string, string>>("Settings-Production");
			// The saved login's Username must match the one the running game holds.
			Assert.Equal(host.Invoke(() => host.Game.Settings.Username), login["Username"]);

			await settings.Write("Test", new Dictionary<string, string> { { "Key", "Value" } });
			// Each setting is one file, named by its key, under Context.FilesRoot.
			Assert.True(File.Exists(Path.Combine(Context.FilesRoot, "Test")));
			Assert.Equal("Value", (await settings.Read<Dictionary<string, string>>("Test"))["Key"]);
			// A key that was never written reads as an empty dictionary, not null.
			Assert.Empty(await settings.Read<Dictionary<string, string>>("Never written"));
		}

		[Fact]
		public void ExitFinishesMainActivityAndEndsTheApp()
		{
			using var host = Start();
			host.Invoke(() => Service<IExitService>(host).Exit());
			// WaitEnded gives up after 10000 ms and returns whether the app has ended.
			Assert.True(host.Launcher.WaitEnded(10000));
		}
	}
}
