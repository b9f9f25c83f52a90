/*
 * Builds a gear closet panel entirely in code: a header with the threads balance and four
 * equipment slot buttons, a horizontally scrolling inventory, an overlay message for a locked
 * fourth slot, and five category filter buttons. Each binding is made by handing an
 * ElementExtension to the markup-extension machinery with a hand-built service provider, so game
 * elements are addressed by dotted Id paths. Whenever the items view raises Built,
 * SetInventoryViewLayout rebuilds the inventory rows from its items using the current filter. A
 * bound ItemsViewCount decides whether the inventory scrolls and whether the locked-slot message
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

using Newtonsoft.Json.Linq;

using WelneRel.Forms.Xaml;
using ItemsView = WelneRel.Forms.Xaml.ItemsView;
using WelneRelButton = WelneRel.Forms.Xaml.Button;
using WelneRelImage = WelneRel.Forms.Xaml.Image;

using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Views
{ 
    public partial class GearClosetFragment : Grid
    {
        /// <summary>
        /// Resolved once when the fragment is created, then used to look up unlock actions and slot
        /// elements by path.
        /// </summary>
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

        public GearClosetFragment()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Resources is filled first because FindResource checks this local dictionary before the
        /// application's, and the converters are looked up by key further down. The grid's rows are
        /// header (55), separator (31), inventory (star, also shared by the locked-slot overlay)
        /// and filters (105).
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "equipmentColorConverter", new EquipmentColorConverter() },
                { "equipmentEndColorConverter", new EquipmentColorConverter { IsEndColorConverter = true } },
                { "gearSlotColorConverter", new GearSlotColorConverter() },
                { "gearSlotTextColorConverter", new GearSlotColorConverter { IsTextColorConverter = true } }
            };

            ColumnSpacing = 0;
            RowSpacing = 0;

            RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(55) });
            RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(31) });
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(105) });

            // Header: threads balance and equipment slots
            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = ScaleThickness(new Thickness(25, 10, 0, 0))
            };
            headerLayout.Children.Add(new WelneRelImage
            {
                Source = "ThreadsICON",
                Margin = ScaleThickness(new Thickness(0, 10, 0, 0))
            });

            var threadsLayout = new StackLayout
            {
                Spacing = 0,
                Margin = ScaleThickness(new Thickness(0, 10, 0, 0))
            };
            var threadsTitle = new KerningLabel
            {
                Text = Localize("Threads", true),
                FontSize = Scale(11),
                TextColor = Color.White
            };
            threadsTitle.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            threadsTitle.SetValue(KerningLabel.KerningProperty, 1d);
            threadsLayout.Children.Add(threadsTitle);

            var threadsValue = new Label
            {
                Margin = ScaleThickness(new Thickness(0, -3, 0, 0))
            };
            Bind(threadsValue, Label.TextProperty, new ElementExtension { Path = "Value", Id = "Player.Resources.Threads" });
            threadsValue.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
            threadsLayout.Children.Add(threadsValue);
            headerLayout.Children.Add(threadsLayout);

            var slotsGrid = new Grid
            {
                Margin = ScaleThickness(new Thickness(35, 0, 0, 0)),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            for (int column = 0; column < 4; column++)
            {
                slotsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(32) });
            }
            slotsGrid.Children.Add(CreateEquipSlotButton(1));
            for (int slot = 2; slot <= 4; slot++)
            {
                slotsGrid.Children.Add(CreateEquipSlotButton(slot));
                slotsGrid.Children.Add(CreateSlotLockedButton(slot));
            }
            headerLayout.Children.Add(slotsGrid);
            Children.Add(headerLayout);

            var separator = new BoxView
            {
                HeightRequest = Scale(1),
                BackgroundColor = (Color)FindResource("WhiteOpacity20"),
                Margin = ScaleThickness(new Thickness(20, 10, 20, 20))
            };
            Grid.SetRow(separator, 1);
            Children.Add(separator);

            // Inventory
            var scrollView = new ScrollView { Orientation = ScrollOrientation.Horizontal };
            Grid.SetRow(scrollView, 2);
            var itemsView = new ItemsView();
            Bind(itemsView, ItemsView.ItemsSourceProperty, new ElementExtension
            {
                Path = "Elements",
                Sort = "This.Sort.Value",
                SortType = SortDataType.Integer,
                Trigger = "MELTANIALife.Player.System.Gear.Inventory.Elements",
                Id = "MELTANIALife.Player.System.Gear.Inventory"
            });
            itemsView.SetValue(ItemsView.ItemTemplateProperty, new DataTemplate(() => new LazyContentView()));
            var itemsViewStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            itemsView.SetValue(ContentView.ContentProperty, itemsViewStackLayout);
            scrollView.Content = itemsView;
            Children.Add(scrollView);

            // Message shown when the fourth slot is locked
            var slotLockedMessage = new WelneRelButton
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                BorderColor = (Color)FindResource("WhiteOpacity20"),
                BackgroundColor = Color.White,
                Padding = ScaleThickness(new Thickness(20, 15)),
                TranslationY = Scale(-25)
            };
            Grid.SetRow(slotLockedMessage, 2);
            slotLockedMessage.SetValue(Border.BorderWidthProperty, Scale(3));
            slotLockedMessage.SetValue(Border.BorderRadiusProperty, Scale(8));

            var messageGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            messageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(65) });
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            messageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var gearSlotLabel = new Label
            {
                Text = Localize("GearSlot"),
                FontSize = Scale(20),
                TextColor = (Color)FindResource("DarkPurple")
            };
            gearSlotLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            messageGrid.Children.Add(gearSlotLabel);

            var unlocksAtText = new Label
            {
                Text = Localize("UnlocksAt", true),
                FontSize = Scale(12),
                TextColor = (Color)FindResource("PlusPink")
            };
            Grid.SetRow(unlocksAtText, 1);
            unlocksAtText.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            messageGrid.Children.Add(unlocksAtText);

            var lockIconGrid = new Grid
            {
                TranslationY = Scale(2),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRowSpan(lockIconGrid, 2);
            Grid.SetColumn(lockIconGrid, 1);
            var lockCircle = new ShapeView
            {
                HeightRequest = Scale(35),
                WidthRequest = Scale(35)
            };
            lockCircle.SetValue(ShapeView.StrokeColorProperty, Color.Black);
            lockCircle.SetValue(ShapeView.StrokeWidthProperty, 2d);
            lockCircle.SetValue(ShapeView.FillColorProperty, Color.Black);
            lockIconGrid.Children.Add(lockCircle);
            lockIconGrid.Children.Add(new WelneRelImage
            {
                Source = "LockIcon",
                WidthRequest = Scale(14),
                HorizontalOptions = LayoutOptions.Center,
                TranslationX = Scale(0),
                TranslationY = Scale(-1)
            });
            messageGrid.Children.Add(lockIconGrid);
            slotLockedMessage.Children.Add(messageGrid);
            Children.Add(slotLockedMessage);

            // Filter buttons
            var filterGrid = new Grid
            {
                Margin = ScaleThickness(new Thickness(15, 20, 15, 0))
            };
            Grid.SetRow(filterGrid, 3);
            filterGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int column = 0; column < 5; column++)
            {
                filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            var topsButton = CreateFilterButton("Tops", 0, "GearTops", "Tops");
            filterGrid.Children.Add(topsButton);
            var outerwearButton = CreateFilterButton("Outerwear", 1, "GearOUTERWEAR", "Outerwear");
            filterGrid.Children.Add(outerwearButton);
            var bottomsButton = CreateFilterButton("Bottoms", 2, "GearBottoms", "Bottoms");
            filterGrid.Children.Add(bottomsButton);
            var shoesButton = CreateFilterButton("Shoes", 3, "GearShoes", "Shoes");
            filterGrid.Children.Add(shoesButton);
            var accessoryButton = CreateFilterButton("Accessory", 4, "GearAccessories", "Accessories");
            filterGrid.Children.Add(accessoryButton);
            Children.Add(filterGrid);

            _scrollView = scrollView;
            _itemsView = itemsView;
            _itemsViewStackLayout = itemsViewStackLayout;
            _slotLockedMessage = slotLockedMessage;
            _unlocksAtText = unlocksAtText;
            _topsButton = topsButton;
            _outerwearButton = outerwearButton;
            _bottomsButton = bottomsButton;
            _shoesButton = shoesButton;
            _accessoryButton = accessoryButton;

            // Bound last: its change handler reads the fields above.
            Bind(this, ItemsViewCountProperty, new ElementExtension
            {
                Trigger = "MELTANIALife.Player.System.Gear.Inventory.Elements",
                Id = "MELTANIALife.Player.System.Gear.Inventory.Elements"
            });
            // The rows hold the items the filter keeps, laid out again each time the items view
            // makes its views (a changed inventory, or a Refresh after the filter changed).
            itemsView.Built += (sender, e) => SetInventoryViewLayout();
            itemsView.Refresh();
        }

        /// <summary>
        /// The sender's StyleId holds the slot number set in CreateSlotLockedButton, so a StyleId
        /// of "3" looks up the action "MELTANIALife.Player.System.Gear.EquipSlot3.Unlock";
        /// int.Parse throws if StyleId is not a number.
        /// </summary>
        public async void OnSlotLockedClicked(object sender, EventArgs args)
        {
            JObject requestData = new JObject();
            // Concatenating this integer token with a string yields its text, for example "3",
            // which builds the action path on the next line.
            requestData["SlotId"] = int.Parse(((Xamarin.Forms.Element)sender).StyleId);
            // The slot's Unlock action takes the slot number as _SlotId; a refusal shows its reason.
            var unlock = _gameViewModel.Resolver.Lookup<ActionViewModel>("MELTANIALife.Player.System.Gear.EquipSlot" + requestData["SlotId"] + ".Unlock");
            await unlock.Execute(new Dictionary<string, ParameterValue> { { "_SlotId", new ParameterValue { Value = (int)requestData["SlotId"] } } });
            // Called directly because an unlock can change slot four's Locked value without
            // changing ItemsViewCount, and a property-changed callback would not run then.
            UpdateItemsViewCount(this, EventArgs.Empty);
        }

        public void OnFilterClicked(object sender, EventArgs args)
        {
            // StyleId comes from CreateFilterButton and must exactly name an EquipmentType member;
            // Enum.Parse throws ArgumentException otherwise.
            SetFilter((EquipmentType)Enum.Parse(typeof(EquipmentType), ((Xamarin.Forms.Element)sender).StyleId));
        }

        /// <summary>
        /// The rebuild happens even when the filter is unchanged, since nothing compares it with
        /// the current value.
        /// </summary>
        public void SetFilter(EquipmentType filterType)
        {
                inventoryFilter = filterType;
                _itemsView.Refresh();
        }


        private void SetInventoryViewLayout()
        {
            _itemsViewStackLayout.Children.Clear();
            // Item1 names an integer child of each element, and Item2 to Item3 is the inclusive
            // range of that value that belongs to the chosen gear type.
            var properties = GlobalInventoryFragment.GetPropertiesForGearType(inventoryFilter);

            // rowIndex counts items in the current row from 0 to 3, so each row holds four items;
            // with six matches, the first row is added when the fourth item arrives and the second
            // row of two is added after the loop.
            int rowIndex = 0;
            var stackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 5
            };

            foreach (ElementViewModel element in _itemsView.ItemsSource)
            {
                // Both bounds are inclusive, so items whose value equals Item2 or Item3 are kept.
                if (element.LookupChildAsInt(properties.Item1) >= properties.Item2 && element.LookupChildAsInt(properties.Item1) <= properties.Item3)
                {
                    if (rowIndex == 0)
                    {
                        stackLayout = new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Center,
                            Spacing = 5
                        };
                    }

                    stackLayout.Children.Add(new GearItemFragment(element, false));
                    if (rowIndex == 3)
                    {
                        _itemsViewStackLayout.Children.Add(stackLayout);
                        rowIndex = 0;
                    }
                    else
                    {
                        rowIndex++;
                    }
                }
            }
            // Adds the last partial row; when no item matches, no row is added and the layout
            // stays empty.
            if (rowIndex > 0)
            {
                _itemsViewStackLayout.Children.Add(stackLayout);
            }
        }

        /// <summary>
        /// Starts on Tops, the first filter button.
        /// </summary>
        private EquipmentType inventoryFilter = EquipmentType.Tops;

        private void UpdateItemsViewCount(object sender, EventArgs eventArgs)
        {
            // An empty inventory disables scrolling.
            _scrollView.IsEnabled = (ItemsViewCount > 0);
            // The message needs exactly four items and a slot-four Locked value other than 0; if
            // the slot element is not found, the lifted comparison null != 0 is true and the
            // message still shows.
            _slotLockedMessage.IsVisible = (ItemsViewCount == 4 && _gameViewModel.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.System.Gear.EquipSlot4")?.LookupChildAsInt("Locked") != 0);
        }

        # region XAML Properties

        /// <summary>
        /// Bound in InitializeComponent to the inventory's Elements; Xamarin.Forms runs
        /// propertyChanged only when the value actually changes, and the default is 0.
        /// </summary>
        public static readonly BindableProperty ItemsViewCountProperty =
            BindableProperty.Create(nameof(ItemsViewCount), typeof(int), typeof(GearClosetFragment), default(int), propertyChanged: (bindable, value, newValue) => ((GearClosetFragment)bindable).UpdateItemsViewCount(bindable, EventArgs.Empty));

        #endregion

        private void OnPlayerPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            SetInventoryViewLayout();
        }

        /// <summary>
        /// Slot 1 stays in column 0 and is always visible; slots 2 to 4 take columns 1 to 3 and
        /// show only while Locked equals "0", opposite the locked button in the same column that
        /// shows for "1". The binding context is the slot element, which "This.Activate" and the
        /// color bindings refer to.
        /// </summary>
        private WelneRelButton CreateEquipSlotButton(int slot)
        {
            string slotName = "EquipSlot" + slot;
            var button = new WelneRelButton
            {
                HeightRequest = Scale(37),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center
            };
            if (slot > 1)
            {
                Grid.SetColumn(button, slot - 1);
                Bind(button, VisualElement.IsVisibleProperty, new ElementExtension
                {
                    Path = "Value",
                    Converter = (IValueConverter)FindResource("equals"),
                    ConverterParameter = "0",
                    Id = "MELTANIALife.Player.System.Gear." + slotName + ".Locked"
                });
                button.VerticalOptions = LayoutOptions.Center;
            }
            Bind(button, BindableObject.BindingContextProperty, new ElementExtension { Id = "MELTANIALife.Player.System.Gear." + slotName });
            button.SetValue(WelneRelButton.CommandProperty, Provide(new ActionExtension { Id = "This.Activate" }, CreateServiceProvider(WelneRelButton.CommandProperty, button)));

            var slotGrid = new Grid();
            var slotCircle = new ShapeView
            {
                HeightRequest = Scale(32),
                WidthRequest = Scale(32)
            };
            // The slot name, for example "EquipSlot2", is the converter parameter, which lets the
            // converter compare this slot with the active slot id whenever that value triggers.
            Bind(slotCircle, ShapeView.StrokeColorProperty, new ElementExtension
            {
                Converter = (IValueConverter)FindResource("gearSlotColorConverter"),
                ConverterParameter = slotName,
                Trigger = "Player.System.Gear.ActiveEquipment.ActiveSlotId.Value",
                Id = "Player.System.Gear.ActiveEquipment.ActiveSlotId"
            });
            slotCircle.SetValue(ShapeView.StrokeWidthProperty, 2d);
            slotCircle.SetValue(ShapeView.FillColorProperty, Color.Transparent);
            slotGrid.Children.Add(slotCircle);

            var slotNumber = new Label
            {
                Text = slot.ToString(),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Scale(15)
            };
            slotNumber.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
            Bind(slotNumber, Label.TextColorProperty, new ElementExtension
            {
                Converter = (IValueConverter)FindResource("gearSlotTextColorConverter"),
                ConverterParameter = slotName,
                Trigger = "Player.System.Gear.ActiveEquipment.ActiveSlotId.Value",
                Id = "Player.System.Gear.ActiveEquipment.ActiveSlotId"
            });
            slotGrid.Children.Add(slotNumber);

            button.Children.Add(slotGrid);
            return button;
        }

        /// <summary>
        /// StyleId carries the slot number that OnSlotLockedClicked parses to pick the unlock
        /// action.
        /// </summary>
        private WelneRelButton CreateSlotLockedButton(int slot)
        {
            var button = new WelneRelButton
            {
                StyleId = slot.ToString(),
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent
            };
            Grid.SetColumn(button, slot - 1);
            button.Clicked += OnSlotLockedClicked;
            Bind(button, VisualElement.IsVisibleProperty, new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)FindResource("equals"),
                ConverterParameter = "1",
                Id = "MELTANIALife.Player.System.Gear.EquipSlot" + slot + ".Locked"
            });
            button.Children.Add(new WelneRelImage
            {
                Source = "GearSlotLocked.png",
                WidthRequest = Scale(32),
                HeightRequest = Scale(37)
            });
            return button;
        }

        private WelneRelButton CreateFilterButton(string filterType, int column, string imageSource, string textId)
        {
            // StyleId is the EquipmentType name that OnFilterClicked parses.
            var button = new WelneRelButton { StyleId = filterType };
            Grid.SetColumn(button, column);
            button.Clicked += OnFilterClicked;

            var layout = new StackLayout();
            var image = new WelneRelImage { Source = imageSource };
            Grid.SetColumn(image, 1);
            layout.Children.Add(image);

            var label = new Label
            {
                Text = Localize(textId, true),
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Scale(10)
            };
            Grid.SetRow(label, 1);
            Grid.SetColumn(label, 1);
            layout.Children.Add(label);

            button.Children.Add(layout);
            return button;
        }

        private void Bind(BindableObject target, BindableProperty property, ElementExtension element)
        {
            // Provide turns the ElementExtension into a binding for this property and target,
            // which SetBinding then applies.
            target.SetBinding(property, Provide(element, CreateServiceProvider(property, target)));
        }

        private IServiceProvider CreateServiceProvider(object targetProperty, object target)
        {
            // The object chain starts with the target and then this fragment as its parent; when
            // the target is the fragment itself, it appears only once.
            object[] objectAndParents = target == this ? new object[] { this } : new object[] { target, this };
            var serviceProvider = new XamlServiceProvider();
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(objectAndParents, targetProperty));
            return serviceProvider;
        }

        private object FindResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            // The application-wide dictionary is the fallback, for example for "equals" and the
            // color keys; its indexer throws KeyNotFoundException for a missing key.
            return Application.Current.Resources[key];
        }

        private static T Provide<T>(IMarkupExtension<T> extension, IServiceProvider serviceProvider)
        {
            // A typed wrapper so each extension's ProvideValue returns its own type without a
            // cast.
            return extension.ProvideValue(serviceProvider);
        }

        private static double Scale(double value)
        {
            // Scale, ScaleThickness, ScaleGridLength and Localize pass a null service provider
            // because these extensions need no target object.
            return Provide(new ScaleExtension { Value = value }, null);
        }

        private static Thickness ScaleThickness(Thickness value)
        {
            return Provide(new ScaleThicknessExtension { Value = value }, null);
        }

        private static GridLength ScaleGridLength(double value)
        {
            return Provide(new ScaleGridLengthExtension { Value = new GridLength(value) }, null);
        }

        private static string Localize(string id, bool toUpper = false)
        {
            // toUpper asks the extension for upper-cased text, as used for the threads title and
            // filter labels.
            return Provide(new LocalizeExtension { Id = id, ToUpper = toUpper }, null);
        }
    }
}
