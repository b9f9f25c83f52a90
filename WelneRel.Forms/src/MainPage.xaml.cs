/*
 * Builds the main page's visual tree in code rather than loading XAML. InitializeComponent fills a
 * two-row root grid with background, content, top bar, buttons, popup layers and the bottom
 * navigation, keeping in fields the elements other code needs. The static helpers get values by
 * calling markup extensions' ProvideValue directly. Bind hands the extension a ValueTarget so it
 * can build a binding for that property. Resource<T> needs root's own dictionary filled before its
 * first lookup.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;
using ProgressBar = WelneRel.Forms.Xaml.ProgressBar;

namespace WelneRel.Forms
{
	public partial class MainPage : BasePage
	{
		/// <summary>
		/// Builds the page in code. Later children draw over earlier ones, so popups stay above the
		/// top bar, the bottom navigation above popups (its buttons switch or close them), and the
		/// tutorial, the topmost popup and the spinner above all. Full-screen layers span both
		/// rows, and row 1 is kept for the bottom navigation.
		/// </summary>
		private void InitializeComponent()
		{
			var root = new Grid { RowSpacing = 0 };
			root.Resources = new ResourceDictionary();
			root.Resources.Add("bizTeamConverter", new BizTeamConverter());
			root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			root.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(100) });

			_gradient = new Border();
			Grid.SetRowSpan(_gradient, 2);
			_gradient.SetValue(Border.BorderWidthProperty, 0d);
			root.Children.Add(_gradient);

			_tiledImage = new TiledImage { Source = "TiledBackground.png" };
			Grid.SetRowSpan(_tiledImage, 2);
			root.Children.Add(_tiledImage);

			_fragment = new Panel { Padding = ScaleThickness(new Thickness(0, 68, 0, 0)) };
			Grid.SetRowSpan(_fragment, 2);
			_fragment.Children.Add(new PlacesFragment());
			root.Children.Add(_fragment);

			// Top bar
			var topBar = new Grid { VerticalOptions = LayoutOptions.Start, IsClippedToBounds = false };
			topBar.BackgroundColor = Resource<Color>(root, "Opacity30");
			topBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			topBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			topBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			var teamIcon = new Image();
			Grid.SetColumnSpan(teamIcon, 3);
			Bind(teamIcon, Xamarin.Forms.Image.SourceProperty, new ElementExtension { Path = "Value", Tag = "TopIcon", Id = "Player.Properties.TeamId" });
			teamIcon.VerticalOptions = LayoutOptions.Start;
			teamIcon.HorizontalOptions = LayoutOptions.End;
			topBar.Children.Add(teamIcon);

			var fameButton = new Button();
			fameButton.SetValue(Button.ElementIdProperty, "Fame");
			fameButton.SetValue(Button.ArrowRotateProperty, 180d);
			fameButton.SetValue(Button.ArrowTranslateYProperty, Scale(26));
			Grid.SetColumn(fameButton, 0);
			Grid.SetColumnSpan(fameButton, 3);
			fameButton.Clicked += OnFameClicked;
			fameButton.Margin = ScaleThickness(new Thickness(0, 10, 0, 10));
			fameButton.BackgroundColor = Color.Transparent;
			fameButton.SetValue(Button.FadedOpacityProperty, 1d);

			var fameStack = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.Center,
				Spacing = 0,
				Margin = ScaleThickness(new Thickness(0, 0))
			};

			var fameLabel = new Label
			{
				Text = Localize("Fame", true),
				TextColor = Color.White,
				FontSize = Scale(16),
				HorizontalTextAlignment = TextAlignment.Center
			};
			fameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			fameStack.Children.Add(fameLabel);

			var fameValue = new StatLabel();
			Bind(fameValue, StatLabel.ValueProperty, new ElementExtension { Path = "Value", Id = "Player.Properties.Fame" });
			fameValue.ValueConverter = Resource<Converter>(root, "number");
			fameValue.HorizontalOptions = LayoutOptions.Center;
			fameValue.SetValue(StatLabel.FontSizeProperty, Scale(14));
			fameValue.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.LatoItalic);
			fameValue.SetValue(StatLabel.IncrementColorProperty, Color.Yellow);
			fameValue.SetValue(StatLabel.PlaySoundProperty, true);
			fameStack.Children.Add(fameValue);

			fameButton.Children.Add(fameStack);
			topBar.Children.Add(fameButton);

			var avatarButton = new Button();
			avatarButton.SetValue(Button.ElementIdProperty, "Avatar");
			avatarButton.SetValue(Button.ArrowRotateProperty, 180d);
			avatarButton.SetValue(Button.ArrowTranslateYProperty, Scale(45));
			avatarButton.Margin = ScaleThickness(new Thickness(13, 0, -13, -13));
			avatarButton.BackgroundColor = Color.Transparent;
			avatarButton.SetValue(Button.FadedOpacityProperty, 1d);
			avatarButton.Clicked += OnAvatarClicked;

			var avatarImage = new Xamarin.Forms.Image { WidthRequest = Scale(68), HeightRequest = Scale(79) };
			Bind(avatarImage, Xamarin.Forms.Image.SourceProperty, new ElementExtension { Tag = "Icon", Path = "Value", Id = "Player.Properties.Avatar" });
			avatarButton.Children.Add(avatarImage);
			topBar.Children.Add(avatarButton);

			var experienceBar = new AnimatedProgressBar();
			Grid.SetColumn(experienceBar, 1);
			Grid.SetColumnSpan(experienceBar, 2);
			experienceBar.VerticalOptions = LayoutOptions.End;
			experienceBar.SetValue(ProgressBar.HasVerticalGradientProperty, true);
			experienceBar.BarColor = Resource<Color>(root, "GreenGradient");
			experienceBar.EndBarColor = Resource<Color>(root, "YellowGradient");
			experienceBar.SetValue(ProgressBar.BorderWidthProperty, 0d);
			experienceBar.SetValue(ProgressBar.MinimumProperty, 0d);
			experienceBar.SetValue(ProgressBar.CornerRadiusProperty, 0d);
			experienceBar.BackgroundColor = new Color(0, 0, 0, 0.3137255);
			experienceBar.HeightRequest = Scale(8);
			Bind(experienceBar, ProgressBar.MaximumProperty, new ElementExtension { Path = "Value", Id = "Player.Properties.NextXPLevel" });
			Bind(experienceBar, ProgressBar.ValueProperty, new ElementExtension { Path = "Value", Id = "Player.Properties.XP" });
			topBar.Children.Add(experienceBar);

			var levelBadge = new Border();
			Grid.SetColumn(levelBadge, 1);
			levelBadge.VerticalOptions = LayoutOptions.End;
			levelBadge.HorizontalOptions = LayoutOptions.Start;
			levelBadge.Margin = ScaleThickness(new Thickness(-8, 0, 0, -7));
			levelBadge.SetValue(Border.BorderColorProperty, Color.Gray);
			levelBadge.SetValue(Border.BorderRadiusProperty, Scale(12));
			levelBadge.HeightRequest = Scale(25);
			levelBadge.WidthRequest = Scale(25);
			levelBadge.BackgroundColor = Color.White;

			var levelLabel = new Label();
			Bind(levelLabel, Label.TextProperty, new ElementExtension { Path = "Value", Id = "Player.Properties.Level" });
			levelLabel.TextColor = Resource<Color>(root, "BlueText");
			levelLabel.SetValue(Label.FontProperty, Font.SystemFontOfSize(12));
			levelLabel.HorizontalTextAlignment = TextAlignment.Center;
			levelLabel.HeightRequest = Scale(12);
			levelLabel.VerticalTextAlignment = TextAlignment.Center;
			levelBadge.Children.Add(levelLabel);
			topBar.Children.Add(levelBadge);

			var avatarDot = new NotificationDotView { Margin = ScaleThickness(new Thickness(-18, 0, 0, -12)) };
			Grid.SetColumn(avatarDot, 1);
			Bind(avatarDot, BindableObject.BindingContextProperty, new ElementExtension { Id = "Player.Notifications.Avatar" });
			avatarDot.VerticalOptions = LayoutOptions.End;
			avatarDot.HorizontalOptions = LayoutOptions.Start;
			topBar.Children.Add(avatarDot);

			var purchaseButton = new Button();
			purchaseButton.SetValue(Button.ElementIdProperty, "Purchase");
			purchaseButton.SetValue(Button.FadedOpacityProperty, 1d);
			Grid.SetColumn(purchaseButton, 2);
			purchaseButton.HorizontalOptions = LayoutOptions.End;
			purchaseButton.VerticalOptions = LayoutOptions.Center;
			purchaseButton.Clicked += OnPurchaseClicked;

			var purchaseStack = new StackLayout { Padding = ScaleThickness(new Thickness(0, 0, 16, 8)) };

			var juiceStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.End,
				Spacing = Scale(4)
			};

			var juiceLabel = new Label();
			Bind(juiceLabel, Label.TextProperty, new ElementExtension
			{
				Path = "Value",
				Converter = Resource<IValueConverter>(root, "number"),
				Id = "Player.Resources.Juice"
			});
			juiceLabel.TextColor = Color.White;
			juiceLabel.FontSize = Scale(14);
			juiceLabel.VerticalOptions = LayoutOptions.Center;
			juiceLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			juiceStack.Children.Add(juiceLabel);
			juiceStack.Children.Add(new Image { Source = "JuiceIcon.png", VerticalOptions = LayoutOptions.Center });
			purchaseStack.Children.Add(juiceStack);

			var moneyStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.End,
				Margin = ScaleThickness(new Thickness(0, 0, 7, 0)),
				Spacing = Scale(5)
			};

			var moneyLabel = new Label();
			Bind(moneyLabel, Label.TextProperty, new ElementExtension
			{
				Path = "Value",
				Converter = Resource<IValueConverter>(root, "numberCompactNoOperators"),
				Id = "Player.Resources.CheckingAccount"
			});
			moneyLabel.TextColor = Color.White;
			moneyLabel.FontSize = Scale(14);
			moneyLabel.VerticalOptions = LayoutOptions.Center;
			moneyLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			moneyStack.Children.Add(moneyLabel);
			moneyStack.Children.Add(new Image { Source = "PlayerMoney.png", VerticalOptions = LayoutOptions.Center });
			purchaseStack.Children.Add(moneyStack);

			purchaseButton.Children.Add(purchaseStack);
			topBar.Children.Add(purchaseButton);
			root.Children.Add(topBar);

			// Team advisor button
			_bizTeam = new Button();
			_bizTeam.SetValue(Button.ElementIdProperty, "BizTeam");
			_bizTeam.SetValue(Button.ArrowRotateProperty, 180d);
			_bizTeam.SetValue(Button.ArrowTranslateYProperty, Scale(60));
			_bizTeam.SetBinding(VisualElement.IsVisibleProperty, new Binding(".", converter: Resource<IValueConverter>(root, "notEquals")));
			_bizTeam.Clicked += OnBizTeamClicked;
			_bizTeam.BackgroundColor = Color.Transparent;
			_bizTeam.VerticalOptions = LayoutOptions.Start;
			_bizTeam.HorizontalOptions = LayoutOptions.End;
			_bizTeam.TranslationX = Scale(-12);
			_bizTeam.TranslationY = Scale(65);

			var bizTeamGrid = new Grid();

			var bizTeamIcon = new Image();
			Bind(bizTeamIcon, Xamarin.Forms.Image.SourceProperty, new ElementExtension
			{
				Path = "Value",
				Converter = Resource<IValueConverter>(root, "bizTeamConverter"),
				ConverterParameter = "Icon",
				Id = "This.Current"
			});
			bizTeamIcon.Opacity = 0;
			bizTeamIcon.SetValue(Animations.DelayProperty, 1000);
			bizTeamIcon.SetValue(Animations.EasingProperty, Easing.SpringOut);
			bizTeamIcon.SetValue(Animations.AnimationProperty, (AnimationType?)AnimationType.Appear);
			bizTeamGrid.Children.Add(bizTeamIcon);

			var bizTeamAlert = new Image();
			Bind(bizTeamAlert, VisualElement.IsVisibleProperty, new ElementExtension
			{
				Path = "Value",
				Converter = Resource<IValueConverter>(root, "equals"),
				ConverterParameter = "1",
				Id = "This.Issues"
			});
			bizTeamAlert.Source = "Alert.png";
			bizTeamAlert.Opacity = 0;
			bizTeamAlert.SetValue(Animations.DelayProperty, 1300);
			bizTeamAlert.SetValue(Animations.EasingProperty, Easing.SpringOut);
			bizTeamAlert.SetValue(Animations.AnimationProperty, (AnimationType?)AnimationType.Appear);
			bizTeamAlert.WidthRequest = Scale(25);
			bizTeamAlert.VerticalOptions = LayoutOptions.End;
			bizTeamAlert.HorizontalOptions = LayoutOptions.End;
			bizTeamGrid.Children.Add(bizTeamAlert);

			_bizTeam.Children.Add(bizTeamGrid);
			root.Children.Add(_bizTeam);

			// Back button
			_back = new Button();
			_back.SetValue(Button.ElementIdProperty, "Back");
			_back.SetValue(Button.ArrowRotateProperty, 90d);
			_back.SetValue(Button.ArrowTranslateXProperty, Scale(26));
			var backCommand = ((IMarkupExtension<ICommand>)new NavigateExtension { Operation = NavigationOperation.Back })
				.ProvideValue(new ValueTarget(_back, Button.CommandProperty));
			_back.SetValue(Button.CommandProperty, backCommand);
			_back.BackgroundColor = Color.Transparent;
			_back.HorizontalOptions = LayoutOptions.Start;
			_back.VerticalOptions = LayoutOptions.Start;
			_back.Padding = ScaleThickness(new Thickness(0, 160, 0, 0));
			_back.IsVisible = false;
			_back.Children.Add(new Image { Source = "Back.png", HorizontalOptions = LayoutOptions.Start });
			root.Children.Add(_back);

			var chat = new ChatChannelView();
			Bind(chat, VisualElement.IsVisibleProperty, new ElementExtension
			{
				Path = "Value",
				Converter = Resource<IValueConverter>(root, "equals"),
				ConverterParameter = "0",
				Id = "Player.Navigation.HideChat"
			});
			chat.VerticalOptions = LayoutOptions.End;
			root.Children.Add(chat);

			_popupGrid = new Grid { IsVisible = false };
			Grid.SetRowSpan(_popupGrid, 2);
			_blurView = new BlurView();
			_popupGrid.Children.Add(_blurView);
			root.Children.Add(_popupGrid);

			// Bottom navigation
			_bottomNav = new Grid
			{
				ColumnSpacing = Scale(5),
				RowSpacing = 0,
				Padding = ScaleThickness(new Thickness(5, 5, 5, 5))
			};
			Grid.SetRow(_bottomNav, 1);
			_bottomNav.RowDefinitions.Add(new RowDefinition());
			_bottomNav.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(20) });
			for (var i = 0; i < 5; i++)
				_bottomNav.ColumnDefinitions.Add(new ColumnDefinition());

			_watchImage = new TintedImage();
			_bottomNav.Children.Add(CreateNavigationButton(0, "Watch", _watchImage, "WatchIcon.png", OnWatchClicked));
			_bottomNav.Children.Add(CreateNotificationDot(0, "Player.Notifications.Watch"));
			_bottomNav.Children.Add(CreateNavigationLabel(0, "Watch"));

			_crewImage = new TintedImage();
			var crewButton = CreateNavigationButton(1, "Crew", _crewImage, "CrewIcon.png", OnCrewClicked);
			Grid.SetColumn(_crewImage, 1);
			_bottomNav.Children.Add(crewButton);
			_bottomNav.Children.Add(CreateNotificationDot(1, "Player.Notifications.Crew"));
			_bottomNav.Children.Add(CreateNavigationLabel(1, "Crew"));

			_placesImage = new TintedImage();
			_bottomNav.Children.Add(CreateNavigationButton(2, "Places", _placesImage, "PlacesIcon.png", OnPlacesClicked));
			_bottomNav.Children.Add(CreateNotificationDot(2, "Player.Notifications.Places"));
			_bottomNav.Children.Add(CreateNavigationLabel(2, "Places"));

			_backPackImage = new TintedImage();
			_backPackButton = CreateNavigationButton(3, "Backpack", _backPackImage, "PackIcon.png", OnBackPackClicked);
			_bottomNav.Children.Add(_backPackButton);

			_boxImage = new BoxImage { HeightRequest = 50, WidthRequest = 50 };
			Grid.SetColumn(_boxImage, 3);
			_boxImage.ParrentButton = _backPackButton;
			Bind(_boxImage, BindableObject.BindingContextProperty, new ElementExtension
			{
				Trigger = "MELTANIALife.Player.Interfaces.CellPhone.Apps.Agenda.TaskValue.Value",
				Id = "MELTANIALife.Player.Interfaces.CellPhone.Apps.Agenda.TaskId.Value"
			});
			Bind(_boxImage, BoxImage.BoxIdProperty, new ElementExtension { Path = "Value", Id = "This.BoxId" });
			_bottomNav.Children.Add(_boxImage);

			_bottomNav.Children.Add(CreateNotificationDot(3, "Player.Notifications.Backpack"));
			_bottomNav.Children.Add(CreateNavigationLabel(3, "Backpack"));

			_phoneImage = new TintedImage();
			_bottomNav.Children.Add(CreateNavigationButton(4, "Phone", _phoneImage, "PhoneIcon.png", OnPhoneClicked));
			_bottomNav.Children.Add(CreateNotificationDot(4, "Player.Notifications.Phone"));
			_bottomNav.Children.Add(CreateNavigationLabel(4, "Phone"));

			root.Children.Add(_bottomNav);

			// Team advisor dialog
			_bizTeamDialog = new Grid
			{
				IsVisible = false,
				RowSpacing = Scale(40),
				ColumnSpacing = Scale(20)
			};
			Grid.SetRowSpan(_bizTeamDialog, 2);
			_bizTeamDialog.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			_bizTeamDialog.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(110) });
			_bizTeamDialog.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(250) });
			_bizTeamDialog.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			_bizTeamBlur = new BlurView();
			Grid.SetRowSpan(_bizTeamBlur, 2);
			Grid.SetColumnSpan(_bizTeamBlur, 2);
			_bizTeamDialog.Children.Add(_bizTeamBlur);

			_bizTeamAvatar = new Image();
			Grid.SetColumn(_bizTeamAvatar, 1);
			Grid.SetRowSpan(_bizTeamAvatar, 2);
			Bind(_bizTeamAvatar, Xamarin.Forms.Image.SourceProperty, new ElementExtension { Path = "Value", Tag = "Icon" });
			_bizTeamAvatar.Scale = 0.75;
			_bizTeamAvatar.VerticalOptions = LayoutOptions.End;
			_bizTeamAvatar.HorizontalOptions = LayoutOptions.End;
			_bizTeamAvatar.TranslationX = Scale(1);
			_bizTeamAvatar.TranslationY = Scale(-547);
			_bizTeamDialog.Children.Add(_bizTeamAvatar);

			_bizTeamBubble = new Grid
			{
				ColumnSpacing = 0,
				TranslationY = Scale(20),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center
			};
			_bizTeamBubble.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(175) });
			_bizTeamBubble.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(10) });

			var bubbleBorder = new Border();
			bubbleBorder.BorderColor = Resource<Color>(root, "WhiteOpacity20");
			bubbleBorder.BackgroundColor = Color.White;
			bubbleBorder.SetValue(Border.BorderRadiusProperty, Scale(8));
			bubbleBorder.SetValue(Border.BorderWidthProperty, Scale(4));
			bubbleBorder.Padding = ScaleThickness(new Thickness(20, 20, 20, 20));

			var greetingLabel = new Label
			{
				Text = Localize("TrainerDialog", tag: "Greeting"),
				TextColor = Resource<Color>(root, "DarkGrayText"),
				FontSize = Scale(16)
			};
			bubbleBorder.Children.Add(greetingLabel);
			_bizTeamBubble.Children.Add(bubbleBorder);

			var bubbleTriangle = new Image
			{
				RotationX = 180,
				RotationY = 180,
				Source = "DialogTriangle.png",
				TranslationY = Scale(20),
				TranslationX = Scale(-4),
				VerticalOptions = LayoutOptions.Start
			};
			Grid.SetColumn(bubbleTriangle, 1);
			_bizTeamBubble.Children.Add(bubbleTriangle);
			_bizTeamDialog.Children.Add(_bizTeamBubble);

			var dialogCloseArea = new BoxView();
			Grid.SetRowSpan(dialogCloseArea, 2);
			Grid.SetColumnSpan(dialogCloseArea, 2);
			var closeTap = new TapGestureRecognizer();
			closeTap.Tapped += OnDialogCloseTapped;
			dialogCloseArea.GestureRecognizers.Add(closeTap);
			_bizTeamDialog.Children.Add(dialogCloseArea);

			_bizTeamContent = new ContentView
			{
				Opacity = 0,
				VerticalOptions = LayoutOptions.Start,
				HorizontalOptions = LayoutOptions.Center
			};
			Grid.SetRow(_bizTeamContent, 1);
			Grid.SetColumnSpan(_bizTeamContent, 2);
			_bizTeamDialog.Children.Add(_bizTeamContent);

			root.Children.Add(_bizTeamDialog);

			_spotlight = new SpotlightView();
			Grid.SetRowSpan(_spotlight, 2);
			root.Children.Add(_spotlight);

			_tutorialDialog = new TutorialDialog();
			Grid.SetRowSpan(_tutorialDialog, 2);
			root.Children.Add(_tutorialDialog);

			_topmostPopupGrid = new Grid { IsVisible = false };
			Grid.SetRowSpan(_topmostPopupGrid, 2);
			_topmostBlurView = new BlurView();
			_topmostPopupGrid.Children.Add(_topmostBlurView);
			root.Children.Add(_topmostPopupGrid);

			_spinner = new CircleSpinnerView { IsVisible = false };
			Grid.SetRowSpan(_spinner, 2);
			root.Children.Add(_spinner);

			Content = root;
		}

		/// <summary>
		/// Only the column is set, so the button sits in the navigation grid's first row. The
		/// caller adds it to that grid.
		/// </summary>
		private static Button CreateNavigationButton(int column, string elementId, TintedImage image, string source, EventHandler clicked)
		{
			var button = new Button();
			Grid.SetColumn(button, column);
			button.Clicked += clicked;
			button.BackgroundColor = Color.Transparent;
			button.SetValue(Button.ElementIdProperty, elementId);
			// The negative offset moves the button's arrow upward, where the top-bar buttons'
			// positive offsets move it down.
			button.SetValue(Button.ArrowTranslateYProperty, Scale(-26));

			// The image comes from the caller, who keeps it in a field, so it is tinted white
			// here.
			image.SetValue(TintedImage.TintColorProperty, Color.White);
			image.Source = source;
			button.Children.Add(image);

			return button;
		}

		private static NotificationDotView CreateNotificationDot(int column, string id)
		{
			var dot = new NotificationDotView();
			Grid.SetColumn(dot, column);
			// With no Path given, the dot's whole binding context comes from the element with this
			// id.
			Bind(dot, BindableObject.BindingContextProperty, new ElementExtension { Id = id });
			// Shifts the dot 20 scaled units right and 20 up from the column centre, toward the
			// icon's upper-right corner.
			dot.TranslationX = Scale(20);
			dot.TranslationY = Scale(-20);
			dot.VerticalOptions = LayoutOptions.Center;
			dot.HorizontalOptions = LayoutOptions.Center;
			return dot;
		}

		private static Label CreateNavigationLabel(int column, string id)
		{
			var label = new Label
			{
				Text = Localize(id, true),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				FontSize = Scale(11)
			};
			Grid.SetColumn(label, column);
			// Row 1 is the 20-unit strip under the icons.
			Grid.SetRow(label, 1);
			return label;
		}

		/// <summary>
		/// Passes no service provider, so the scale extension must not need a target.
		/// </summary>
		private static double Scale(double value)
		{
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
		}

		private static Thickness ScaleThickness(Thickness value)
		{
			return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
		}

		private static GridLength ScaleGridLength(double value)
		{
			// The GridLength built from a plain number is absolute, so scaling yields fixed sizes
			// such as the 100-unit navigation row.
			return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = new GridLength(value) }).ProvideValue(null);
		}

		private static string Localize(string id, bool toUpper = false, string tag = null)
		{
			return ((IMarkupExtension<string>)new LocalizeExtension { Id = id, ToUpper = toUpper, Tag = tag }).ProvideValue(null);
		}

		private static void Bind(BindableObject target, BindableProperty property, ElementExtension extension)
		{
			// The extension is given its target so the binding it builds fits that property.
			var binding = ((IMarkupExtension<BindingBase>)extension).ProvideValue(new ValueTarget(target, property));
			// SetBinding on the given property replaces any binding it held before.
			target.SetBinding(property, binding);
		}

		/// <summary>
		/// Looks the key up in the given element's resources, then the page's, then the
		/// application's. A key missing everywhere makes the last indexer throw, and a value of
		/// another type makes the cast throw.
		/// </summary>
		private T Resource<T>(VisualElement scope, string key)
		{
			object value;

			// The scope's dictionary is searched first, so "bizTeamConverter", added to root early
			// in InitializeComponent, is found here.
			if (scope.Resources != null && scope.Resources.TryGetValue(key, out value))
				return (T)value;

			if (Resources != null && Resources.TryGetValue(key, out value))
				return (T)value;

			return (T)Application.Current.Resources[key];
		}

		/// <summary>
		/// Gives markup extensions the target object and property they would get from XAML. Any
		/// other service request returns null.
		/// </summary>
		private sealed class ValueTarget : IServiceProvider, IProvideValueTarget
		{
			public ValueTarget(object targetObject, object targetProperty)
			{
				TargetObject = targetObject;
				TargetProperty = targetProperty;
			}

			public object TargetObject { get; }

			public object TargetProperty { get; }

			public object GetService(Type serviceType)
			{
				// Returning this for IProvideValueTarget exposes the target object and property.
				return serviceType == typeof(IProvideValueTarget) ? this : null;
			}
		}
	}
}
