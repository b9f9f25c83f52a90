/*
 * Binds one view to the house entry for the player's current level and a second view to the entry
 * one level lower, when there is one.
 */
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Views
{
	public partial class UpgradeHouseFragment : Grid
	{
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

		public UpgradeHouseFragment()
		{
			InitializeComponent();

			// For example, level 3 reads the entry keyed "NBALife.Game.Systems.House.Houses.3".
			var level  = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.House.Level").Value.ToInt();
		    var house = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Game.Systems.House.Houses." + level);

			_currentHouse.BindingContext = house;

		    // Below level 2 the lower view is hidden and left unbound.
		    if (level < 2)
		    {
                _previousHouse.IsVisible = false;
                return;
		    }

         var previousHouse = _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Game.Systems.House.Houses." + (level - 1));
            _previousHouse.BindingContext = previousHouse;
		}
	}
}
