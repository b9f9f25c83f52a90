/*
 * Lets the player enter a name in a Xamarin.Forms view, capped at 16 characters and trimmed. Each
 * edit is checked after a 250 ms pause: locally, and also by the server client when it is online,
 * while a timer swaps a loading image every 500 ms. Each new edit cancels the previous edit's
 * token, so the label and Next button follow the latest text. Next stays disabled until a check
 * passes. Tapping Next stores the trimmed name as a parameter and pushes the number-selection
 * fragment.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Timer = System.Threading.Timer;

namespace WelneRel.Forms.Views
{
    public partial class SelectNameFragment : Grid
    {
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
        /// <summary>
        /// Replaced on every edit; cancelling it aborts the pending delay or server check started
        /// for the previous edit.
        /// </summary>
        private CancellationTokenSource _source;
        private const int _characterLimit = 16;
        private Timer _timer;
        /// <summary>
        /// Chooses which of the two loading images the next timer tick shows.
        /// </summary>
        private bool _flip = false;
        /// <summary>
        /// Set by the timer callback and cleared when the timer is stopped, so a new check does not
        /// restart an animation that is already running.
        /// </summary>
        private bool _running = false;

        public SelectNameFragment()
        {
            InitializeComponent();
            _username.TextChanged += TextEntered;

            var tap = new TapGestureRecognizer();
            tap.Tapped += OnHideKeyboardClicked;
            _tapView.GestureRecognizers.Add(tap);
            // Created stopped (infinite due time and period) and started by TextEntered. The
            // callback runs off the UI thread, so the image change is posted to the main thread.
            _timer = new Timer((state) =>
            {
                _running = true;
                Device.BeginInvokeOnMainThread(() =>
                {
                    _checkUserNameImage.Source = _flip ? "LoadingCircle" : "LoadingCircle2";
                });
                _flip = !_flip;
            }, null, Timeout.Infinite, Timeout.Infinite);
        }
        
        private async void TextEntered(object sender, TextChangedEventArgs e)
        {
            string userName = e.NewTextValue ?? string.Empty;
            // Only the last character is dropped, so typing a 17th character removes it. Setting
            // Text raises TextChanged again with the shortened value.
            if(userName.Length > _characterLimit)
            {
                userName = userName.Remove(userName.Length - 1);
                _username.Text = userName;
            }
            userName = userName.Trim();
            
            DisableNextButton();

            _source?.Cancel();
            _source = new CancellationTokenSource();

            try
            {
                // Debounce: a keystroke within 250 ms cancels this delay and this call returns
                // without checking.
                await Task.Delay(250, _source.Token);
            }
            catch (TaskCanceledException)
            {
                return;
            }

            try
            {
                if(String.IsNullOrEmpty(userName))
                {
                    throw new ReasonException(new Reason("Name must not be blank!", "PlayerNameBlank"));
                }
                // Tests the untrimmed entry text, not the trimmed name.
                if (_username.Text.Length > _characterLimit)
                {
                    throw new ReasonException(new Reason("Name must not be longer than 16 characters!", "Over16NameLimit"));
                }

                var client = _gameViewModel.Server.Client;
                // Offline, the name goes straight into game state with no server check.
                if (_gameViewModel.Server.IsOffline)
                {
                    _gameViewModel.State.Username = userName;
                }
                else
                {
                    if(!_running)
                    {
                        _timer.Change(0, 500);
                    }
                    await client.CheckUsername(userName, _source.Token);
                    // Reached only when the server accepts the name; failures stop the timer
                    // through DisableNextButton(true).
                    _timer.Change(Timeout.Infinite, Timeout.Infinite);
                    _running = false;
                }

                EnableNextButton();
                _reasonLabel.Text = "Nice Name!".Localize();
                _reasonLabel.IsVisible = true;
            }
            catch (TaskCanceledException)
            {
                //It is fine, do absolutely nothing
            }
            catch (OperationCanceledException)
            {
                //It is fine, do absolutely nothing
            }
            catch (ReasonException err)
            {
                // A user-message key is localized and preferred; otherwise the raw message is
                // shown.
                string message = !string.IsNullOrEmpty(err.Reason.UserMessage) ? err.Reason.UserMessage.Localize() : err.Reason.Message;
                _reasonLabel.Text = message;
                _reasonLabel.IsVisible = true;
                DisableNextButton(true);
            }
            catch(Exception)
            {
                _reasonLabel.Text = "PlayerNameError".Localize();
                _reasonLabel.IsVisible = true;
                DisableNextButton(true);
            }
        }

        void OnHideKeyboardClicked(object sender, EventArgs e)
        {
            _username.Unfocus();
        }

        async void OnNextClicked(object sender, EventArgs e)
        {

            // Rejects an empty entry even though the button is normally disabled until a check
            // passes.
            if (String.IsNullOrEmpty(_username.Text))
            {
                _reasonLabel.Text = "PlayerNameBlank".Localize();
                _reasonLabel.IsVisible = true;
                DisableNextButton();
                return;
            }
            _gameViewModel.SetParameter("_PlayerName", _username.Text.Trim());
            await _navigation.PushFragment<SelectNumberFragment>();
        }

        /// <summary>
        /// True marks a failed check: it shows the alert image and stops the animation. False only
        /// disables the button while a check is pending.
        /// </summary>
        private void DisableNextButton(bool setImage = false)
        {
            if(setImage)
            {
                _checkUserNameImage.Source = "RequirementsALERT.png";
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
                _running = false;
            }
            _done.IsEnabled = false;
            _done.Style = Application.Current.Resources["inactivePlayerCreationButton"] as Style;
        }

        private void EnableNextButton()
        {
            // Replaces the loading or alert image with the check mark.
            _checkUserNameImage.Source = "RequirementsCHECK.png";
            _done.IsEnabled = true;
            _done.Style = Application.Current.Resources["activePlayerCreationButton"] as Style;
        }
    }
}
