/*
 * Shows the visible PR event elements in a list and lets three buttons filter it by each element's
 * "Type" child. The constructor collects the elements once, and each filter change rebuilds the
 * filtered list from that master list and makes it the list view's source. Button opacity holds
 * the selection state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsDealsFragment : MaskedContentView
	{
		/// <summary>
		/// Member names must match the buttons' StyleId and the elements' "Type" strings, because
		/// both are matched by name.
		/// </summary>
		enum FilterType
		{
			Casual = 2,
			Loyal = 4,
			Diehard = 8,
			All = 16,
		}

		readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		List<ElementViewModel> _eventList, _filteredEventList;
		FilterType _currentFilter = FilterType.All;

		public PublicRelationsDealsFragment()
		{
			InitializeComponent();

			_eventList = new List<ElementViewModel>();
			_filteredEventList = new List<ElementViewModel>();
			var viewModel = (_gameViewModel.Resolver.Lookup<ElementViewModel>("Game.Systems.PR.Events", null, null));
			foreach (var item in viewModel.Elements)
			{
				if (item.LookupChildAsInt("Visible") == 1)
					_eventList.Add(item);
			}
			FilterList(FilterType.All);
		}

		void OnFilterClicked (object sender, EventArgs e)
		{
			var b = sender as WelneRel.Forms.Xaml.Button;
			var filter = (FilterType)Enum.Parse(typeof(FilterType), b.StyleId);

			// With all buttons bright and All active, tapping Loyal dims the others and keeps
			// Loyal bright. Tapping Loyal again brightens every button and returns to All.
			if (b.Opacity == 0.2 || (b.Opacity.ToInt(null) == 1 && _currentFilter != filter))
			{
				UnHighlightFilterType ();
				b.Opacity = 1;
				_currentFilter = filter;
			}
			else
			{
				HighlightFilterType ();
				_currentFilter = FilterType.All;
			}
			FilterList (_currentFilter);
			_eventListView.ScrollTo(_filteredEventList.FirstOrDefault(), ScrollToPosition.Start, false);
		}

		void FilterList (FilterType eventType)
		{
			// With no visible events, the list view's source and the current filter stay
			// unchanged.
			if (_eventList == null || _eventList.Count == 0)
			{
				return;
			}

			_currentFilter = eventType;
			_filteredEventList = _eventList.Where(e =>
				{
					var type = e.LookupChildAsString("Type");
					switch (eventType)
					{
						case FilterType.All:
							return true;
					}
					return type == eventType.ToString();
				}).ToList();
			_eventListView.ItemsSource = _filteredEventList;
		}

		void UnHighlightFilterType ()
		{
			_casualButton.Opacity = _loyalButton.Opacity = _dieHardButton.Opacity = 0.2;
		}

		void HighlightFilterType()
		{
			_casualButton.Opacity = _loyalButton.Opacity = _dieHardButton.Opacity = 1;
		}
	}
}
