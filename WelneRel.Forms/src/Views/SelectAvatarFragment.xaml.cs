/*
 * Handles the avatar step of player creation. A tapped avatar's element id is stored as the
 * "_PlayerAvatar" game parameter, and its button is framed white while the previously framed one
 * is cleared. The first choice enables Next and restyles it, and Next pushes the position step.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class SelectAvatarFragment : Grid
    {
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
        /// <summary>
        /// Holds the one framed button so the next tap can clear it; it is null before the first
        /// tap.
        /// </summary>
        private WelneRel.Forms.Xaml.Button _selected;

        public SelectAvatarFragment()
        {
            InitializeComponent();
        }

        private void OnAvatarClicked(object sender, EventArgs e)
        {
            var button = (WelneRel.Forms.Xaml.Button)sender;
            // The template's button is bound to the avatar element; its id is what the creation
            // action reads from "_PlayerAvatar".
            var element = (ElementViewModel)button.BindingContext;
            _gameViewModel.SetParameter("_PlayerAvatar", element.Id, false);

            if (_selected != null)
            {
                _selected.BorderColor = Color.Transparent;
            }
            _selected = button;
            _selected.BorderColor = Color.White;

            // Next stays disabled until an avatar is chosen; later taps find it enabled and skip
            // the restyle.
            if (!_next.IsEnabled)
            {
                _next.IsEnabled = true;
                _next.Style = Application.Current.Resources["activePlayerCreationButton"] as Style;
            }
        }

        private async void OnNextClicked(object sender, EventArgs e)
        {
            await _navigation.PushFragment<SelectPositionFragment>();
        }
    }
}
