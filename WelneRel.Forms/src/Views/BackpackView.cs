/*
 * Shows a backpack screen that lists game items by category, switching between the player's own
 * items and the store. A category button tap stores the chosen category in _styleId, looks up
 * "GameItems." plus that id through the game view model's resolver, filters its elements and binds
 * them to the list. The items/store toggle reuses _styleId to rebuild the same category in the
 * other mode. Using an item runs its "This.Use" action, guarded by the static Running flag so
 * overlapping taps are dropped, and a box also opens a popup; when a use animation ends with none
 * left, the current filter is reapplied.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Core.Extensions;
using WelneRel.Forms.Xaml;
using System.Threading.Tasks;
using WelneRel.Core;
using Button = WelneRel.Forms.Xaml.Button;

namespace WelneRel.Forms.Views
{
    public partial class BackpackView : MaskedContentView
    {
        /// <summary>
        /// Static, so this guard is shared by every BackpackView instance.
        /// </summary>
        public static bool Running { get; set; }
        readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        /// <summary>
        /// Opacity given to each category image that is not the selected one.
        /// </summary>
        double _opacity = 0.2;
        readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
        private const string MyItemsId = "Backpack-MyItems";
        private const string StoreItemsId = "Backpack-Store";
        private bool _isStore;

        private string _styleId;
        private const string DefaultStyleId = "Money";

        public BackpackView ()
        {
			InitializeComponent ();

            _listView.ItemTemplate = new BackpackTemplateSelector(this);

            _styleId = DefaultStyleId;

            UnHighlightImages();
            // A null sender skips the flip, so _isStore stays false and this just fills the list
            // with the player's items in the default category.
            StoreItemsToggle(null, EventArgs.Empty);

            HighlightImage();//visually highlight default style category
		}

        private void HighlightImage()
        {
            // An id matching no case leaves every image dimmed at _opacity.
            switch(_styleId)
            {
                case DefaultStyleId:
                    _cash.Opacity = 1;
                    break;
                case "Boosts":
                    _boosts.Opacity = 1;
                    break;
                case "SpeedUps":
                    _speedUps.Opacity = 1;
                    break;
                case "Boxes":
                    _boxes.Opacity = 1;
                    break;
                case "Resources":
                    _resources.Opacity = 1;
                    break;
                case "Extras":
                    _other.Opacity = 1;
                    break;
            }
        }

        private void UnHighlightImages()
        {
            _cash.Opacity = _boosts.Opacity = _speedUps.Opacity = _boxes.Opacity = _resources.Opacity = _other.Opacity = _opacity;
        }

        private void OnItemFilterClicked(object sender, EventArgs e)
        {
            UnHighlightImages();

            var button = sender as Button;
            if(button != null)
            {
                // Saved before the lookup, so even when the category is missing, later toggles and
                // highlighting use this id.
                _styleId = button.StyleId;

                var category = _gameViewModel.Resolver
                    .Lookup<ElementViewModel>("GameItems." + button.StyleId);
                
                // Returning here also skips HighlightImage below, so every image stays dimmed.
                if (category == null) return;

                if (!_isStore)
                {
                    // The player's own items drop entries whose Visible child is "0"; any other
                    // value keeps the entry.
                    var items = category.Elements.Where(el => el.LookupChildAsString("Visible") != "0").ToArray();
                    _emptyCategoryMessage.IsVisible = items.Length == 0;
                    _listView.ItemsSource = items; //my items
                }
                else
                {
                    // The store drops only entries marked NotForPurchase "1", so it also lists
                    // items the player cannot afford.
                    var items = category.Elements.Where(el => el.LookupChildAsString("NotForPurchase") != "1").ToArray();
                    _emptyCategoryMessage.IsVisible = items.Length == 0;
                    _listView.ItemsSource = items; //the store, how it shows all items in store regardless if can buy it or not
                }
                
                ScrollToTop();
            }

            HighlightImage();
        }

        private void StoreItemsToggle(object sender, EventArgs e)
        {
            var button = sender as Button;
            if(button != null)
            {
                // Tapping the tab that is already active returns early, so a repeat tap neither
                // flips the mode nor reloads the list.
                if (button.ElementId == MyItemsId && !_isStore)
                    return;
                else if (button.ElementId == StoreItemsId && _isStore)
                    return;

                _isStore = !_isStore;
            }

            // The active tab takes the application's "Green" resource colour and the other turns
            // white.
            _items.TextColor = _isStore ? Color.White : (Color)Application.Current.Resources["Green"];
            _store.TextColor = _isStore ? (Color)Application.Current.Resources["Green"] : Color.White;

            // An empty or null _styleId falls back to the default; for example "Boosts" gives
            // "GameItems.Boosts" and "" gives "GameItems.Money".
            var itemsStyleId = !String.IsNullOrEmpty(_styleId) ? "GameItems." + _styleId : "GameItems." + DefaultStyleId;

            var category = _gameViewModel.Resolver
                .Lookup<ElementViewModel>(itemsStyleId);
            
            if(category != null)
            {
                if (!_isStore)
                {
                    var items = category.Elements.Where(el => el.LookupChildAsString("Visible") != "0").ToArray();
                    _emptyCategoryMessage.IsVisible = items.Length == 0;
                    _listView.ItemsSource = items;
                }
                else
                {
                    var items = category.Elements.Where(el => el.LookupChildAsString("NotForPurchase") != "1").ToArray();
                    _emptyCategoryMessage.IsVisible = items.Length == 0;
                    _listView.ItemsSource = items;
                }
                
                ScrollToTop();
            }
        }

        public void ScrollToTop() 
        { 
            // Both filters bind an ElementViewModel array, so this cast succeeds after them; an
            // empty list scrolls nowhere.
            var items = _listView.ItemsSource as IEnumerable<ElementViewModel>; 
            if (items != null) 
            { 
                var item = items.FirstOrDefault(); 
                if (item != null) 
                { 
                    _listView.ScrollTo(item, ScrollToPosition.Start, true); 
                } 
            }
        }

        internal async void OnUseClicked(object sender, EventArgs e)
        {
            // Drops taps while a previous use is still in progress.
            if (Running)
                return;
            try
            {
                if (!Running)
                {
                    Running = true;
                    var useButton = (BuyAndUseButton)sender;

                    // With a count of zero no action runs, but a box category still opens the
                    // popup below.
                    if (useButton.ItemsToUseCount != 0)
                    {
                        var action = _gameViewModel.Resolver.Lookup<ActionViewModel>("This.Use", useButton.BindingContext as ElementViewModel);
                        if (action != null)
                            await action.Execute();
                    }

                    if (_styleId == "Boxes")
                    {
                        // The popup gets the tapped button's binding context, the box element
                        // itself.
                        await _navigation.ShowPopup<UseBoxView>(useButton.BindingContext);
                    }
                }
            }
            finally
            {
                // Keeps Running true for 250 ms after the action and popup finish or throw, which
                // absorbs quick repeat taps.
                await Task.Delay(250);
                Running = false;
            }
        }

        internal void UseButton_AnimationFinished(object sender, EventArgs e)
        {
            // Once the last unit is used, the list is rebuilt so the filters are evaluated again.
            if ((sender as BuyAndUseButton).ItemsToUseCount == 0)
                ResetCurrentFilter();
        }

        private void ResetCurrentFilter()
        {
            // Finds the grid button whose StyleId matches the current category and replays its
            // click, refreshing the list in the current mode.
            var button = _gridButtons.Children.FirstOrDefault(x => x.StyleId == _styleId);
            if (button != null)
                OnItemFilterClicked(button, EventArgs.Empty);
        }
	}
}
