/*
 * Builds the places map screen in code: a zoomable scroll view that pans both ways and holds a
 * scaled 584 by 600 grid of positioned place buttons, with an agenda overlay, a hidden
 * notification border and a shop sale button above it. Markup extensions are evaluated directly
 * through ProvideValue(null), and colors and converters are read from application resources. One
 * scrolling-lock value drives both auto-zoom and the scroll lock.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class PlacesFragment : MaskedContentView, INotificationHolder
	{
		/// <summary>
		/// Shared by the sale button's visibility binding and the gift's image and timer bindings.
		/// </summary>
		private const string SaleTrigger = "NBALife.UI.Interfaces.Sales.PlacesMapSaleId.Value";

		private ZoomableScrollView _scroll;
		private WelneRel.Forms.Xaml.Image _background;
		private PlaceView _gear;
		private PlaceView _pr;
		private PlaceView _stadium;
		private PlaceView _workout;
		private PlaceView _practice;
		private PlaceView _health;
		private PlaceView _daily;
		private PlaceView _streak;
		private PlaceView _house;
		private PlaceView _level;
		private NotificationBorder _unlock;

		/// <summary>
		/// Grid children added later are drawn on top, so the overlays are added after the scroll
		/// view.
		/// </summary>
		private void InitializeComponent()
		{
			SetBinding(ScrollToProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Id = "NBALife.Player.Navigation.ScrollTo"
			}));
			SetValue(Theme.TutorialIdProperty, "Tutorial-Places");
			SetValue(Theme.StartColorProperty, Resource("PlacesBackground"));
			SetValue(Theme.EndColorProperty, Resource("PlacesBackground"));
			SetValue(Theme.HideTiledImageProperty, true);
			StyleId = "Places";
			SetValue(Navigate.CommandProperty, ShopCommand());
			SetBinding(Navigate.IsTriggeredProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Converter = Converter("equals"),
				ConverterParameter = "1",
				Id = "UI.Interfaces.Sales.UITrigger"
			}));

			var root = new Grid { BackgroundColor = (Color) Resource("PlacesPurpleBackground") };

			_scroll = new ZoomableScrollView();
			_scroll.SetValue(ScrollView.OrientationProperty, ScrollOrientation.Both);
			_scroll.SetValue(ZoomableScrollView.SettingsIdProperty, "Places");
			_scroll.SetValue(ZoomableScrollView.CurrentZoomProperty, 1.25);
			_scroll.SetValue(ZoomableScrollView.MinimumZoomProperty, 1.25);
			_scroll.SetValue(ZoomableScrollView.MaximumZoomProperty, 2.5);
			_scroll.SetBinding(ZoomableScrollView.AutoZoomProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Converter = Converter("equals"),
				ConverterParameter = "1",
				Id = "NBALife.Player.Navigation.LockScrolling"
			}));
			_scroll.SetBinding(ZoomableScrollView.LockScrollViewProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Converter = Converter("equals"),
				ConverterParameter = "1",
				Id = "NBALife.Player.Navigation.LockScrolling"
			}));

			var mapGrid = new Grid
			{
				HeightRequest = Scaled(600),
				WidthRequest = Scaled(584),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};

			var map = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};

			_background = new WelneRel.Forms.Xaml.Image
			{
				Source = ImageSource.FromFile("MapBACKGROUND.png"),
				Margin = ScaledThickness("-75,-25")
			};
			map.Children.Add(_background);

			_gear = CreatePlace("Places-Gear", 445, 158, GearClicked, "NBALife.Player.System.Gear", -28,
			                    "NBALife.Player.Notifications.Places.Gear");
			map.Children.Add(_gear);

			_pr = CreatePlace("Places-PR", 4, 156, PRClicked, "NBALife.Player.System.PR", -28,
			                  "NBALife.Player.Notifications.Places.PR");
			map.Children.Add(_pr);

			_stadium = CreatePlace("Places-Stadium", 224, 177, ArenaClicked, "NBALife.Player.System.LockerRoom", null,
			                       null);
			map.Children.Add(_stadium);

			_workout = CreatePlace("Places-Workout", 330, 202, WorkoutClicked, "NBALife.Player.System.Workout", -28,
			                       "NBALife.Player.Notifications.Places.Workout");
			map.Children.Add(_workout);

			_practice = CreatePlace("Places-Practice", 117, 193, PracticeClicked, "NBALife.Player.System.Practice", -28,
			                        "NBALife.Player.Notifications.Places.Practice");
			map.Children.Add(_practice);

			_health = CreatePlace("Places-Health", 224, 290, HealthClicked, "NBALife.Player.System.Health", -28,
			                      "NBALife.Player.Notifications.Places.Health");
			map.Children.Add(_health);

			_daily = CreatePlace("Places-Daily", 336, 368, DailyGiftClicked, "NBALife.Player.System.DailyGift", null,
			                     "NBALife.Player.Notifications.Places.DailyGift");
			map.Children.Add(_daily);

			_streak = CreatePlace("Places-Streak", 108, 365, LoginStreakClicked, "NBALife.Player.System.LoginStreak",
			                      null, "NBALife.Player.Notifications.Places.LoginStreak");
			map.Children.Add(_streak);

			_house = CreatePlace("Places-House", 222, 390, HouseClicked, "NBALife.Player.System.House", 152,
			                     "NBALife.Player.Notifications.Places.House");
			map.Children.Add(_house);

			_level = CreatePlace("Places-Monument", 226, 52, MonumentClicked, "NBALife.Player.System.LevelMonument", -28,
			                     "NBALife.Player.Notifications.Places.LevelMonument");
			map.Children.Add(_level);

			mapGrid.Children.Add(map);
			_scroll.Content = mapGrid;
			root.Children.Add(_scroll);

			var agenda = new AgendaInfoView
			{
				Margin = ScaledThickness("8,10,8,20"),
				Padding = ScaledThickness("0,3"),
				VerticalOptions = LayoutOptions.Start
			};
			agenda.SetBinding(VisualElement.IsVisibleProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Converter = Converter("equals"),
				ConverterParameter = "1",
				Id = "NBALife.Player.Interfaces.CellPhone.AgendaIsVisible"
			}));
			root.Children.Add(agenda);

			_unlock = new NotificationBorder { IsVisible = false };
			root.Children.Add(_unlock);

			var sale = new WelneRel.Forms.Xaml.Button
			{
				Margin = ScaledThickness("0,0,10,0"),
				TranslationY = Scaled(100),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Start
			};
			sale.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ShopCommand());
			sale.SetBinding(VisualElement.IsVisibleProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Converter = Converter("notEquals"),
				ConverterParameter = "",
				Trigger = SaleTrigger,
				Id = "NBALife.UI.Interfaces.Sales.PlacesMapSale"
			}));

			var gift = new GiftView();
			gift.SetBinding(GiftView.ImageSourceProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Tag = "BannerCircle",
				Trigger = SaleTrigger,
				Id = "NBALife.UI.Interfaces.Sales.PlacesMapSaleTextKey"
			}));
			gift.SetValue(GiftView.TopTextProperty,
			              ((Xamarin.Forms.Xaml.IMarkupExtension<string>) new LocalizeExtension { ToUpper = true, Id = "SaleEnds" })
				              .ProvideValue(null));
			gift.SetBinding(GiftView.BottomTextProperty, Bind(new ElementExtension
			{
				Path = "TimeRemaining",
				Converter = Converter("time"),
				Trigger = SaleTrigger,
				Id = "NBALife.UI.Interfaces.Sales.PlacesMapTimerLink.Value"
			}));
			gift.SetValue(GiftView.GiftAnimationProperty,
			              new WelneRel.Forms.Xaml.AnimationType?(WelneRel.Forms.Xaml.AnimationType.Appear |
			                                                WelneRel.Forms.Xaml.AnimationType.Swing));
			sale.Children.Add(gift);
			root.Children.Add(sale);

			Content = root;
		}

		/// <summary>
		/// Offsets are unscaled map units scaled like the grid size; the stadium passes null for
		/// both, keeping the default progress offset and no notification binding.
		/// </summary>
		private PlaceView CreatePlace(string elementId, double translationX, double translationY, EventHandler clicked,
		                              string placeId, double? progressTranslationY, string notificationId)
		{
			var place = new PlaceView();
			place.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, elementId);
			place.TranslationX = Scaled(translationX);
			place.TranslationY = Scaled(translationY);
			place.Clicked += clicked;
			place.SetBinding(PlaceView.PlaceIdProperty, Bind(new ElementExtension
			{
				Path = "Id",
				Localize = false,
				Id = placeId
			}));
			// The context is the whole place element, while PlaceId reads only its unlocalized Id.
			place.SetBinding(BindableObject.BindingContextProperty, Bind(new ElementExtension { Id = placeId }));
			if (progressTranslationY.HasValue)
				place.SetValue(PlaceView.ProgressTranslationYProperty, Scaled(progressTranslationY.Value));
			if (notificationId != null)
				place.SetBinding(PlaceView.NotificationProperty, Bind(new ElementExtension
				{
					Path = "Value",
					Id = notificationId
				}));
			return place;
		}

		private static ICommand ShopCommand()
		{
			var navigate = new NavigateExtension
			{
				Mode = WelneRel.Forms.Xaml.NavigationMode.Popup,
				Type = typeof(ShopView),
				Operation = WelneRel.Forms.Xaml.NavigationOperation.Forward
			};
			return ((Xamarin.Forms.Xaml.IMarkupExtension<ICommand>) navigate).ProvideValue(null);
		}

		private static BindingBase Bind(ElementExtension extension)
		{
			return ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>) extension).ProvideValue(null);
		}

		private static double Scaled(double value)
		{
			return ((Xamarin.Forms.Xaml.IMarkupExtension<double>) new ScaleExtension { Value = value }).ProvideValue(null);
		}

		private static Thickness ScaledThickness(string value)
		{
			// "-75,-25" parses as horizontal and vertical; "8,10,8,20" as left, top, right,
			// bottom.
			var extension = new ScaleThicknessExtension
			{
				Value = (Thickness) new ThicknessTypeConverter().ConvertFromInvariantString(value)
			};
			return ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>) extension).ProvideValue(null);
		}

		private static object Resource(string key)
		{
			return Application.Current.Resources[key];
		}

		private static IValueConverter Converter(string key)
		{
			return (IValueConverter) Resource(key);
		}
	}
}
