/*
 * Shows the player's equippable gear for the bound style, laid out as horizontally scrolling pages
 * of three columns by two rows with a page indicator, plus a details panel and a set of rarity
 * filter buttons. OnBindingContextChanged builds the matching gear list, and FilterList narrows
 * it; both pass their result to FillItemGrid and choose the item shown in the details panel. The
 * details panel's BindingContext doubles as shared selection state: a plain object means nothing
 * is selected, and later steps test for an ElementViewModel to decide whether to fall back to the
 * first item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;

namespace WelneRel.Forms.Views
{
    public partial class EquipmentSelectionView : Grid
    {
        /// <summary>
        /// Every equippable item whose Style matches the bound element's Id; filters are always
        /// recomputed from this list.
        /// </summary>
        private List<ElementViewModel> _gearList;
        private List<ElementViewModel> _filteredGearList;

        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

        private GearType _currentType = GearType.All;
        /// <summary>
        /// Must stay a multiple of _itemsPerRow and equal twice it, because FillItemGrid always
        /// creates exactly two rows per page.
        /// </summary>
        private int _itemsPerPage = 6;
        private int _itemsPerRow = 3;

        private double _width;

        public EquipmentSelectionView ()
        {
            InitializeComponent();

            // Runs without being awaited, so construction continues while SetCounts is still in
            // progress.
            Task.Run(async () => await SetCounts());

            _gearList = new List<ElementViewModel>();
            _filteredGearList = new List<ElementViewModel>();

            // Read once, so page tracking assumes each page is as wide as the main page was at
            // construction.
            _width = Application.Current.MainPage.Width;

            _scrollView.Scrolled += (sender, e) =>
            {
                // Adding half a page before truncating rounds to the nearest page; with width 400,
                // ScrollX 250 gives (250+200)/400 = 1.125, so page 1.
                _pageControl.CurrentPage = (int)((e.ScrollX + (_width / 2)) / _width);
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Resets the selection marker so the fallback check below can tell whether an equipped
            // item was found.
            _itemDetails.BindingContext = new object();
            _gearList.Clear();

            foreach (ElementViewModel item in _gameViewModel.Resolver.Lookup<ElementViewModel>("NBALife.Player.System.Gear.Inventory").Elements)
            {
                if (item.LookupChildAsString("CanEquip").Equals("1") && item.LookupChildAsString("Style").Equals((BindingContext as ElementViewModel).Id))
                {
                    _gearList.Add(item);
                    _noItemsMessage.IsVisible = false;
                    // The equipped item takes the details panel; if several are equipped, the last
                    // one wins.
                    if (item.LookupChildAsInt("EquipActiveSlotStatus") == 1)
                    {
                        SetDetailsToItem(item);
                    }
                }
            }

            if(_gearList.Count() > 0 && !(_itemDetails.BindingContext is ElementViewModel))
            {
                SetDetailsToItem(_gearList.First());
            }

            FillItemGrid(_gearList);
        }

        private void FillItemGrid(List<ElementViewModel> list)
        {
            // Works on a copy so the padding nulls added below never reach _gearList or
            // _filteredGearList.
            List<ElementViewModel> gearList = new List<ElementViewModel>(list);

            _gearItemsGrid.Children.Clear();

            // The grid is already cleared, so an empty list leaves no buttons and hides the pager.
            if (list.Count == 0)
            {
                _pageControl.IsVisible = false;
                return;
            }
            
            _gearItemsGrid.RowDefinitions = new RowDefinitionCollection {
                new RowDefinition { Height = new GridLength (1, GridUnitType.Star) },
                new RowDefinition { Height = new GridLength (1, GridUnitType.Star) },
            };

            // Pads the list to whole pages, for example 8 items gives 6 - 8 % 6 = 4 placeholders,
            // making 12; exactly 6 gives a remainder of 6, so nothing is added.
            int remainder = _itemsPerPage - list.Count % _itemsPerPage;
            if (remainder != _itemsPerPage)
            {
                for (int i = 0; i < remainder; i++)
                {
                    gearList.Add(null);
                }
            }

            int buttonPosition = 0;
            int row = 0;
            foreach (ElementViewModel gear in gearList)
            {
                Button gearButton;
                if (gear == null)
                {
                    gearButton = new EmptyGearItemView();
                } else
                {
                    gearButton = new GearItemButtonView();
                    gearButton.BindingContext = gear;
                    gearButton.Clicked += OnItemClicked;
                }

                // Each page owns its own block of three columns; position 7 gets 7 % 3 + floor(7 /
                // 6) * 3 = 4, the middle column of page two.
                gearButton.SetValue(Grid.ColumnProperty, buttonPosition % _itemsPerRow + ((int)Math.Floor((float)buttonPosition / (float)_itemsPerPage) * _itemsPerRow));
                gearButton.SetValue(Grid.RowProperty, row);

                _gearItemsGrid.Children.Add(gearButton);

                // Switch to the other row after each full row
                if ((buttonPosition + 1) % _itemsPerRow == 0)
                {
                    // Alternates rows 0 and 1 every three buttons, so positions 0–2 land on row 0,
                    // 3–5 on row 1, and 6–8 on row 0 again.
                    row = 1 - row;
                }
                buttonPosition++;
            }

            // The list is padded to a multiple of six here, so 12 entries give exactly 2 pages.
            _pageControl.Pages = (int)Math.Ceiling((float)gearList.Count / (float)_itemsPerPage);
        }

        private void OnItemClicked (object sender, EventArgs e)
        {
            // Only real gear buttons get this handler, and the null check also skips any button
            // whose context isn't an element.
            ElementViewModel item = ((Button)sender).BindingContext as ElementViewModel;

            if (item != null)
            {
                SetDetailsToItem(item);
            }
        }

        private void SetDetailsToItem (ElementViewModel item)
        {
            _itemDetails.IsVisible = true;
            _itemDetails.BindingContext = item;
            // The benefits path is resolved relative to the selected item, not the global root.
            _gearBenefitsList.ItemsSource = _gameViewModel.Resolver.Lookup<ElementViewModel>("This.Benefits", item).Elements;
        }

        private void OnRarityFilterClicked(object sender, EventArgs e)
        {
            _itemDetails.BindingContext = new object();

            Button button = sender as Button;
            // StyleId must spell a GearType member name, or Enum.Parse throws.
            GearType gearType = (GearType)Enum.Parse(typeof(GearType), button.StyleId);

            // A dimmed button, or a bright one while a different type is current, selects that
            // rarity alone; pressing the active rarity again restores all. From All, pressing Rare
            // selects Rare, and pressing Rare again returns to All.
            if (button.Opacity == .2 || (button.Opacity.ToInt() == 1 && _currentType != gearType))
            {                
                UnHighlightGearType();
                button.Opacity = 1;
                FilterList(gearType);
                _currentType = gearType;
            } else
            {
                HighlightGearType();
                FilterList(GearType.All);
                _currentType = GearType.All;
            }

            // Hides details when the filtered view offered no item to show.
            if (!(_itemDetails.BindingContext is ElementViewModel))
            {
                _itemDetails.IsVisible = false;
            }
        }

        private void FilterList(GearType gearType)
        {
            // With no gear at all, the grid is left untouched and only the message shows.
            if (_gearList == null || _gearList.Count == 0)
            {
                _noItemsMessage.IsVisible = true;
                return;
            } else
            {
                _noItemsMessage.IsVisible = false;
            }
            
            _currentType = gearType;

            _filteredGearList = _gearList.Where(e =>
            {
                int gearRarityType = e.LookupChildAsInt("Type");

                switch (gearType)
                {
                    case GearType.Apex:
                        return gearRarityType == 6;
                    case GearType.Heroic:
                        return gearRarityType == 5;
                    case GearType.Superior:
                        return gearRarityType == 4;
                    case GearType.Rare:
                        return gearRarityType == 3;
                    case GearType.Unique:
                        return gearRarityType == 2;
                    case GearType.Popular:
                        return gearRarityType == 1;
                    case GearType.All:
                        return true;
                    default:
                        return false;
                }
            }).ToList();

            if (_filteredGearList != null)
            {
                // FillItemGrid then hides the pager while this message stays visible.
                if(_filteredGearList.Count == 0)
                {
                    _noItemsMessage.IsVisible = true;
                }
                FillItemGrid(_filteredGearList);
            }

            // As on binding, an equipped item in the filtered set takes the details panel, and if
            // several are equipped the last one wins.
            foreach (ElementViewModel item in _filteredGearList)
            {
                if (item.LookupChildAsInt("EquipActiveSlotStatus") == 1)
                {
                    SetDetailsToItem(item);
                }
            }

            if (_filteredGearList.Count() > 0 && !(_itemDetails.BindingContext is ElementViewModel))
            {
                SetDetailsToItem(_filteredGearList.First());
            }
        }

        private void UnHighlightGearType()
        {
            // Dims all six buttons; the caller then brightens only the chosen one.
            _popularButton.Opacity = _uniqueButton.Opacity = _rareButton.Opacity = _superiorButton.Opacity = _heroicButton.Opacity = _apexButton.Opacity = .2;
        }

        private void HighlightGearType ()
        {
            _popularButton.Opacity = _uniqueButton.Opacity = _rareButton.Opacity = _superiorButton.Opacity = _heroicButton.Opacity = _apexButton.Opacity = 1;
        }

        private async void OnVisitStylistClicked (object sender, EventArgs e)
        {
            // Each dismissal is awaited before the next starts, and the root changes only after
            // both finish.
            await _navigation.HidePopup();
            await _navigation.HidePopup();
            await _navigation.SetRootFragment<GearView>(null);
        }
    }
}
