/*
 * Switches one search view between player and crew searches. A single ApiViewModel, set as the
 * binding context, is shared by both tabs; each tab handler clears its results, retargets its
 * endpoint, swaps the result template and recolors the tabs.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Views {
	public partial class SpotlightFragment : MaskedContentView {
		private ApiViewModel _apiViewModel;
		private const string _crewsApi = @"crews/search";
		private const string _playersApi = @"players/search";
		readonly Color navActiveColor = (Color)Application.Current.Resources["DarkGrayText"];
		readonly Color navInactiveColor = (Color)Application.Current.Resources["Opacity20"];
		
		public SpotlightFragment() {
			InitializeComponent();
			
			_apiViewModel = new ApiViewModel(_playersApi);
			this.BindingContext = _apiViewModel;
			
			// Applies the player tab's content type and colors, so the view opens on players.
			OnPlayers(null, EventArgs.Empty);
		}
		
		private void OnPlayers(object sender, System.EventArgs e) {
			// Results is null-checked before clearing, so old results don't show under the new
			// template.
			if (_apiViewModel.Results != null) {
				_apiViewModel.Results.Clear();
			}
			_apiViewModel.SetApi(_playersApi);
			_content.ContentType = typeof(SpotlightPlayerSearchResults);
			_playersTab.TextColor = navActiveColor;
			_crewsTab.TextColor = navInactiveColor;
		}
		
		private void OnCrews(object sender, System.EventArgs e) {
			if (_apiViewModel.Results != null) {
				_apiViewModel.Results.Clear();
			}
			_apiViewModel.SetApi(_crewsApi);
			_content.ContentType = typeof(SpotlightCrewSearchResults);
			_playersTab.TextColor = navInactiveColor;
			_crewsTab.TextColor = navActiveColor;
		}
		
		private async void TryToSearch(object sender, System.EventArgs e) {
			bool res = await _searchEntry.IsTextEmpty();
			// Runs the search button's complete command only when the entry has text; a missing
			// command is skipped.
			if (!res) {
				Commands.GetCompleteCommand(_searchButton)?.Execute(null);
			}
		}
		
	}
}
