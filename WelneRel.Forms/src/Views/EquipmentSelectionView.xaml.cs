/*
 * Builds a gear picker in code: six popularity-tier filter buttons, a horizontally paged grid of
 * items, a no-items message, a page indicator, and a details panel with an equip button and
 * benefits list. Each showing runs two background tasks. One counts items per tier into the filter
 * buttons. The other filters the inventory by the tiers whose button has a non-blank FontFamily
 * and fills _gear in descending popularity. Both tasks post every control change to the UI thread.
 * A shared CancellationTokenSource lets a newer run or OnDisappearing stop an older refresh, and
 * OnDisappearing restores the state the next showing starts from.
 */
using System.Threading.Tasks;
using System.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EquipmentSelectionView : Grid
	{
		/// <summary>
		/// Source for the refresh now running. OnAppearing replaces it before each Refresh, and
		/// OnDisappearing cancels and nulls it. Refresh reads cts.Token without a null check, so
		/// this must be set before Refresh is called.
		/// </summary>
		private CancellationTokenSource _cts;
		/// <summary>
		/// Holds the items of the latest refresh, deduplicated and ordered by popularity. The same
		/// list instance is kept and only cleared and refilled.
		/// </summary>
		private readonly List<ElementViewModel> _gear = new List<ElementViewModel>();

		/// <summary>
		/// Each rarity button carries two pieces of state. Its FontFamily is the selection flag
		/// that FilterStylePath reads, and its Text holds the tier count written by SetCounts.
		/// </summary>
		private Button _popularButton;
		private Button _uniqueButton;
		private Button _rareButton;
		private Button _superiorButton;
		private Button _heroicButton;
		private Button _apexButton;
		private PagingScrollView _scrollView;
		private Grid _gearItemsGrid;
		private StackLayout _noItemsMessage;
		private PageControl _pageControl;
		private Grid _itemDetails;
		private ListView _gearBenefitsList;

		/// <summary>
		/// Everything is built in code, so child order decides layout. The content stack lists
		/// filters, grid, message, pager and details from top to bottom. The back button is added
		/// to this grid after the content, so it sits in the same cell drawn over it. Resources
		/// must be assigned before the swatch bindings, which read the converters from it.
		/// </summary>
		private void InitializeComponent()
		{
			Resources = new ResourceDictionary
			{
				{ "equipmentColorConverter", new EquipmentColorConverter() },
				{ "equipmentEndColorConverter", new EquipmentColorConverter { IsEndColorConverter = true } }
			};
			SetValue(Navigate.HideBottomNavigationProperty, true);
			StyleId = "GearEquipSelect";
			RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			_popularButton = CreateRarityButton("Popular");
			_uniqueButton = CreateRarityButton("Unique");
			_rareButton = CreateRarityButton("Rare");
			_superiorButton = CreateRarityButton("Superior");
			_heroicButton = CreateRarityButton("Heroic");
			_apexButton = CreateRarityButton("Apex");

			StackLayout filters = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Center
			};
			filters.Children.Add(_popularButton);
			filters.Children.Add(_uniqueButton);
			filters.Children.Add(_rareButton);
			filters.Children.Add(_superiorButton);
			filters.Children.Add(_heroicButton);
			filters.Children.Add(_apexButton);

			Border filterBar = new Border
			{
				Margin = ScaleThickness(new Thickness(25, 25, 25, 5)),
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = Scale(54),
				BackgroundColor = Resource("Opacity20"),
				BorderColor = Resource("WhiteOpacity20")
			};
			filterBar.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(new Thickness(5, 5)));
			filterBar.SetValue(Border.BorderWidthProperty, Scale(2));
			filterBar.SetValue(Border.BorderRadiusProperty, Scale(8));
			filterBar.Children.Add(filters);

			_gearItemsGrid = new Grid
			{
				ColumnSpacing = Scale(15),
				RowSpacing = Scale(15)
			};

			_scrollView = new PagingScrollView
			{
				IsClippedToBounds = true,
				Orientation = ScrollOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Center,
				Content = _gearItemsGrid
			};

			ContentView scrollHost = new ContentView
			{
				Margin = ScaleThickness(new Thickness(35, 10, 32, 0)),
				Content = _scrollView
			};

			Button visitStylistButton = new Button
			{
				BackgroundColor = Color.Transparent,
				WidthRequest = Scale(135),
				HeightRequest = Scale(35),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Margin = ScaleThickness(new Thickness(0, 15, 0, 0))
			};
			Grid.SetColumn(visitStylistButton, 2);
			visitStylistButton.SetValue(Border.BorderColorProperty, Color.White);
			visitStylistButton.SetValue(Border.BorderRadiusProperty, Scale(8));
			visitStylistButton.SetValue(Border.BorderWidthProperty, Scale(4));
			visitStylistButton.Clicked += OnVisitStylistClicked;
			visitStylistButton.SetValue(Button.TextProperty, Localize("VisitStylist", true));
			visitStylistButton.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			visitStylistButton.SetValue(Button.FontSizeProperty, Scale(12));

			_noItemsMessage = new StackLayout
			{
				Spacing = Scale(5),
				Margin = ScaleThickness(new Thickness(0, 15, 0, 0))
			};
			_noItemsMessage.Children.Add(new Label
			{
				Text = Localize("NoItems", false),
				FontSize = Scale(10),
				HorizontalTextAlignment = TextAlignment.Center
			});
			_noItemsMessage.Children.Add(visitStylistButton);

			_pageControl = new PageControl
			{
				HorizontalOptions = LayoutOptions.Center,
				HeightRequest = Scale(12),
				Margin = ScaleThickness(new Thickness(0, 10, 0, 0)),
				Pages = 1
			};

			_itemDetails = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				IsVisible = false,
				Margin = ScaleThickness(new Thickness(0, 15, 0, 0))
			};
			_itemDetails.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			_itemDetails.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			_itemDetails.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			_itemDetails.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			_itemDetails.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			_itemDetails.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			BoxView separator = new BoxView
			{
				Margin = ScaleThickness(new Thickness(30, 5, 30, 10)),
				HeightRequest = Scale(1),
				BackgroundColor = Resource("WhiteOpacity20")
			};
			Grid.SetColumnSpan(separator, 2);
			_itemDetails.Children.Add(separator);

			Label nameLabel = new Label { FontSize = Scale(16) };
			nameLabel.SetBinding(Label.TextProperty, ProvideBinding(new ElementExtension { Path = "Id", ToUpper = true }));
			nameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);

			Border typeSwatch = new Border
			{
				HeightRequest = Scale(12),
				WidthRequest = Scale(12),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			typeSwatch.SetBinding(Border.StartColorProperty, ProvideBinding(new ElementExtension
			{
				Converter = (IValueConverter)Resources["equipmentEndColorConverter"],
				Id = "This"
			}));
			typeSwatch.SetBinding(Border.EndColorProperty, ProvideBinding(new ElementExtension
			{
				Converter = (IValueConverter)Resources["equipmentColorConverter"],
				Id = "This"
			}));
			typeSwatch.SetValue(Border.AngleProperty, 180d);
			typeSwatch.SetValue(Border.BorderRadiusProperty, Scale(6));

			Label typeLabel = new Label { FontSize = Scale(9) };
			typeLabel.SetBinding(Label.TextProperty, ProvideBinding(new ElementExtension
			{
				Path = "Value",
				Tag = "GearType",
				ToUpper = true,
				Id = "This.Type"
			}));
			typeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);

			StackLayout typeRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Start
			};
			Grid.SetRow(typeRow, 2);
			typeRow.Children.Add(typeSwatch);
			typeRow.Children.Add(typeLabel);

			StackLayout header = new StackLayout
			{
				Spacing = 0,
				Margin = ScaleThickness(new Thickness(35, 0, 0, 0))
			};
			Grid.SetRow(header, 1);
			header.Children.Add(nameLabel);
			header.Children.Add(typeRow);
			_itemDetails.Children.Add(header);

			Button equipButton = new Button
			{
				StartColor = Resource("GearEquipButtonStart"),
				EndColor = Resource("GearEquipButtonEnd"),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = Scale(37),
				WidthRequest = Scale(85),
				Margin = ScaleThickness(new Thickness(0, 0, 40, 0))
			};
			equipButton.SetValue(Button.ElementIdProperty, "Gear-Equip-Item-Button");
			equipButton.SetValue(Button.ArrowTranslateYProperty, Scale(-26));
			equipButton.SetValue(Button.ArrowTranslationRangeProperty, Scale(5));
			equipButton.SetValue(Border.BorderRadiusProperty, Scale(6));
			equipButton.SetValue(Border.AngleProperty, 130d);
			equipButton.SetValue(Border.BorderWidthProperty, 0d);
			Grid.SetColumn(equipButton, 1);
			Grid.SetRow(equipButton, 1);
			equipButton.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			equipButton.SetValue(Button.CommandProperty, ProvideCommand(new ActionExtension
			{
				ParameterName = "_ItemId",
				ParameterElement = "This.Id",
				Command = ProvideCommand(new NavigateExtension
				{
					Mode = NavigationMode.Fragment,
					Operation = NavigationOperation.Back
				}),
				Id = "DalvaVan.Game.Systems.Gear.Logic.Equip"
			}));

			Label equipLabel = new Label
			{
				Text = Localize("Equip", true),
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = Scale(12)
			};
			equipLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			equipButton.Children.Add(equipLabel);
			_itemDetails.Children.Add(equipButton);

			Label benefitsLabel = new Label
			{
				Text = Localize("Benefits", true),
				FontSize = Scale(8),
				Margin = ScaleThickness(new Thickness(0, 15, 0, 0))
			};
			benefitsLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);

			_gearBenefitsList = new ListView
			{
				HeightRequest = Scale(210),
				SeparatorVisibility = SeparatorVisibility.None,
				RowHeight = ScaleInt(25),
				BackgroundColor = Color.Transparent
			};

			StackLayout benefits = new StackLayout
			{
				Spacing = Scale(5),
				Margin = ScaleThickness(new Thickness(35, 5, 35, 0))
			};
			Grid.SetRow(benefits, 3);
			Grid.SetColumnSpan(benefits, 2);
			benefits.Children.Add(benefitsLabel);
			benefits.Children.Add(_gearBenefitsList);
			_itemDetails.Children.Add(benefits);

			StackLayout content = new StackLayout();
			content.Children.Add(filterBar);
			content.Children.Add(scrollHost);
			content.Children.Add(_noItemsMessage);
			content.Children.Add(_pageControl);
			content.Children.Add(_itemDetails);
			Children.Add(content);

			Button backButton = new Button
			{
				BackgroundColor = Color.Transparent,
				Margin = ScaleThickness(new Thickness(0, 120, 10, 0)),
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.Start
			};
			backButton.SetValue(Button.CommandProperty, ProvideCommand(new NavigateExtension
			{
				Mode = NavigationMode.Popup,
				Operation = NavigationOperation.Back
			}));
			backButton.Children.Add(new Image
			{
				Source = "Back",
				Margin = ScaleThickness(new Thickness(0, 10))
			});
			Children.Add(backButton);
		}

		/// <summary>
		/// One rarity string is used three ways: as StyleId, as the localization id, and as
		/// resource keys. For "Rare", the swatch's start colour is read from "RareEnd" and its end
		/// colour from "Rare". All six buttons share one Clicked handler.
		/// </summary>
		private Button CreateRarityButton(string rarity)
		{
			Button button = new Button
			{
				StyleId = rarity,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				BackgroundColor = Color.Transparent
			};
			button.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(new Thickness(5, 0)));
			button.Clicked += OnRarityFilterClicked;

			Border swatch = new Border
			{
				StartColor = Resource(rarity + "End"),
				EndColor = Resource(rarity),
				HeightRequest = Scale(25),
				WidthRequest = Scale(25),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			swatch.SetValue(Border.AngleProperty, 180d);
			swatch.SetValue(Border.BorderRadiusProperty, Scale(12));

			StackLayout content = new StackLayout { Spacing = Scale(5) };
			content.Children.Add(swatch);
			content.Children.Add(new Label
			{
				Text = Localize(rarity, true),
				FontSize = Scale(10),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			});

			button.Children.Add(content);
			return button;
		}

		/// <summary>
		/// These helpers call the markup extensions directly with no service provider, so
		/// code-built sizes and text match what the extensions give in markup.
		/// </summary>
		private static double Scale(double value) => ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);

		private static int ScaleInt(int value) => ((IMarkupExtension<int>)new ScaleIntExtension { Value = value }).ProvideValue(null);

		private static Thickness ScaleThickness(Thickness value) => ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);

		private static string Localize(string id, bool toUpper) => ((IMarkupExtension<string>)new LocalizeExtension { Id = id, ToUpper = toUpper }).ProvideValue(null);

		/// <summary>
		/// The key must exist in the application resources and hold a Color, or the cast fails.
		/// </summary>
		private static Color Resource(string key) => (Color)Application.Current.Resources[key];

		private static BindingBase ProvideBinding(ElementExtension extension) => ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);

		private static ICommand ProvideCommand(IMarkupExtension<ICommand> extension) => extension.ProvideValue(null);

		/// <summary>
		/// Cancels any current source and installs a new one, the same steps OnAppearing performs
		/// inline.
		/// </summary>
		private void SetUpdating()
		{
			if (_cts != null)
			{
				_cts.Cancel();
				_cts = null;
			}

			_cts = new CancellationTokenSource();
		}

		/// <summary>
		/// Counts every available item per popularity tier, whatever filter is active. Each tier
		/// removes duplicates first.
		/// </summary>
		private async Task SetCounts()
		{
			// The null-conditional gives null when the lookup finds nothing. Distinct relies on
			// the element type's equality.
			IEnumerable<ElementViewModel> items = _gameViewModel.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.System.Gear.Inventory")?.Elements;

			// The tiers are half-open ranges. Popular is below 100, Unique is 100 to 999, Rare is
			// 1000 to 2999, Superior is 3000 to 6999, Heroic is 7000 to 9799, and Apex is 9800 and
			// above. DoMatch uses the same bounds, so change both together.
			int popularCount = items.Where(i => i.LookupChildAsInt("Popularity") < 100).Distinct().Count();
			int uniqueCount = items.Where(i => i.LookupChildAsInt("Popularity") >= 100 && i.LookupChildAsInt("Popularity") < 1000).Distinct().Count();
			int rareCount = items.Where(i => i.LookupChildAsInt("Popularity") >= 1000 && i.LookupChildAsInt("Popularity") < 3000).Distinct().Count();
			int superiorCount = items.Where(i => i.LookupChildAsInt("Popularity") >= 3000 && i.LookupChildAsInt("Popularity") < 7000).Distinct().Count();
			int heroicCount = items.Where(i => i.LookupChildAsInt("Popularity") >= 7000 && i.LookupChildAsInt("Popularity") < 9800).Distinct().Count();
			int apexCount = items.Where(i => i.LookupChildAsInt("Popularity") >= 9800).Distinct().Count();

			// The counts are computed on a background thread, and the controls may only be touched
			// on the UI thread.
			Device.BeginInvokeOnMainThread(() =>
			{
				// These values are reset to "0" by OnDisappearing until the next SetCounts run.
				_popularButton.Text = $"{popularCount}";
				_uniqueButton.Text = $"{uniqueCount}";
				_rareButton.Text = $"{rareCount}";
				_superiorButton.Text = $"{superiorCount}";
				_heroicButton.Text = $"{heroicCount}";
				_apexButton.Text = $"{apexCount}";

				// This only shows the panels when items exist. Hiding them on empty results is
				// left to SetGear.
				if (items.Any())
				{
					_gearItemsGrid.IsVisible = true;
					_noItemsMessage.IsVisible = false;
					_pageControl.IsVisible = true;
					_itemDetails.IsVisible = true;
				}
			});
		}

		/// <summary>
		/// Returns the items in the selected tiers. It switches to the no-items message when there
		/// is no gear or nothing matches.
		/// </summary>
		private async Task<IEnumerable<ElementViewModel>> SetGear(CancellationToken token)
		{
			IEnumerable<ElementViewModel> items = _gameViewModel.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.System.Gear.Inventory")?.Elements;

			// Each value is the field name when the button is selected, or null otherwise. Only
			// blankness matters to DoMatch.
			string popularStyle = FilterStylePath("_popularButton", _popularButton);
			string uniqueStyle = FilterStylePath("_uniqueButton", _uniqueButton);
			string rareStyle = FilterStylePath("_rareButton", _rareButton);
			string superiorStyle = FilterStylePath("_superiorButton", _superiorButton);
			string heroicStyle = FilterStylePath("_heroicButton", _heroicButton);
			string apexStyle = FilterStylePath("_apexButton", _apexButton);

			if (items == null)
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					_gearItemsGrid.IsVisible = false;
					_noItemsMessage.IsVisible = true;
					_pageControl.IsVisible = false;
					_itemDetails.IsVisible = false;
				});

				return new List<ElementViewModel>();
			}
			else if (items.All(i => true != DoMatch(i, popularStyle, uniqueStyle, rareStyle, superiorStyle, heroicStyle, apexStyle)))
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					_gearItemsGrid.IsVisible = false;
					_noItemsMessage.IsVisible = true;
					_pageControl.IsVisible = false;
					_itemDetails.IsVisible = false;
				});

				return new List<ElementViewModel>();
			}

			// Cancellation is checked only after the visibility decision, so a superseded run may
			// still have switched the panels.
			if (token.IsCancellationRequested)
				return new List<ElementViewModel>();

			// The sequence is lazy. Count below and Refresh's enumeration each run DoMatch again
			// over the inventory.
			IEnumerable<ElementViewModel> selected = items.Where(
				i => DoMatch(i, popularStyle, uniqueStyle, rareStyle, superiorStyle, heroicStyle, apexStyle)
			);

			int columns = _itemsPerRow;
			// Pages hold four rows of _itemsPerRow items, and a page is always added on top
			// of the whole pages. With 3 columns and 10 matches, 10 / 12 = 0, plus 1 gives 1 page.
			int pages = (selected.Count() / (4 * columns)) + 1;
			// The count is worked out off the UI thread, and only the assignment is posted.
			Device.BeginInvokeOnMainThread(() => _pageControl.Pages = pages);

			return selected;
		}

		/// <summary>
		/// A non-null name marks the tier as selected. DoMatch only tests whether the value is
		/// blank.
		/// </summary>
		private string FilterStylePath(string name, Button button) => button != null && !string.IsNullOrWhiteSpace(button.FontFamily) ? name : null;

		/// <summary>
		/// Returns true if the item's popularity falls in any tier whose style value is not blank.
		/// </summary>
		private bool DoMatch(ElementViewModel item, string popularStyle, string uniqueStyle, string rareStyle, string superiorStyle, string heroicStyle, string apexStyle)
		{
			// Tiers are tested in order and the first hit returns. With Popular and Rare selected,
			// popularity 1500 fails Popular (not below 100), skips Unique (blank), then passes
			// Rare (1000 to 2999) and returns true.
			if (!string.IsNullOrWhiteSpace(popularStyle) && item.LookupChildAsInt("Popularity") < 100)
			{
				return true;
			}
			if (!string.IsNullOrWhiteSpace(uniqueStyle) && item.LookupChildAsInt("Popularity") >= 100 && item.LookupChildAsInt("Popularity") < 1000)
			{
				return true;
			}
			if (!string.IsNullOrWhiteSpace(rareStyle) && item.LookupChildAsInt("Popularity") >= 1000 && item.LookupChildAsInt("Popularity") < 3000)
			{
				return true;
			}
			if (!string.IsNullOrWhiteSpace(superiorStyle) && item.LookupChildAsInt("Popularity") >= 3000 && item.LookupChildAsInt("Popularity") < 7000)
			{
				return true;
			}
			if (!string.IsNullOrWhiteSpace(heroicStyle) && item.LookupChildAsInt("Popularity") >= 7000 && item.LookupChildAsInt("Popularity") < 9800)
			{
				return true;
			}
			if (!string.IsNullOrWhiteSpace(apexStyle) && item.LookupChildAsInt("Popularity") >= 9800)
			{
				return true;
			}

			// This is reached when no selected tier holds the popularity, including when all six
			// values are blank.
			return false;
		}

		private async Task Refresh()
		{
			// Keep the source that was current when this run began. A later click swaps _cts, and
			// this run must keep checking its own token, not the new one.
			CancellationTokenSource cts = _cts;

			// Clearing comes before the first cancellation check, so even a run that returns at
			// once leaves _gear empty.
			_gear.Clear();

			// WaitOne(0) checks for cancellation without blocking. A superseded run stops before
			// it fetches gear or adds items.
			if (cts.Token.WaitHandle.WaitOne(0))
				return;

			IEnumerable<ElementViewModel> gear = await SetGear(cts.Token);

			if (cts.Token.WaitHandle.WaitOne(0))
				return;

			// Duplicates are removed as the counts remove them, so the grid and the
			// tier counts agree. Higher popularity is shown first.
			gear = gear.Distinct().OrderByDescending(e => e.LookupChildAsInt("Popularity"));

			foreach (ElementViewModel item in gear)
			{
				// The check runs for each item so a newer filter click stops this run partway.
				// Otherwise two runs would add items into _gear at once.
				if (cts.Token.WaitHandle.WaitOne(0))
					return;

				_gear.Add(item);
			}
		}

		/// <summary>
		/// The two tasks are started without awaiting and run independently, so counts and list can
		/// finish in either order.
		/// </summary>
		public void OnAppearing()
		{
			Task.Run(async () => await SetCounts());
			// The old source is cancelled before a new one is set, so a refresh still running from
			// an earlier showing stops.
			Task.Run(async () =>
			{
				if (_cts != null)
				{
					_cts.Cancel();
					_cts = null;
				}

				// The new source is assigned on the same task just before Refresh, which captures
				// it as its own.
				_cts = new CancellationTokenSource();
				await Refresh();
			});
		}

		/// <summary>
		/// Resets the view to its default state for the next showing. Popular is selected, all
		/// counts are zero, there is one page, and the scroll is back at the start.
		/// </summary>
		public void OnDisappearing()
		{
			// Cancelling here makes a running Refresh stop at its next token check.
			if (_cts != null)
			{
				_cts.Cancel();
				_cts = null;
			}

			_gearItemsGrid.IsVisible = true;
			_noItemsMessage.IsVisible = false;
			_pageControl.IsVisible = true;
			_itemDetails.IsVisible = false;
			// The details panel is both hidden and made fully transparent.
			_itemDetails.Opacity = 0;

			_pageControl.IsVisible = true;
			_pageControl.Position = 0;
			_pageControl.Pages = 1;

			// Popular gets a non-blank font, so FilterStylePath treats it as the only selected
			// tier on the next showing. The null fonts deselect the rest.
			_popularButton.FontFamily = "ComfortaaBold";
			_uniqueButton.FontFamily = null;
			_rareButton.FontFamily = null;
			_superiorButton.FontFamily = null;
			_heroicButton.FontFamily = null;
			_apexButton.FontFamily = null;

			_popularButton.Text = "0";

			_uniqueButton.Text = "0";

			_rareButton.Text = "0";

			_superiorButton.Text = "0";

			_heroicButton.Text = "0";

			_apexButton.Text = "0";

			// Drops the scroll binding before scrolling, so the jump to the start is not
			// overridden by a bound value.
			_scrollView.RemoveBinding(ScrollView.ScrollXProperty);

			// The scroll is not animated and not awaited, so the resets below run without waiting
			// for it.
			_scrollView.ScrollToAsync(-2, 0, false);

			// Emptying the list here means the next showing starts with no items until Refresh
			// adds them.
			_gear.Clear();

			_pageControl.Pages = 1;
		}
	}
}
