/*
 * Shows a house panel that switches between an upgrade button and a max-level label based on the
 * next house level read from the game view model's resolver, and on tap opens a build screen for
 * the house entry of that level.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class HouseView : Border
	{
	    /// <summary>
	    /// Both services are resolved in field initializers, which run before the constructor body
	    /// and InitializeComponent.
	    /// </summary>
	    private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
		
		public HouseView()
		{
			InitializeComponent();
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (!(BindingContext is ElementViewModel)) { return; }
            var current = _gameViewModel.Resolver.Lookup<ElementViewModel>("DalvaVan.UI.Systems.House.HouseUI.NextHouseLevel");
            if (current == null) { return; }
            var nextLevel = current.Value.ToInt();
			
            // The flags are complementary, so exactly one is visible: next level 8 shows the
            // button, 9 shows the max-level text.
            _upgradeButton.IsVisible = nextLevel <= 8;
            _maxLevelText.IsVisible = nextLevel > 8;
        }

	    public async void OnUpgradeClicked(object sender, EventArgs e)
	    {
	        if (!(BindingContext is ElementViewModel)) { return; }

	        var nextLevel = _gameViewModel.Resolver.Lookup<ElementViewModel>("DalvaVan.UI.Systems.House.HouseUI.NextHouseLevel");
	        if (nextLevel == null) { return; }

	        var level = nextLevel.Value.ToInt();
	        // The house key is built from the level number, e.g. level 3 gives
	        // "DalvaVan.Game.Systems.House.Houses.3".
	        var nextHouse = _gameViewModel.Resolver.Lookup<ElementViewModel>("DalvaVan.Game.Systems.House.Houses." + level);

	        await _navigation.PushFragment<BuildHouseFragment>(nextHouse);
	    }
	}
}
