/*
 * Handles the learn button by reading the current personal trainer id, building a key from it,
 * resolving that key to a workout and opening an exercise list with it.
 */
using System;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class PersonalTrainerFragment
    {

        /// <summary>
        /// Field initializers resolve both services from the container before the constructor body
        /// runs.
        /// </summary>
        private readonly GameViewModel _gameViewModel = Core.ServiceContainer.Resolve<GameViewModel>();
        private readonly NavigationService _navigation = Core.ServiceContainer.Resolve<NavigationService>();

        public PersonalTrainerFragment()
        {
            InitializeComponent();
        }

        private async void OnLearnClicked(object sender, EventArgs e)
        {
            var id = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.BizTeam.PersonalTrainer.Current");
            var currentInterface =
                $"NBALife.Game.Interfaces.BizTeam.PersonalTrainers.{id.Value}";
            var workoutId = _gameViewModel.Resolver.Lookup<ElementViewModel>(currentInterface);
            // The workout element itself, not its Value, is passed as the navigation argument.
            await _navigation.PushFragment<ExerciseListFragment>(workoutId);
        }
    }
}
