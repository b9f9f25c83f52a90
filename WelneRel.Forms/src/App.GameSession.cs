/*
 * Sets up the app's services in a shared service container, builds the game view model and shows
 * the login page on startup. Login loads game state from the server and then starts a game loop.
 * Logout stops the loop, sends any queued analytics and tears down the view model. Errors
 * published on the view model's messenger reach OnError, which picks a popup and shows it on the
 * main thread. After a Logout, the next Login sees a null view model and builds a new one through
 * CreateViewModel.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using WelneRel.Forms.Views;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms
{
	public partial class App : Application
	{
		readonly NavigationService _navigation;
		ISoundManager _soundManager;
		GameViewModel _gameViewModel;
		GameLoop _loop;
		/// <summary>
		/// Token returned by the messenger subscription for OnError. Non-null means OnError is
		/// still subscribed; Logout unsubscribes with it and clears it.
		/// </summary>
		object _errorHandle;
		/// <summary>
		/// Guards against overlapping Logout calls: a second call returns at once until the finally
		/// block resets the flag.
		/// </summary>
		bool _loggingOut;

		/// <summary>
		/// Read inside the IServer factory lambda, so it has to be set before that lambda runs.
		/// </summary>
		public static string ServerAddress { get; set; }

		public App()
		{
			ServiceContainer.ResolveOrRegister<IResolution>(() => new DefaultResolution());
			ServiceContainer.ResolveOrRegister<ISynchronize>(() => new DeviceSynchronize());
			ServiceContainer.Register(_navigation = new NavigationService(this));

			ServiceContainer.Register<IServer>(() => new RemoteServer(ServiceContainer.Resolve<Logger>()) { Client = { Host = ServerAddress } });
			ServiceContainer.ResolveOrRegister<ISettings>(() => new PCLStorageSettings());
			ServiceContainer.ResolveOrRegister<ILiveXamlLoader>(() => new DefaultLiveXamlLoader());

			ServiceContainer.ResolveOrRegister<ISoundManager>(() => new DefaultSoundManager());

			// Runs before CreateViewModel and SetMainPage, so the XAML-defined parts of the app
			// exist before the view model and first page are built.
			InitializeComponent();

			CreateViewModel();

			_navigation.SetMainPage<LoginPage>();
		}

		void CreateViewModel()
		{
			string context = "MELTANIALife";
			_gameViewModel = new GameViewModel(context);
			// If the environment matches none of the three cases, no status URL is set here.
			switch (WelneRel.Core.Platform.Environment)
			{
			case ServerEnvironment.Development:
				_gameViewModel.Maintenance.Url = "https://status-dev.example/development/status.json";
				break;
			case ServerEnvironment.Staging:
				_gameViewModel.Maintenance.Url = "https://status-staging.example/staging/status.json";
				break;
			case ServerEnvironment.Production:
				_gameViewModel.Maintenance.Url = "https://status-production.example/production/status.json";
				break;
			}
			// When the variable is set, it overrides the URL chosen above whatever the
			// environment; a value of "X" gives "X/production/status.json".
			if (System.Environment.GetEnvironmentVariable("WELNEREL_SERVER") is string server) _gameViewModel.Maintenance.Url = server + "/production/status.json";

			AnalyticsViewModel analytics = _gameViewModel.Analytics;
			// Maps each analytics segment name to the property path it is read from.
			analytics.Segments = new System.Collections.Generic.Dictionary<string, string>()
			{
				{"Team", "Player.Properties.TeamId"},
				{"Picture", "Player.Properties.Avatar"},
				{"Avatar", "Player.Properties.Avatar.SelectedAvatar"},
				{"Level", "Player.Properties.Level"},
				{"Name", "Player.Properties.Name"},
				{"Username", "Player.Properties.Username"},
				{"Fame", "Player.Properties.Fame"},
				{"InACrew", "Player.Properties.InACrew"},
				{"PurchaseAmount", "Player.Properties.PurchaseAmount"},
				{"StartingCash", "Player.Properties.Segmentations.StartingCash"},
				{"DailyBox", "Player.Properties.Segmentations.DailyBox"},
				{"Tutorial", "Player.Properties.Segmentations.TutorialSelection"},
				{"TutorialVersion", "Player.Properties.Segmentations.TutorialSelection.Version"},
				{"Tasks", "Player.Properties.Segmentations.TaskSegment"},
				{"TasksVersion", "Player.Properties.Segmentations.TaskSegment.Version"},
				{"Segmentation2", "Player.Properties.Segmentations.Segmentation2"},
				{"Segmentation3", "Player.Properties.Segmentations.Segmentation3"},
				{"PurchaseStatus", "Player.Properties.Segmentations.PurchaseStatus"},
				{"PlayerDayStatus", "Player.Properties.Segmentations.PlayerDayStatus"},
				{"Segmentation4", "Player.Properties.Segmentations.Segmentation4"},
				{"Segmentation5", "Player.Properties.Segmentations.Segmentation5"},
				{"Segmentation6", "Player.Properties.Segmentations.Segmentation6"}
			};

			analytics.StartSession();

			// The handle is kept so Logout can remove this subscription.
			_errorHandle = _gameViewModel.Messenger.Subscribe<ErrorMessage>(OnError);

			ServiceContainer.Register(_gameViewModel);

			// ranking view model
			ServiceContainer.Register<RankingViewModel>(() => new RankingViewModel());
		}

		public async Task<GameViewModel> Login(bool newUser = false, Action<double> percentageCallback = null)
		{
			try
			{
				if (_gameViewModel == null)
					CreateViewModel();

				// For a new user, the saved username and password are cleared and the settings
				// saved before the server load starts.
				if (newUser)
				{
					_gameViewModel.Settings.Username = _gameViewModel.Settings.Password = null;
					await _gameViewModel.Settings.Save();
				}

				await _gameViewModel.LoadFromServer(percentageCallback);

				// A fresh loop is created, registered and started for each login, and only after
				// the load has finished without throwing.
				_loop = new GameLoop();
				ServiceContainer.Register(_loop);
				_loop.Start();

				return _gameViewModel;
			}
			catch (AppUpdateException)
			{
				// Update errors go straight to the caller, with no error popup and no logout.
				throw;
			}
			catch (Exception ex)
			{
				// Reported before Logout runs, because OnError reads _gameViewModel and Logout
				// sets it to null.
				OnError(new ErrorMessage { Reason = new Reason(ex) });

				Logout();

				throw ex;
			}
		}

		public async Task Logout()
		{
			if (_loggingOut) return;

			_loggingOut = true;

			try
			{
				if (_errorHandle != null)
				{
					_gameViewModel.Messenger.Unsubscribe(_errorHandle);
					_errorHandle = null;
				}


				if (_loop != null)
				{
					_loop.Stop();
					_loop = null;
				}

				if (_gameViewModel != null)
				{
					// The field is cleared before the first await, so a login that runs meanwhile
					// builds a fresh view model instead of reusing this one.
					var gameViewModel = _gameViewModel;
					_gameViewModel = null;

					try
					{
						// Queued events are removed and sent in a single request with the device
						// info, only when at least one exists. A failed send is logged and does
						// not stop the logout.
						var analyticEvents = gameViewModel.Analytics.DequeueAll();

						if (analyticEvents != null && analyticEvents.Count > 0)
						{
							await gameViewModel.Server.Client.SendAnalytics(new AnalyticsRequest() { Events = analyticEvents, Device = gameViewModel.Analytics.Device });
						}
					}
					catch (Exception ex)
					{
						gameViewModel.Logger.Important("Error in Logout: " + ex);
					}

					// These two calls still run when the analytics send fails.
					gameViewModel.Logout();
					gameViewModel.Dispose();
				}
			}
			finally
			{
				_loggingOut = false;
			}
		}

		void OnError(ErrorMessage message)
		{
			// Needs _gameViewModel to be non-null when the message arrives.
			_gameViewModel.Analytics.SendError(message.Reason);

			// The popup work is posted to the main thread and runs later, after OnError has
			// returned.
			Device.BeginInvokeOnMainThread(async delegate
			{
				string msg = null;
				try
				{
					// Resolved lazily on the first error and reused after that.
					if (_soundManager == null)
						_soundManager = ServiceContainer.Resolve<ISoundManager>();


					if (!String.IsNullOrEmpty(message.Reason.UserMessage))
					{
						// Each of the four special keys shows its own popup only if that popup is
						// not already the current one. It then returns early, so the shared
						// warning sound at the end does not play a second time.
						if (message.Reason.UserMessage == "BuyMoreJuice")
						{
							if (_navigation.CurrentPopup as JuicePopUp == null)
							{
								await _navigation.ShowPopup<JuicePopUp>(null);
								_soundManager.PlaySound(SoundFile.Warning);
							}

							return;
						}

						if(message.Reason.UserMessage == "CheckAccountShort")
						{
							if (_navigation.CurrentPopup as MoreMoneyPopUp == null)
							{
								await _navigation.ShowPopup<MoreMoneyPopUp>(null);
								_soundManager.PlaySound(SoundFile.Warning);
							}

							return;
						}

						if(message.Reason.UserMessage == "NoPhysicalHealthItems")
						{
							if(_navigation.CurrentPopup as PhysicalHealthJuicePopUp == null)
							{
								await _navigation.ShowPopup<PhysicalHealthJuicePopUp>(null);
								_soundManager.PlaySound(SoundFile.Warning);
							}

							return;
						}

						if(message.Reason.UserMessage == "NoMentalHealthItems")
						{
							if(_navigation.CurrentPopup as MentalHealthJuicePopUp == null)
							{
								await _navigation.ShowPopup<MentalHealthJuicePopUp>(null);
								_soundManager.PlaySound(SoundFile.Warning);
							}

							return;
						}

						// Any other user message is localized and shown in an okay popup.
						msg = message.Reason.UserMessage.Localize();
						await _navigation.ShowPopup<OkayPopUp>(msg);
					}
					else
					{
						msg = message.Reason.Message;
						// With no user message, a raw message containing 502 or 503 is treated as
						// maintenance; anything else maps to the no-reason text.
						if (msg.Contains("503") || msg.Contains("502"))
							msg = "MaintenanceMode".Localize();
						else
							msg = "NoReasonCode".Localize();

						// If Localize hands back the key unchanged, the raw reason message is
						// shown instead of the key.
						if (msg == "NoReasonCode" || msg == "MaintenanceMode")
							msg = message.Reason.Message;

						await _navigation.ShowPopup<LogoutPopUp>(msg);
					}

					_soundManager.PlaySound(SoundFile.Warning);
				}
				catch (Exception e)
				{
					// If showing the popup throws, a plain alert is shown with the prepared text,
					// or with the exception's message when no text was set.
					if (String.IsNullOrEmpty(msg))
						msg = e.Message;

					await MainPage.DisplayAlert("Oops!", msg, "Okay");
				}
			});
		}
	}
}
