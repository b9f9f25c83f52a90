/*
 * Builds, in code, the visual tree for one friend row in the direct chat list: a four-column grid
 * with an avatar and level badge, a name line with crew icons, an online-status line, and Profile
 * and Message buttons with a notification dot. LoadDataTemplate creates the visual elements first
 * and gives them one shared name scope. It then configures and nests them from left to right.
 * Sizes go through Scale and ScaleGridLength, while resources and bindings go through
 * StaticResource and ProvideBinding, each with a provider from CreateServiceProvider. Message
 * clicks and the dot's binding context changes are routed to handlers on root.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class DirectChatView : Grid
	{
		private sealed partial class FriendRowTemplate
		{
			/// <summary>
			/// Returns the row's root grid. Each call builds a new instance, so every row gets its
			/// own elements and its own subscriptions to root's handlers.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var grid = new Grid ();
				var row1 = new RowDefinition ();
				var col1 = new ColumnDefinition ();
				var col2 = new ColumnDefinition ();
				var col3 = new ColumnDefinition ();
				var col4 = new ColumnDefinition ();
				var image = new WelneRel.Forms.Xaml.Image ();
				var avatarBinding = new ElementExtension ();
				var border = new Border ();
				var label = new Label ();
				var levelBinding = new ElementExtension ();
				var notificationStack = new StackLayout ();
				var equipmentStack = new StackLayout ();
				var missingIcon = new Xamarin.Forms.Image ();
				var missingIconBinding = new ElementExtension ();
				var hasIcon = new Xamarin.Forms.Image ();
				var badgeBinding = new ElementExtension ();
				var hasIconBinding = new ElementExtension ();
				var messageLabel = new Label ();
				var nameBinding = new ElementExtension ();
				var newStack = new StackLayout ();
				var onlineStatusView = new Border ();
				var onlineStatusBinding = new ElementExtension ();
				var onlineLabel = new Label ();
				var onlineBinding = new ElementExtension ();
				var offlineLabel = new Label ();
				var offlineBinding = new ElementExtension ();
				var profileButton = new WelneRel.Forms.Xaml.Button ();
				var messageButton = new WelneRel.Forms.Xaml.Button ();
				var notificationView = new NotificationDotView ();

				var nameScope = new NameScope ();
				// Every bindable object in the template shares one NameScope. Any one added to the
				// template must also be added to this array, or name lookups from it will see no
				// scope.
				foreach (var element in new BindableObject[] {
					grid, row1, col1, col2, col3, col4, image, border, label,
					notificationStack, equipmentStack, missingIcon, hasIcon,
					messageLabel, newStack, onlineStatusView,
					onlineLabel, offlineLabel, profileButton, messageButton, notificationView })
				{
					NameScope.SetNameScope (element, nameScope);
				}

				// Looked up once and reused as the reported target property whenever a converter
				// is fetched from resources for a binding extension below. The converter is
				// assigned to the extension rather than to a bindable property.
				var converterProperty = typeof (WelneRel.Forms.Xaml.BindingExtension).GetProperty ("Converter");

				grid.BackgroundColor = Color.White;
				// The string "5,10" parses as 5 on left and right and 10 on top and bottom, and
				// the resulting Thickness is then scaled as a whole.
				grid.Padding = ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter ().ConvertFromInvariantString ("5,10") }).ProvideValue (null);
				// Every child stays in row 0. The avatar and level badge both stay in column 0 and
				// overlap, with the image at the top-left and the badge at the bottom-right.
				row1.Height = ScaleGridLength ("60");
				grid.RowDefinitions.Add (row1);
				col1.Width = ScaleGridLength ("50");
				grid.ColumnDefinitions.Add (col1);
				// Column 1 is the only star column and is not scaled. It takes whatever width the
				// three scaled fixed columns (50, 60 and 60 before scaling) leave.
				col2.Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("*");
				grid.ColumnDefinitions.Add (col2);
				col3.Width = ScaleGridLength ("60");
				grid.ColumnDefinitions.Add (col3);
				col4.Width = ScaleGridLength ("60");
				grid.ColumnDefinitions.Add (col4);

				// Each ElementExtension gets its Path, any Converter and parameter, and its Id
				// before ProvideBinding is called, so it is fully configured when it yields the
				// binding. Here Id "This.Avatar" with Path "Value" feeds the image source.
				avatarBinding.Path = "Value";
				avatarBinding.Id = "This.Avatar";
				image.SetBinding (Xamarin.Forms.Image.SourceProperty, ProvideBinding (avatarBinding,
					CreateServiceProvider (Xamarin.Forms.Image.SourceProperty, nameScope, 25, 30, image, grid)));
				image.VerticalOptions = LayoutOptions.Start;
				image.HorizontalOptions = LayoutOptions.Start;
				grid.Children.Add (image);

				border.VerticalOptions = LayoutOptions.End;
				border.HorizontalOptions = LayoutOptions.End;
				border.WidthRequest = Scale (18);
				border.HeightRequest = Scale (18);
				border.SetValue (Border.BorderColorProperty, Color.White);
				border.SetValue (Border.BorderWidthProperty, Scale (3));
				// A radius of half the requested size (9 against 18, both passed through Scale)
				// rounds the badge, which is outlined by a 3-unit white border.
				border.SetValue (Border.BorderRadiusProperty, Scale (9));
				border.BackgroundColor = (Color)StaticResource ("DarkPurple",
					CreateServiceProvider (VisualElement.BackgroundColorProperty, nameScope, 26, 215, border, grid));

				levelBinding.Path = "Value";
				levelBinding.Id = "This.Level";
				// Targets are listed from the element outward to the grid, matching the nesting
				// built here: label sits inside border, which sits in grid.
				label.SetBinding (Label.TextProperty, ProvideBinding (levelBinding,
					CreateServiceProvider (Label.TextProperty, nameScope, 27, 28, label, border, grid)));
				label.FontSize = Scale (8);
				label.TextColor = Color.White;
				label.HorizontalTextAlignment = TextAlignment.Center;
				label.VerticalTextAlignment = TextAlignment.Center;
				label.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.LatoItalic);
				border.Children.Add (label);
				grid.Children.Add (border);

				// Column 1 holds two stacked lines with no spacing between them. equipmentStack
				// (crew icons and name) is on top, and newStack (status dot and online/offline
				// text) is below it.
				Grid.SetColumn (notificationStack, 1);
				notificationStack.VerticalOptions = LayoutOptions.Center;
				notificationStack.Spacing = 0;
				equipmentStack.Orientation = StackOrientation.Horizontal;
				equipmentStack.Spacing = Scale (2);

				// missingIcon has a fixed source, and only its visibility is bound. hasIcon below
				// binds both its source and its visibility to the same BadgeId path, through
				// converters keyed "empty" and "notEmpty", so that one value drives which icon
				// shows.
				missingIcon.Source = (ImageSource)new ImageSourceConverter ().ConvertFromInvariantString ("NoCrew.png");
				missingIconBinding.Path = "Value";
				missingIconBinding.Converter = (IValueConverter)StaticResource ("empty",
					CreateServiceProvider (converterProperty, nameScope, 31, 50, missingIconBinding, missingIcon, equipmentStack, notificationStack, grid));
				missingIconBinding.Id = "This.MyCrew.BadgeId";
				missingIcon.SetBinding (VisualElement.IsVisibleProperty, ProvideBinding (missingIconBinding,
					CreateServiceProvider (VisualElement.IsVisibleProperty, nameScope, 31, 50, missingIcon, equipmentStack, notificationStack, grid)));
				missingIcon.WidthRequest = Scale (15);
				missingIcon.HeightRequest = Scale (15);
				missingIcon.HorizontalOptions = LayoutOptions.Center;
				missingIcon.VerticalOptions = LayoutOptions.Center;
				equipmentStack.Children.Add (missingIcon);

				// The source binding uses no converter, so the BadgeId value goes straight to
				// Image.Source. The visibility binding needs its own extension because it carries
				// a converter.
				badgeBinding.Path = "Value";
				badgeBinding.Id = "This.MyCrew.BadgeId";
				hasIcon.SetBinding (Xamarin.Forms.Image.SourceProperty, ProvideBinding (badgeBinding,
					CreateServiceProvider (Xamarin.Forms.Image.SourceProperty, nameScope, 32, 30, hasIcon, equipmentStack, notificationStack, grid)));
				hasIconBinding.Path = "Value";
				hasIconBinding.Converter = (IValueConverter)StaticResource ("notEmpty",
					CreateServiceProvider (converterProperty, nameScope, 32, 85, hasIconBinding, hasIcon, equipmentStack, notificationStack, grid));
				hasIconBinding.Id = "This.MyCrew.BadgeId";
				hasIcon.SetBinding (VisualElement.IsVisibleProperty, ProvideBinding (hasIconBinding,
					CreateServiceProvider (VisualElement.IsVisibleProperty, nameScope, 32, 85, hasIcon, equipmentStack, notificationStack, grid)));
				hasIcon.WidthRequest = Scale (15);
				hasIcon.HeightRequest = Scale (15);
				hasIcon.HorizontalOptions = LayoutOptions.Center;
				hasIcon.VerticalOptions = LayoutOptions.Center;
				equipmentStack.Children.Add (hasIcon);

				nameBinding.Path = "Value";
				nameBinding.Id = "This.Name";
				messageLabel.SetBinding (Label.TextProperty, ProvideBinding (nameBinding,
					CreateServiceProvider (Label.TextProperty, nameScope, 33, 30, messageLabel, equipmentStack, notificationStack, grid)));
				// Middle truncation keeps both ends of a long name visible when the star column is
				// narrow.
				messageLabel.LineBreakMode = LineBreakMode.MiddleTruncation;
				messageLabel.TextColor = (Color)StaticResource ("ChatMessage",
					CreateServiceProvider (Label.TextColorProperty, nameScope, 33, 106, messageLabel, equipmentStack, notificationStack, grid));
				messageLabel.FontSize = Scale (14);
				messageLabel.VerticalTextAlignment = TextAlignment.Center;
				messageLabel.HorizontalTextAlignment = TextAlignment.Start;
				equipmentStack.Children.Add (messageLabel);
				notificationStack.Children.Add (equipmentStack);

				newStack.Orientation = StackOrientation.Horizontal;
				newStack.Spacing = Scale (2);
				// A radius of 6 on a 12-by-12 view (before scaling) draws a round dot. Its colour
				// comes from OnlineStatus through the "onlineStatusTint" converter with parameter
				// "1".
				onlineStatusView.SetValue (Border.BorderRadiusProperty, Scale (6));
				onlineStatusView.WidthRequest = Scale (12);
				onlineStatusView.HeightRequest = Scale (12);
				onlineStatusView.VerticalOptions = LayoutOptions.Center;
				onlineStatusBinding.Path = "Value";
				onlineStatusBinding.Converter = (IValueConverter)StaticResource ("onlineStatusTint",
					CreateServiceProvider (converterProperty, nameScope, 36, 150, onlineStatusBinding, onlineStatusView, newStack, notificationStack, grid));
				onlineStatusBinding.ConverterParameter = "1";
				onlineStatusBinding.Id = "This.OnlineStatus";
				onlineStatusView.SetBinding (VisualElement.BackgroundColorProperty, ProvideBinding (onlineStatusBinding,
					CreateServiceProvider (VisualElement.BackgroundColorProperty, nameScope, 36, 150, onlineStatusView, newStack, notificationStack, grid)));
				newStack.Children.Add (onlineStatusView);

				// The online and offline labels both bind IsVisible to This.OnlineStatus with
				// parameter "1", but through converters keyed "equals" and "notEquals". Each label
				// decides its own visibility from the same value, and their localized texts are
				// uppercased and lowercased respectively.
				onlineLabel.Text = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Online" }).ProvideValue (null);
				onlineBinding.Path = "Value";
				onlineBinding.Converter = (IValueConverter)StaticResource ("equals",
					CreateServiceProvider (converterProperty, nameScope, 37, 73, onlineBinding, onlineLabel, newStack, notificationStack, grid));
				onlineBinding.ConverterParameter = "1";
				onlineBinding.Id = "This.OnlineStatus";
				onlineLabel.SetBinding (VisualElement.IsVisibleProperty, ProvideBinding (onlineBinding,
					CreateServiceProvider (VisualElement.IsVisibleProperty, nameScope, 37, 73, onlineLabel, newStack, notificationStack, grid)));
				onlineLabel.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				onlineLabel.FontSize = Scale (12);
				onlineLabel.TextColor = (Color)StaticResource ("ChatMessage",
					CreateServiceProvider (Label.TextColorProperty, nameScope, 37, 242, onlineLabel, newStack, notificationStack, grid));
				onlineLabel.VerticalTextAlignment = TextAlignment.Start;
				newStack.Children.Add (onlineLabel);

				offlineLabel.Text = ((IMarkupExtension<string>)new LocalizeExtension { ToLower = true, Id = "Offline" }).ProvideValue (null);
				offlineBinding.Path = "Value";
				offlineBinding.Converter = (IValueConverter)StaticResource ("notEquals",
					CreateServiceProvider (converterProperty, nameScope, 38, 74, offlineBinding, offlineLabel, newStack, notificationStack, grid));
				offlineBinding.ConverterParameter = "1";
				offlineBinding.Id = "This.OnlineStatus";
				offlineLabel.SetBinding (VisualElement.IsVisibleProperty, ProvideBinding (offlineBinding,
					CreateServiceProvider (VisualElement.IsVisibleProperty, nameScope, 38, 74, offlineLabel, newStack, notificationStack, grid)));
				offlineLabel.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.LatoItalic);
				offlineLabel.FontSize = Scale (12);
				offlineLabel.TextColor = (Color)StaticResource ("ChatMessage",
					CreateServiceProvider (Label.TextColorProperty, nameScope, 38, 250, offlineLabel, newStack, notificationStack, grid));
				offlineLabel.VerticalTextAlignment = TextAlignment.Start;
				newStack.Children.Add (offlineLabel);
				// newStack is added after equipmentStack, which places the status line below the
				// name line.
				notificationStack.Children.Add (newStack);
				grid.Children.Add (notificationStack);

				Grid.SetColumn (profileButton, 2);
				profileButton.SetValue (Border.BorderRadiusProperty, Scale (10));
				profileButton.SetValue (WelneRel.Forms.Xaml.Button.FontSizeProperty, Scale (10));
				profileButton.VerticalOptions = LayoutOptions.Center;
				profileButton.HorizontalOptions = LayoutOptions.Center;
				profileButton.HeightRequest = Scale (35);
				profileButton.WidthRequest = Scale (60);
				profileButton.BackgroundColor = (Color)StaticResource ("DarkPurple",
					CreateServiceProvider (VisualElement.BackgroundColorProperty, nameScope, 41, 216, profileButton, grid));
				profileButton.SetValue (WelneRel.Forms.Xaml.Button.TextColorProperty, Color.White);
				profileButton.SetValue (WelneRel.Forms.Xaml.Button.TextProperty, ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Profile" }).ProvideValue (null));
				// The profile command is assembled from a URL template with one {0} placeholder,
				// the parameter path This.Id, and a navigation command that opens FamePopup as a
				// forward popup. Command, Parameter and Url are all assigned before the
				// ProvideValue call that sets the button's command.
				var profileCommand = new ApiCommandExtension ();
				profileCommand.Parameter = "This.Id";
				var navigation = new NavigateExtension { Mode = NavigationMode.Popup, Type = typeof (FamePopup), Operation = NavigationOperation.Forward };
				// The navigation extension's provider reports AsyncCommand's Command property as
				// the target, with profileCommand as the innermost object of the chain.
				profileCommand.Command = ((IMarkupExtension<ICommand>)navigation).ProvideValue (
					CreateServiceProvider (typeof (AsyncCommand).GetProperty ("Command"), nameScope, 42, 83, profileCommand, profileButton, grid));
				profileCommand.Url = "players/{0}/stats";
				profileButton.SetValue (WelneRel.Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)profileCommand).ProvideValue (
					CreateServiceProvider (WelneRel.Forms.Xaml.Button.CommandProperty, nameScope, 42, 83, profileButton, grid)));
				grid.Children.Add (profileButton);

				Grid.SetColumn (messageButton, 3);
				messageButton.SetValue (Border.BorderRadiusProperty, Scale (10));
				messageButton.SetValue (WelneRel.Forms.Xaml.Button.FontSizeProperty, Scale (10));
				messageButton.VerticalOptions = LayoutOptions.Center;
				messageButton.HorizontalOptions = LayoutOptions.Center;
				messageButton.HeightRequest = Scale (35);
				messageButton.WidthRequest = Scale (60);
				messageButton.BackgroundColor = (Color)StaticResource ("DarkPurple",
					CreateServiceProvider (VisualElement.BackgroundColorProperty, nameScope, 43, 216, messageButton, grid));
				messageButton.SetValue (WelneRel.Forms.Xaml.Button.TextColorProperty, Color.White);
				messageButton.SetValue (WelneRel.Forms.Xaml.Button.TextProperty, ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Message" }).ProvideValue (null));
				// Every row subscribes the same handler on root, and each row's own button is what
				// arrives as sender.
				messageButton.Clicked += root.OnMessageClicked;
				grid.Children.Add (messageButton);

				// The dot shares column 3 with the message button and is added after it, so it is
				// layered above. It is anchored top-right and shifted by scaled offsets of 6 and
				// 3.
				Grid.SetColumn (notificationView, 3);
				notificationView.TranslationX = Scale (6);
				notificationView.TranslationY = Scale (3);
				notificationView.VerticalOptions = LayoutOptions.Start;
				notificationView.HorizontalOptions = LayoutOptions.End;
				// root's handler runs whenever this dot's binding context changes.
				notificationView.BindingContextChanged += root.OnNotificationBindingContextChanged;
				grid.Children.Add (notificationView);

				return grid;
			}

			/// <summary>
			/// Wraps ScaleExtension with no service provider. It is used for the row's sizes, font
			/// sizes, radii and offsets, for example Scale(18) for the badge width and height.
			/// </summary>
			private static double Scale (double value)
			{
				return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue (null);
			}

			/// <summary>
			/// Parses the string first, so "60" becomes an absolute GridLength of 60 before
			/// scaling, while "*" would become a star length.
			/// </summary>
			private static GridLength ScaleGridLength (string value)
			{
				var extension = new ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString (value) };
				return ((IMarkupExtension<GridLength>)extension).ProvideValue (null);
			}

			/// <summary>
			/// Looks up a resource by key with the given provider, which carries the target
			/// property and the element with its containers. The caller casts the result to Color
			/// or IValueConverter.
			/// </summary>
			private static object StaticResource (string key, IServiceProvider serviceProvider)
			{
				return ((IMarkupExtension)new StaticResourceExtension { Key = key }).ProvideValue (serviceProvider);
			}

			/// <summary>
			/// Casts to the generic interface so the extension returns a BindingBase ready for
			/// SetBinding.
			/// </summary>
			private static BindingBase ProvideBinding (ElementExtension extension, IServiceProvider serviceProvider)
			{
				return ((IMarkupExtension<BindingBase>)extension).ProvideValue (serviceProvider);
			}

			/// <summary>
			/// Builds the context a markup extension receives: the target property, an object
			/// chain, XAML type resolution and a line position.
			/// </summary>
			private XamlServiceProvider CreateServiceProvider (object targetProperty, INameScope nameScope, int lineNumber, int linePosition, params object[] targets)
			{
				// The chain is the passed targets, innermost first, followed by parentValues. For
				// example, three targets and two parent values give a five-element array with the
				// targets at indices 0 to 2.
				var objectAndParents = new object[targets.Length + parentValues.Length];
				Array.Copy (targets, 0, objectAndParents, 0, targets.Length);
				Array.Copy (parentValues, 0, objectAndParents, targets.Length, parentValues.Length);

				var serviceProvider = new XamlServiceProvider ();
				serviceProvider.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (objectAndParents, targetProperty));
				var namespaceResolver = new XmlNamespaceResolver ();
				// These four prefix mappings let the type resolver handle types written with the
				// default, welnerel, views and x prefixes. Lookups run against FriendRowTemplate's
				// assembly.
				namespaceResolver.Add ("", "http://xamarin.com/schemas/2014/forms");
				namespaceResolver.Add ("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				namespaceResolver.Add ("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				namespaceResolver.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				serviceProvider.Add (typeof (IXamlTypeResolver), new XamlTypeResolver (namespaceResolver, typeof (FriendRowTemplate).Assembly));
				// The line and position arguments are only carried as line info, for example 27
				// and 28 for the level label, and play no part in layout.
				serviceProvider.Add (typeof (IXmlLineInfoProvider), new XmlLineInfoProvider (new XmlLineInfo (lineNumber, linePosition)));
				return serviceProvider;
			}
		}
	}
}
