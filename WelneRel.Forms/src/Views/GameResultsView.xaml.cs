/*
 * Sets the exit button's command from the training camp value: when it is 3, the button navigates
 * forward to the session-complete fragment; otherwise it runs the exit-game action wrapped around
 * a modal back navigation.
 */
using System;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Views
{
    public partial class GameResultsView : Grid
    {
        readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

        public GameResultsView()
        {
            // Must run first so that _exitButton exists before its command is set.
            InitializeComponent();

            // If the lookup returns null, session is null, the test below is false, and the else
            // branch is used.
            var session = _gameViewModel.Resolver.Lookup<ElementViewModel>("Current.TrainingCamp")?.Value.ToInt();
            if (session == 3)
                _exitButton.Command = new NavigateExtension { Operation = NavigationOperation.Forward, Mode = NavigationMode.Fragment, Type = typeof(TrainingCampSessionComplete), Element = "NBALife.UI.Systems.LockerRoom.TrainingCamp.Session3" }.GetCommand(_exitButton);
            else
                _exitButton.Command = new ActionExtension { Id = "GameActionController.ExitGame", Command = new NavigateExtension { Operation = NavigationOperation.Back, Mode = NavigationMode.Modal }.GetCommand(_exitButton) }.GetCommand(_exitButton);
        }
    }
}
