/*
 * Sets which profile extras show, based on the binding context player and its crew value, and
 * opens the matching popups or fragment when tapped.
 */
using System;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A player's profile: avatar, name and fame with its parts. For the local player it also
	/// offers the crew (the crew advert when crewless) and the gear.
	/// </summary>
	public partial class FameView : StackLayout
	{
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public FameView()
		{
			InitializeComponent();
			// Calling it here applies the visibility rules to the context the view already has.
			OnBindingContextChanged();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			// Until _crewAd is set, nothing is changed.
			if (_crewAd == null)
				return;

			var player = BindingContext as ElementViewModel;
			// The context counts as local only if it is the same object the resolver returns for
			// "Player".
			var isLocal = player != null && player == _gameViewModel.Resolver.Lookup<ElementViewModel>("Player");
			var crew = isLocal ? _gameViewModel.Resolver.Lookup<ElementViewModel>("This.Properties.MyCrew", player) : null;
			// The player is in a crew when MyCrew holds a non-empty string. A missing element or a
			// non-string value counts as crewless.
			var inCrew = !string.IsNullOrEmpty(crew?.Value as string);

			_crewAd.IsVisible = _crewAdDivider.IsVisible = isLocal && !inCrew;
			_viewCrewButton.IsVisible = isLocal && inCrew;
			_gearDetails.IsVisible = isLocal;
		}

		private async void OnJoinCrewClicked(object sender, EventArgs e)
		{
			await _navigation.ShowPopup<CrewlessView>();
		}

		private async void OnViewCrewClicked(object sender, EventArgs e)
		{
			await _navigation.ShowPopup<CrewPopup>();
		}

		private async void OnGearDetailsClicked(object sender, EventArgs e)
		{
			// The popup is closed before the root fragment changes.
			await _navigation.HidePopup();
			await _navigation.SetRootFragment<GearView>();
		}
	}
}
