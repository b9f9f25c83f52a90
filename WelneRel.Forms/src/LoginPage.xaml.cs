/*
 * Runs the login screen: it shows a progress bar and percent label while the app's Login call
 * runs, then opens the next page. Outside dev builds the constructor starts a silent login at
 * once. The new-user and demo handlers start login from the buttons instead. Every handler wraps
 * its work in SetLoading calls, and OnProgess moves progress updates onto the main thread. After a
 * silent login, NavigateToGame picks the entry page from stored game values, applies the music and
 * sound-effect settings, and then plays a theme.
 */
using System;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using static WelneRel.Forms.Xaml.SoundFile;

namespace WelneRel.Forms
{
    public partial class LoginPage : BasePage
    {
        /// <summary>
        /// Used twice: as the milliseconds awaited after login, and as the animation length set
        /// once progress nears 100, so the bar can finish animating before the page changes.
        /// </summary>
        private const int LoadingDelay = 250;
        private readonly ISoundManager _soundManager = ServiceContainer.Resolve<ISoundManager>();

        public LoginPage()
        {
            InitializeComponent();
            _percentLabel.StringFormat = "{0}%";
            // OnSilentLogin is async void, so the constructor returns without waiting for it; in
            // dev builds nothing starts until a button is pressed.
            if (!WelneRel.Core.Platform.IsDev)
            {
                OnSilentLogin(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Of the chrome members below, only PopupGrid and BlurView return real views; the rest are
        /// null and HasTutorial is false.
        /// </summary>
        public override WelneRel.Forms.Xaml.Button BackButton => null;

        public override Grid PopupGrid => _popupGrid;

        public override BlurView BlurView => _blurView;

        public override Grid TopmostPopupGrid => null;

        public override BlurView TopmostBlurView => null;

        public override View BottomNavigation => null;

        public override Panel Fragment => null;

        public override WelneRel.Forms.Views.TutorialDialog TutorialDialog => null;

        public override View Spinner => null;

        public override SpotlightView Spotlight => null;

        public override bool HasTutorial => false;

        protected override void OnSizeAllocated(double width, double height)
        {
            // Keeps a 9:16 image that at least fills the page; for example, width 360 gives 640,
            // but a page height of 800 raises it to 800.
            var newHeight = width / 9.0 * 16.0;
            if (newHeight < height)
                newHeight = height;
            _image.WidthRequest = width;
            _image.HeightRequest = newHeight;
            base.OnSizeAllocated(width, height);
        }

        private async void OnNewUser(object sender, EventArgs e)
        {
            try
            {
                SetLoading(true);
                // Only this path passes true to Login; on success it records UserExists in the
                // "AppSettings" store and then opens DraftDayPage.
                await ((App) Application.Current).Login(true, OnProgess);
                await Task.Delay(LoadingDelay);
                await new Core.Models.PCLStorageSettings().Write("AppSettings", new AppSettings{ UserExists = true });
                _navigation.SetMainPage<DraftDayPage>();
            }
            catch (AppUpdateException)
            {
                // An update exception shows the update popup instead of navigating; any other
                // exception is swallowed, and finally only ends the loading state.
                await _navigation.ShowPopup<AppUpdatePopUp>();
            }
            catch
            {
            }
            finally
            {
                SetLoading(false);
            }
        }

        private async void OnSilentLogin(object sender, EventArgs e)
        {
            try
            {
                SetLoading(true);
                var game = await ((App) Application.Current).Login(false, OnProgess);
                await Task.Delay(LoadingDelay);
                // The game returned by Login decides which page opens next.
                await NavigateToGame(game);
            }
            catch (AppUpdateException)
            {
                await _navigation.ShowPopup<AppUpdatePopUp>();
            }
            catch
            {
            }
            finally
            {
                SetLoading(false);
            }
        }

        private async void OnDemoClicked(object sender, EventArgs e)
        {
            try
            {
                SetLoading(true);
                // This path awaits no delay and has no separate catch for AppUpdateException, so
                // an update exception is swallowed like any other.
                await ((App)Application.Current).Login(false, OnProgess);
                _navigation.NavigateToDemo();
            }
            catch
            {
            }
            finally
            {
                SetLoading(false);
            }
        }

        private void OnProgess(double percentage)
        {
            // The callback is passed into Login, so it marshals UI changes to the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // At 99 or above, the animation length matches the delay awaited after login.
                if (percentage >= 99.0)
                {
                    _progress.ValueAnimationLength = _percentLabel.ValueAnimationLength = LoadingDelay;
                }
                _percentLabel.Value = percentage;
                _progress.AnimatedValue = percentage;
            });
        }

        private async Task NavigateToGame(GameViewModel game)
        {
            // The default theme is used unless the "Game" case replaces it.
            var theme = SoundFile.MELTANIALifeTheme;

            // When this element is missing, MainPage opens, as it does for an unrecognised value.
            var nav = game.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Navigation.LoadScreen");
            if (nav != null)
            {
                switch (nav.Value.ToString())
                {
                    case "AvatarSelection":
                        _navigation.SetMainPage<DraftDayPage>();
                        break;

                    case "AvatarDone":
                        _navigation.SetMainPage<PlayerCreationPage>();
                        await _navigation.SetRootFragment<PlayerPreviewFragment>();
                        break;

                    case "OpenBox":
                        _navigation.SetMainPage<PlayerCreationPage>();
                        await _navigation.SetRootFragment<EndOfCreationTutorialFragment>();
                        break;

                    case "DealsApp":
                        _navigation.SetMainPage<MainAppPage>();
                        await _navigation.SetRootFragment<TeamsFragment>();
                        break;

                    case "Phone":
                        _navigation.SetMainPage<MainPage>();
                        await _navigation.ShowPopup<PhoneView>();
                        break;

                    case "Backpack":
                        _navigation.SetMainPage<MainPage>();
                        await _navigation.ShowPopup<BackpackView>();
                        break;

                    case "Game":
                        _navigation.SetMainPage<MainPage>();
                        await _navigation.SetRootFragment<LockerRoomFragment>();
                        // The game opens as a modal on top of the locker-room fragment on
                        // MainPage.
                        await _navigation.ShowModal<GamePage, GameView>();
                        theme = GameTheme;
                        break;

                    default:
                        _navigation.SetMainPage<MainPage>();
                        break;
                }
            }
            else
            {
                _navigation.SetMainPage<MainPage>();
            }

            var music = game.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Settings.Sounds.Music");
            var soundFx = game.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Settings.Sounds.SoundFX");
            if (music != null)
            {
                // A flag is enabled only when its value converts to 1; a missing element leaves
                // the manager's current flag unchanged.
                _soundManager.HasMusic = music.Value.ToInt() == 1;
            }

            if (soundFx != null)
            {
                _soundManager.HasSoundFX = soundFx.Value.ToInt() == 1;
            }

            // The theme plays after navigation and after the sound flags are set.
            _soundManager.PlayTheme(theme);
        }

        private void SetLoading(bool loading)
        {
            _layout.IsVisible = !loading;
            // While loading, the main layout is hidden and the progress controls are shown; when
            // loading ends, the reverse.
            _percentLabel.IsVisible = _progress.IsVisible = loading;
            if (!WelneRel.Core.Platform.IsDev)
            {
                // Outside dev builds both buttons are hidden whether loading starts or ends, so
                // only dev builds can show them.
                _newUser.IsVisible = _demo.IsVisible = false;
            }
        }
    }
}
