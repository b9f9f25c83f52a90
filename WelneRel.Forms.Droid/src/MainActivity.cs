/*
 * Hosts the Forms app on Android: OnCreate sets the Core.Platform statics, crash reporting and
 * server endpoints, then hands ServiceContainer a factory for each platform service before
 * Forms.Init and LoadApplication, so every registration exists before App is built. The lifecycle
 * overrides then forward start, stop, pause, resume and destroy to services resolved from the
 * container. OnStart ignores the first start and otherwise brings the game back to the foreground,
 * while OnStop sends it to the background. The public static IsBackgrounded and SkipForeground
 * flags are shared with other code. OnActivityResult offers each result to three services in turn.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using HockeyApp.Android;
using BraneVel.MediationSDK;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.Services;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Droid.Controls;
using WelneRel.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using Resource = Android.Resource;
using WelneRel.Forms.Views;

namespace WelneRel.Forms.Droid
{
    [Activity(FinishOnTaskLaunch = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Set to true at the start of OnStop and cleared by OnStart only after the foreground work
        /// and a further 250 ms delay.
        /// </summary>
        public static bool IsBackgrounded;
        /// <summary>
        /// A one-shot flag: the next non-first OnStart resets it to false and skips the spinner and
        /// BringToForeground for that start.
        /// </summary>
        public static bool SkipForeground;

        private readonly AndroidLogger _logger = new AndroidLogger();
        /// <summary>
        /// Assigned only when the ISoundManager factory runs, so it stays null until then; OnStart
        /// and OnStop use null-conditional calls for that reason.
        /// </summary>
        private AndroidSoundManager _soundManager;
        /// <summary>
        /// The first OnStart comes right after OnCreate loaded the app, so it only clears this flag
        /// and skips the foreground refresh.
        /// </summary>
        private bool _firstStart = true;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // These statics are set before any service is registered or App is created, so
            // anything that reads them during construction sees these values.
            Core.Platform.Store = "google_play";
            Core.Platform.HttpHandler = new System.Net.Http.HttpClientHandler { AutomaticDecompression = System.Net.DecompressionMethods.GZip };
            Core.Platform.UseCustomSignalRClient = false;
            Core.Platform.String.Intern = string.Intern;

            HockeyApp.Android.CrashManager.Register(this, "YOUR_HOCKEYAPP_APP_ID", new CrashListener());
            FeedbackManager.Register(this, "YOUR_HOCKEYAPP_APP_ID");
            // This runs after CrashManager.Register, so it removes whatever
            // UnobservedTaskException subscribers exist at that moment.
            FixUnobservedTaskHandler();
            HockeyApp.Android.CrashManager.TerminateOnUnobservedTaskException = false;

            string resource = "https://api-dev.example";
            string clientId = "YOUR_DEV_CLIENT_ID";
            string tenantId = "tenant-dev.example";


            // resource, clientId and tenantId are reassigned below, and the AuthenticationClient
            // lambda captures the variables, so it sees those later values.
            Core.Platform.Environment = Core.ServerEnvironment.Prod;
            // The environment variable takes precedence when it is set; otherwise the literal
            // fallback address is used.
            App.ServerAddress = System.Environment.GetEnvironmentVariable("WELNEREL_SERVER") ?? "https://api-prod.example/pro";
            string hubName = "push-hub";
            string hubConnection = "YOUR_NOTIFICATION_HUB_CONNECTION_STRING";

            resource = "https://api-prod.example";
            clientId = "YOUR_PROD_CLIENT_ID";
            tenantId = "tenant-prod.example";

            // Each Register call hands the container a factory lambda rather than a ready
            // instance. The logger is the exception, registered as the existing _logger.
            ServiceContainer.Register<PurchaseService>(() => new AndroidPurchaseService
            {
                PublicKey1 = "LHHCHk@OCfjpijhF8v1C@PDG@@NB@P9@LHHCBfJB@PD@im@xvllNF9o5FH3qSkLo0uVu7C9BOcPw2Ed2ldD9bOcFJerpeVOtyC.1L*F7ysOTT*JRCpyMMHXbxvkG6F{0FUn5MMy5[VY6Nq7M8*jUuk`Q7{UM7HRknQPFb0TgTSJ3E4Gm{5.",
                PublicKey2 = "zZ4CIUxLQVU@Ixdt)FusrpR6uGoWL`MwPNasVID1QzJRHGIM`XWU{fSHofA:LVmCF0kpTL0OEjiELfOFhw{fTl[FR5`1mDOUjjV2oIQZuJIIzFA:ggz7EV@NM3D{iAzd`-",
                PublicKey3 = "sdKTSLGuDkyqe[5LliKKgNRikh2p2TQhUOYm1@Ze4qKO(PHSGE1{23N`rA04YGu`5;76HSJN,e{zRJGBRBA",
            });

            ServiceContainer.Register(() => new AuthenticationClient { Resource = resource, ClientId = clientId, TenantId = tenantId });
            PushService.ProjectId = "YOUR_GCM_PROJECT_ID";

            ServiceContainer.Register<Logger>(_logger);
            ServiceContainer.Register<ILocalNotifications>(() => new LocalNotification());
            ServiceContainer.Register<IRemoteNotifications>(() => new RemoteNotifications(this)
            {
                ElementPath = "DalvaVan.Player.Properties.PushNotification.Tags",
                ConnectionString = hubConnection,
                HubName = hubName
            });
            ServiceContainer.Register<ImageCache>(() => new ImageCacheSync());
            ServiceContainer.Register<IResolution>(() => new AndroidResolution());
            // Besides returning the manager, this factory stores it in _soundManager so the
            // lifecycle methods can restart or stop the theme directly.
            ServiceContainer.Register<ISoundManager>(() => _soundManager = new AndroidSoundManager(this));
            ServiceContainer.Register<ISettings>(() => new AndroidKeychainSettings(this));
            ServiceContainer.Register<IFeedbackService>(() => new FeedbackService());
            ServiceContainer.Register<IDeviceInfoService>(() => new AndroidDeviceInfoService());
            ServiceContainer.Register<IAttributionService>(() => new AndroidAttributionService { AppsFlyerKey = "YOUR_APPSFLYER_KEY" });
            ServiceContainer.Register<IAdService>(() => new AndroidAdService("YOUR_LORVODOR_APP_KEY", "YOUR_FACEBOOK_PLACEMENT_ID"));
            ServiceContainer.Register<IExitService>(() => new AndroidExitService(this));
            ServiceContainer.Register<IAchievementService>(() => new AndroidAchievementService(this));
            ServiceContainer.Register<FacebookService>(() => new AndroidFacebookService());

            // Forms must be initialised before LoadApplication, which creates App after all
            // registrations above are in place.
            Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());
        }

        /// <summary>
        /// Uses reflection to read TaskScheduler's static _unobservedTaskException delegate and
        /// remove it from the UnobservedTaskException event. That drops every subscriber combined
        /// into it. Any reflection failure, such as a missing field leading to a null dereference,
        /// is swallowed.
        /// </summary>
        private void FixUnobservedTaskHandler()
        {
            try
            {
                var type = typeof(TaskScheduler);
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static;
                var info = type.GetField("_unobservedTaskException", flags);
                var eventInfo = type.GetEvent("UnobservedTaskException", flags);
                var handler = info.GetValue(null) as Delegate;

                if (handler != null)
                {
                    eventInfo.RemoveEventHandler(null, handler);
                }
            }
            catch { }
        }

        /// <summary>
        /// While a page change is in progress the touch is consumed (true) and never dispatched, so
        /// taps cannot reach a page mid-transition.
        /// </summary>
        public override bool DispatchTouchEvent(Android.Views.MotionEvent ev)
        {
            if (NavigationService.IsPageChanging)
                return true;

            return base.DispatchTouchEvent(ev);
        }

        /// <summary>
        /// As an async void override, this returns to Android at the first await and finishes the
        /// foreground work later on the UI context.
        /// </summary>
        protected override async void OnStart()
        {
            base.OnStart();

            // The attribution service is notified on every start, including the first, because
            // this runs before the _firstStart check.
            if (ServiceContainer.TryResolve(out IAttributionService attribution))
                ((AndroidAttributionService)attribution).OnStart(this);

            if (_firstStart)
            {
                _firstStart = false;
                return;
            }

            // navigation is resolved outside the try so the catch blocks can use it. game stays
            // null if resolving fails, which the generic catch checks before logging.
            GameViewModel game = null; NavigationService navigation = ServiceContainer.Resolve<NavigationService>();
            try
            {
                _soundManager?.RestartTheme();
                game = ServiceContainer.Resolve<GameViewModel>();
                if (SkipForeground)
                    SkipForeground = false;
                else
                {
                    await navigation.ShowSpinner();
                    await game.BringToForeground();
                    await navigation.HideSpinner();
                }
            }
            catch (AppUpdateException)
            {
                // Update and maintenance errors only hide the spinner and show a popup, leaving
                // the session intact. Any other error is logged when game exists, then forces a
                // logout and resets to LoginPage.
                await navigation.HideSpinner();
                await navigation.ShowPopup<AppUpdatePopUp>();
            }
            catch (MaintenanceException exc)
            {
                await navigation.HideSpinner();
                await navigation.ShowPopup<AssistErrorPopup>(new Reason { UserMessage = "MaintenanceMode", Message = exc.Message });
            }
            catch (Exception e)
            {
                if (game != null)
                {
                    game.Logger.Important($"Error in WillEnterForeground: {e}");
                    game.Analytics.SendError(e);
                }
                await ((App)Xamarin.Forms.Application.Current).Logout();
                navigation.SetMainPage<LoginPage>();
            }

            // IsBackgrounded stays true through the foreground work and 250 ms after it, so code
            // checking it in that window still treats the app as backgrounded.
            await Task.Delay(250);
            IsBackgrounded = false;
        }

        protected override void OnResume()
        {
            base.OnResume();
            LorvoDor.OnResume(this);
        }

        /// <summary>
        /// IsBackgrounded is set before base.OnStop and before the awaited SendToBackground. Any
        /// failure, including an unresolvable GameViewModel, is silently ignored.
        /// </summary>
        protected override async void OnStop()
        {
            IsBackgrounded = true;
            base.OnStop();
            try
            {
                var game = ServiceContainer.Resolve<GameViewModel>();
                _soundManager?.StopTheme();
                await game.SendToBackground();
            }
            catch (Exception) { }

        }

        protected override void OnPause()
        {
            base.OnPause();
            LorvoDor.OnPause(this);
        }

        protected override void OnDestroy()
        {
            try
            {
                // The ad service is torn down before base.OnDestroy and the purchase service after
                // it. Each sits in its own try, so a failure in one does not skip the other.
                if (ServiceContainer.TryResolve(out IAdService adservice))
                    ((AndroidAdService)adservice).OnDestroy();
            }
            catch (Exception) { }
            base.OnDestroy();
            try
            {
                if (ServiceContainer.TryResolve(out PurchaseService service) && service is AndroidPurchaseService purchaseService)
                {
                    purchaseService.Disconnect();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handlers are tried in order: purchase, then achievements, and the first to return true
        /// ends the chain. The last resolved service receives the result whenever it is registered,
        /// whatever it returns.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            if (ServiceContainer.TryResolve(out PurchaseService purchaseService) && purchaseService is AndroidPurchaseService
                && ((AndroidPurchaseService)purchaseService).HandleActivityResult(requestCode, resultCode, data))
                return;
            if (ServiceContainer.TryResolve(out IAchievementService achievementService)
                && ((AndroidAchievementService)achievementService).HandleActivityResult(requestCode, resultCode, data))
                return;
            if (ServiceContainer.TryResolve(out FacebookService facebook))
            {
                ((AndroidFacebookService)facebook).HandleActivityResult(requestCode, resultCode, data);
                return;
            }
        }

        /// <summary>
        /// Crash reports upload without prompting. Description adds the last analytics screen when
        /// a GameViewModel resolves, and UserID reads the username element, falling back to the
        /// base value on any exception.
        /// </summary>
        class CrashListener : CrashManagerListener
        {
            public override bool ShouldAutoUploadCrashes()
            {
                return true;
            }

            public override string Description
            {
                get
                {
                    if (ServiceContainer.TryResolve(out GameViewModel game))
                        return "Last Screen: " + game.Analytics.LastScreen;
                    return string.Empty;
                }
            }

            public override string UserID
            {
                get
                {
                    try
                    {
                        var resolver = ServiceContainer.Resolve<GameViewModel>().Resolver;
                        return resolver.Lookup<ElementViewModel>("DalvaVan.Player.Properties.Username")?.Value.ToString();
                    }
                    catch { return base.UserID; }
                }
            }
        }
    }
}
