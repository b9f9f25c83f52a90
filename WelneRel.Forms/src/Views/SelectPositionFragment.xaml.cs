/*
 * Handles the position step of player creation in the same way as the avatar step. The tapped
 * position's element id goes into the "_PlayerPosition" game parameter, and only that button gets
 * the PositionActiveBackground color. The first choice enables and restyles Next, which pushes the
 * name step.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class SelectPositionFragment : Grid
    {
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
        /// <summary>
        /// Holds the highlighted button so the next tap can reset its background; it is null before
        /// any tap.
        /// </summary>
        private WelneRel.Forms.Xaml.Button _selected;

        public SelectPositionFragment()
        {
            InitializeComponent();
        }

        private void OnPositionClicked(object sender, EventArgs e)
        {
            var button = (WelneRel.Forms.Xaml.Button)sender;
            // The template's button is bound to the position element; its id is what the creation
            // action reads from "_PlayerPosition".
            var element = (ElementViewModel)button.BindingContext;
            _gameViewModel.SetParameter("_PlayerPosition", element.Id, false);

            if (_selected != null)
            {
                _selected.BackgroundColor = Color.Transparent;
            }
            _selected = button;
            _selected.BackgroundColor = (Color)Application.Current.Resources["PositionActiveBackground"];

            // The name step cannot be reached until a position has been chosen, because Next
            // starts disabled; this branch runs only on the first choice.
            if (!_next.IsEnabled)
            {
                _next.IsEnabled = true;
                _next.Style = Application.Current.Resources["activePlayerCreationButton"] as Style;
            }
        }

        private async void OnNextClicked(object sender, EventArgs e)
        {
            await _navigation.PushFragment<SelectNameFragment>();
        }
    }
}
