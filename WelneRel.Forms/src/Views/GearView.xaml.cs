/*
 * A three-tab gear screen (shop, closet, deliveries) that swaps one fragment into a shared content
 * area for the chosen tab. Each tab handler runs the same steps in order: set this view's tutorial
 * id, run the tutorial check, refresh the team on the main page, show the fragment and recolour
 * the tab labels. A fragment is built the first time its tab is chosen and reused after that. The
 * constructor opens the shop tab.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;
using WelneRel.Core;

namespace WelneRel.Forms.Views
{

	public partial class GearView : MaskedContentView
	{

		/// <summary>
		/// Each fragment stays null until its tab is first chosen, so returning to a tab reuses the
		/// same instance.
		/// </summary>
		private GearShopFragment _gearShopFragment;
		private GearClosetFragment _gearClosetFragment;
		private GearDeliveriesFragment _gearDeliveriesFragment;

		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		/// <summary>
		/// Only the selected tab's label gets this colour; the other two are set to white.
		/// </summary>
		private readonly Color _navActiveColor = (Color)Application.Current.Resources["GreenGradient"];

		public GearView()
		{
			InitializeComponent();

			// This must follow InitializeComponent, because the handler uses the XAML-defined
			// content area and labels; sender and args are unused.
			OnShopGearClicked(null, EventArgs.Empty);
		}

		public void SetToDeliveries() {
			// The handler ignores sender and args, so any values work.
			OnDeliveriesClicked(new object(), new EventArgs());
		}

		private void OnShopGearClicked(object sender, EventArgs e)
		{					
			Theme.SetTutorialId(this, "Tutorial-Gear-Shop");
			_navigation.BasePage.CheckTutorial();
			_navigation.MainPage.UpdateBizTeam();

			if (_gearShopFragment == null)
			{
				_gearShopFragment = new GearShopFragment();
			}
			_lazyContentView.SetContent(_gearShopFragment);

			// The chained assignment whitens both other labels, so only one label shows the active
			// colour.
			_gearDeliveriesLabel.TextColor = _gearClosetLabel.TextColor = Color.White;
			_gearShopLabel.TextColor = _navActiveColor;
		}

		private void OnMyClosetClicked(object sender, EventArgs e)
		{
			Theme.SetTutorialId(this, "Tutorial-Gear-Closet");
			_navigation.BasePage.CheckTutorial();
			_navigation.MainPage.UpdateBizTeam();

			if (_gearClosetFragment == null)
			{
				_gearClosetFragment = new GearClosetFragment();
			}
			_lazyContentView.SetContent(_gearClosetFragment);

			_gearShopLabel.TextColor = _gearDeliveriesLabel.TextColor = Color.White;
			_gearClosetLabel.TextColor = _navActiveColor;
		}


		private void OnDeliveriesClicked(object sender, EventArgs e)
		{
			Theme.SetTutorialId(this, "Tutorial-Gear-Deliveries");
			_navigation.BasePage.CheckTutorial();
			_navigation.MainPage.UpdateBizTeam();

			if (_gearDeliveriesFragment == null)
			{
				_gearDeliveriesFragment = new GearDeliveriesFragment();
			}
			_lazyContentView.SetContent(_gearDeliveriesFragment);

			_gearClosetLabel.TextColor = _gearShopLabel.TextColor = Color.White;
			_gearDeliveriesLabel.TextColor = _navActiveColor;
		}
	}
}
