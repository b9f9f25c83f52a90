/*
 * Builds, in code, the view for one played-game list cell: a ViewCell holding a rounded Border
 * around a Grid of six rows and four columns. Every element passes through InScope, so all of them
 * share one name scope. Scaled sizes, localized text, static resources, bindings and navigation
 * commands all come from markup extensions, resolved through the Provide and ProvideResource
 * helpers. Those helpers hand each extension a service provider listing the target element and its
 * enclosing elements, innermost first, followed by parentValues. The star, both score lines and
 * the friends button get their visibility from bindings that use the equals or notEquals resource
 * with parameter "1".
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
	public partial class ScheduleView : Grid
	{
		private sealed partial class DataTemplateLoader
		{
			/// <summary>
			/// Reflection handle for the Converter property of BindingExtension, held as object; it
			/// is passed as the target property when a converter resource is resolved for an
			/// ElementExtension, which has no bindable property of its own to name.
			/// </summary>
			private static readonly object ConverterProperty = typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter");

			/// <summary>
			/// Builds the whole tree top-down, fills in each child and then adds it to the grid,
			/// wraps the grid in the border, and returns the cell as object. Each call creates a
			/// new name scope and new elements, so cells built from separate calls share no
			/// instances.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var nameScope = new NameScope();
				var cell = InScope(new ViewCell(), nameScope);
				var border = InScope(new Border(), nameScope);
				var grid = InScope(new Grid(), nameScope);

				// Thickness(0, 3) means zero left and right and 3 top and bottom before scaling,
				// which leaves a small vertical gap between neighbouring cells.
				border.SetValue(View.MarginProperty, Provide<Thickness>(new ScaleThicknessExtension { Value = new Thickness(0, 3) }));
				border.SetValue(Border.BorderRadiusProperty, Provide<double>(new ScaleExtension { Value = 5d }));
				border.SetValue(Border.BorderWidthProperty, Provide<double>(new ScaleExtension { Value = 6d }));
				// The trailing arguments name the target and then its parents, innermost first:
				// border and then cell. The resource lookup starts from this chain.
				border.BorderColor = (Color)ProvideResource("WhiteOpacity30", nameScope, Border.BorderColorProperty, border, cell);
				((VisualElement)border).BackgroundColor = (Color)ProvideResource("GameEndColor", nameScope, VisualElement.BackgroundColorProperty, border, cell);

				grid.ColumnSpacing = 0d;
				grid.RowSpacing = 0d;
				grid.VerticalOptions = LayoutOptions.Center;
				// Base heights for rows 0 to 5: star, next-game caption, team names, logos, score
				// line and recap button. They add up to 230 before each height is scaled on its
				// own.
				foreach (var height in new[] { 44d, 26d, 26d, 70d, 20d, 44d })
				{
					var row = InScope(new RowDefinition(), nameScope);
					row.Height = Provide<GridLength>(new ScaleGridLengthExtension { Value = new GridLength(height) });
					grid.RowDefinitions.Add(row);
				}
				// Two star columns around two scaled 100-wide columns keep the pair of logos
				// centred; the outer columns split the space left over.
				grid.ColumnDefinitions.Add(InScope(new ColumnDefinition { Width = GridLength.Star }, nameScope));
				grid.ColumnDefinitions.Add(InScope(new ColumnDefinition { Width = Provide<GridLength>(new ScaleGridLengthExtension { Value = new GridLength(100) }) }, nameScope));
				grid.ColumnDefinitions.Add(InScope(new ColumnDefinition { Width = Provide<GridLength>(new ScaleGridLengthExtension { Value = new GridLength(100) }) }, nameScope));
				grid.ColumnDefinitions.Add(InScope(new ColumnDefinition { Width = GridLength.Star }, nameScope));

				// Star shown on top, filled when the game was won
				var stars = InScope(new Grid(), nameScope);
				// No row is set, so the star group stays in row 0, spread across all four columns.
				Grid.SetColumnSpan(stars, 4);
				stars.HorizontalOptions = LayoutOptions.Center;
				stars.VerticalOptions = LayoutOptions.End;

				// This outline star has no visibility binding and stays in place; the filled star
				// added after it draws on top of it when shown, at 35 against 30.
				var emptyStar = InScope(new Xamarin.Forms.Image(), nameScope);
				emptyStar.Source = ImageSource.FromFile("StarEmpty");
				emptyStar.WidthRequest = Provide<double>(new ScaleExtension { Value = 30d });
				emptyStar.HeightRequest = Provide<double>(new ScaleExtension { Value = 30d });
				emptyStar.HorizontalOptions = LayoutOptions.Center;
				emptyStar.VerticalOptions = LayoutOptions.Center;
				stars.Children.Add(emptyStar);

				var star = InScope(new Xamarin.Forms.Image(), nameScope);
				var starVisible = InScope(new ElementExtension(), nameScope);
				starVisible.Path = "Value";
				// The converter is resolved against the full chain from this extension out to the
				// cell, including the stars group that holds the image.
				starVisible.Converter = (IValueConverter)ProvideResource("equals", nameScope, ConverterProperty, starVisible, star, stars, grid, border, cell);
				starVisible.ConverterParameter = "1";
				starVisible.Id = "This.Won";
				// The binding reads "Value" on the element with id "This.Won". The equals resource
				// with parameter "1" turns that value into IsVisible.
				star.SetBinding(VisualElement.IsVisibleProperty, Provide<BindingBase>(starVisible, nameScope, VisualElement.IsVisibleProperty, star, stars, grid, border, cell));
				star.Source = ImageSource.FromFile("Star");
				star.WidthRequest = Provide<double>(new ScaleExtension { Value = 35d });
				star.HeightRequest = Provide<double>(new ScaleExtension { Value = 35d });
				star.HorizontalOptions = LayoutOptions.Center;
				star.VerticalOptions = LayoutOptions.Center;
				stars.Children.Add(star);
				grid.Children.Add(stars);

				// Next game caption
				var nextGame = InScope(new KerningLabel(), nameScope);
				Grid.SetRow(nextGame, 1);
				Grid.SetColumnSpan(nextGame, 4);
				nextGame.SetValue(KerningLabel.KerningProperty, 1d);
				var nextGameText = InScope(new ElementExtension(), nameScope);
				nextGameText.Path = "Id";
				// The localized "NextGame" string, in capitals, is the StringFormat that the bound
				// Id value is formatted into.
				nextGameText.StringFormat = Provide<string>(new LocalizeExtension { ToUpper = true, Id = "NextGame" });
				nextGame.SetBinding(Label.TextProperty, Provide<BindingBase>(nextGameText, nameScope, Label.TextProperty, nextGame, grid, border, cell));
				nextGame.TextColor = Color.White;
				nextGame.FontSize = Provide<double>(new ScaleExtension { Value = 11d });
				nextGame.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				nextGame.HorizontalOptions = LayoutOptions.Center;
				nextGame.VerticalOptions = LayoutOptions.End;
				grid.Children.Add(nextGame);

				// Home vs away team names
				var teams = InScope(new MultiLabel(), nameScope);
				Grid.SetRow(teams, 2);
				Grid.SetColumnSpan(teams, 4);
				teams.HorizontalTextAlignment = TextAlignment.Center;
				teams.VerticalTextAlignment = TextAlignment.Start;
				var homeTeam = InScope(new ElementExtension(), nameScope);
				homeTeam.Path = "Value";
				homeTeam.Tag = "Short";
				homeTeam.ToUpper = true;
				homeTeam.Id = "This.HomeTeam";
				// The MultiLabel shows three parts: the home team from Value1, the localized "VS"
				// word as a fixed Value2, and the away team from Value3.
				teams.SetBinding(MultiLabel.Value1Property, Provide<BindingBase>(homeTeam, nameScope, MultiLabel.Value1Property, teams, grid, border, cell));
				teams.SetValue(MultiLabel.Value2Property, Provide<string>(new LocalizeExtension { Id = "VS" }));
				var awayTeam = InScope(new ElementExtension(), nameScope);
				awayTeam.Path = "Value";
				awayTeam.Tag = "Short";
				awayTeam.ToUpper = true;
				awayTeam.Id = "This.AwayTeam";
				teams.SetBinding(MultiLabel.Value3Property, Provide<BindingBase>(awayTeam, nameScope, MultiLabel.Value3Property, teams, grid, border, cell));
				teams.TextColor = Color.White;
				teams.FontSize = Provide<double>(new ScaleExtension { Value = 16d });
				teams.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				// Only the top margin is set, 2 before scaling, which nudges the names down from
				// the caption above.
				teams.Margin = Provide<Thickness>(new ScaleThicknessExtension { Value = new Thickness(0, 2, 0, 0) });
				grid.Children.Add(teams);

				// Team logos
				var homeLogo = InScope(new Xamarin.Forms.Image(), nameScope);
				// Home logo sits in column 1 and aligns to its end, so it meets the away logo,
				// which aligns to the start of column 2.
				Grid.SetRow(homeLogo, 3);
				Grid.SetColumn(homeLogo, 1);
				homeLogo.HeightRequest = Provide<double>(new ScaleExtension { Value = 70d });
				homeLogo.WidthRequest = Provide<double>(new ScaleExtension { Value = 70d });
				var homeIcon = InScope(new ElementExtension(), nameScope);
				homeIcon.Path = "Value";
				homeIcon.Tag = "Icon";
				homeIcon.Id = "This.HomeTeam";
				// The image source comes from the same "This.HomeTeam" element as the name above,
				// with Tag "Icon" in place of "Short".
				homeLogo.SetBinding(Xamarin.Forms.Image.SourceProperty, Provide<BindingBase>(homeIcon, nameScope, Xamarin.Forms.Image.SourceProperty, homeLogo, grid, border, cell));
				homeLogo.VerticalOptions = LayoutOptions.Center;
				homeLogo.HorizontalOptions = LayoutOptions.End;
				homeLogo.Margin = Provide<Thickness>(new ScaleThicknessExtension { Value = new Thickness(0, 0, 3, 0) });
				grid.Children.Add(homeLogo);

				var awayLogo = InScope(new Xamarin.Forms.Image(), nameScope);
				Grid.SetRow(awayLogo, 3);
				Grid.SetColumn(awayLogo, 2);
				awayLogo.HeightRequest = Provide<double>(new ScaleExtension { Value = 70d });
				awayLogo.WidthRequest = Provide<double>(new ScaleExtension { Value = 70d });
				var awayIcon = InScope(new ElementExtension(), nameScope);
				awayIcon.Path = "Value";
				awayIcon.Tag = "Icon";
				awayIcon.Id = "This.AwayTeam";
				// Binds the away logo's Source the same way, from "This.AwayTeam" with Tag "Icon".
				awayLogo.SetBinding(Xamarin.Forms.Image.SourceProperty, Provide<BindingBase>(awayIcon, nameScope, Xamarin.Forms.Image.SourceProperty, awayLogo, grid, border, cell));
				awayLogo.VerticalOptions = LayoutOptions.Center;
				awayLogo.HorizontalOptions = LayoutOptions.Start;
				awayLogo.Margin = Provide<Thickness>(new ScaleThicknessExtension { Value = new Thickness(0, 3, 0, 0) });
				grid.Children.Add(awayLogo);

				// Score line for a won game
				var wonScore = InScope(new MultiLabel(), nameScope);
				// The won and lost score lines sit in the same cell, row 4 across all columns.
				// Both read "This.Won", through equals and notEquals with parameter "1"
				// respectively, so those two converters decide which line is visible.
				var wonVisible = InScope(new ElementExtension(), nameScope);
				wonVisible.Path = "Value";
				wonVisible.Converter = (IValueConverter)ProvideResource("equals", nameScope, ConverterProperty, wonVisible, wonScore, grid, border, cell);
				wonVisible.ConverterParameter = "1";
				wonVisible.Id = "This.Won";
				wonScore.SetBinding(VisualElement.IsVisibleProperty, Provide<BindingBase>(wonVisible, nameScope, VisualElement.IsVisibleProperty, wonScore, grid, border, cell));
				Grid.SetRow(wonScore, 4);
				Grid.SetColumnSpan(wonScore, 4);
				wonScore.HorizontalTextAlignment = TextAlignment.Center;
				wonScore.VerticalTextAlignment = TextAlignment.Start;
				// The text is assembled from four parts: the fixed "W " prefix, the bound home
				// score, a fixed "-" and the bound away score.
				wonScore.SetValue(MultiLabel.Value1Property, "W ");
				var wonHomeScore = InScope(new ElementExtension(), nameScope);
				wonHomeScore.Path = "Value";
				wonHomeScore.Tag = "Short";
				wonHomeScore.ToUpper = true;
				wonHomeScore.Id = "This.HomeScore";
				wonScore.SetBinding(MultiLabel.Value2Property, Provide<BindingBase>(wonHomeScore, nameScope, MultiLabel.Value2Property, wonScore, grid, border, cell));
				wonScore.SetValue(MultiLabel.Value3Property, "-");
				var wonAwayScore = InScope(new ElementExtension(), nameScope);
				wonAwayScore.Path = "Value";
				wonAwayScore.Tag = "Short";
				wonAwayScore.ToUpper = true;
				wonAwayScore.Id = "This.AwayScore";
				wonScore.SetBinding(MultiLabel.Value4Property, Provide<BindingBase>(wonAwayScore, nameScope, MultiLabel.Value4Property, wonScore, grid, border, cell));
				// Text colour comes from the "GreenGradient" resource and is resolved against the
				// won label's own parent chain.
				wonScore.TextColor = (Color)ProvideResource("GreenGradient", nameScope, Label.TextColorProperty, wonScore, grid, border, cell);
				wonScore.FontSize = Provide<double>(new ScaleExtension { Value = 16d });
				wonScore.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				wonScore.Margin = Provide<Thickness>(new ScaleThicknessExtension { Value = new Thickness(0, 2, 0, 0) });
				grid.Children.Add(wonScore);

				// Score line for a lost game
				var lostScore = InScope(new MultiLabel(), nameScope);
				var lostVisible = InScope(new ElementExtension(), nameScope);
				lostVisible.Path = "Value";
				// Same shape as the won line, but it uses the notEquals resource on the same Won
				// value and parameter.
				lostVisible.Converter = (IValueConverter)ProvideResource("notEquals", nameScope, ConverterProperty, lostVisible, lostScore, grid, border, cell);
				lostVisible.ConverterParameter = "1";
				lostVisible.Id = "This.Won";
				lostScore.SetBinding(VisualElement.IsVisibleProperty, Provide<BindingBase>(lostVisible, nameScope, VisualElement.IsVisibleProperty, lostScore, grid, border, cell));
				Grid.SetRow(lostScore, 4);
				Grid.SetColumnSpan(lostScore, 4);
				lostScore.HorizontalTextAlignment = TextAlignment.Center;
				lostScore.VerticalTextAlignment = TextAlignment.Start;
				// Same four-part layout with an "L " prefix. Its colour comes from "RedText", and
				// no margin is set on this label.
				lostScore.SetValue(MultiLabel.Value1Property, "L ");
				var lostHomeScore = InScope(new ElementExtension(), nameScope);
				lostHomeScore.Path = "Value";
				lostHomeScore.Tag = "Short";
				lostHomeScore.ToUpper = true;
				lostHomeScore.Id = "This.HomeScore";
				lostScore.SetBinding(MultiLabel.Value2Property, Provide<BindingBase>(lostHomeScore, nameScope, MultiLabel.Value2Property, lostScore, grid, border, cell));
				lostScore.SetValue(MultiLabel.Value3Property, "-");
				var lostAwayScore = InScope(new ElementExtension(), nameScope);
				lostAwayScore.Path = "Value";
				lostAwayScore.Tag = "Short";
				lostAwayScore.ToUpper = true;
				lostAwayScore.Id = "This.AwayScore";
				lostScore.SetBinding(MultiLabel.Value4Property, Provide<BindingBase>(lostAwayScore, nameScope, MultiLabel.Value4Property, lostScore, grid, border, cell));
				lostScore.TextColor = (Color)ProvideResource("RedText", nameScope, Label.TextColorProperty, lostScore, grid, border, cell);
				lostScore.FontSize = Provide<double>(new ScaleExtension { Value = 16d });
				lostScore.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				grid.Children.Add(lostScore);

				// Recap button
				var recapButton = InScope(new WelneRel.Forms.Xaml.Button(), nameScope);
				Grid.SetRow(recapButton, 5);
				Grid.SetColumnSpan(recapButton, 4);
				// A fixed element id is set on the recap button, next to its styling.
				recapButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "LockerRoom-PvE-Recap");
				recapButton.SetValue(Border.BorderRadiusProperty, Provide<double>(new ScaleExtension { Value = 8d }));
				((VisualElement)recapButton).BackgroundColor = (Color)ProvideResource("NavBarPurple", nameScope, VisualElement.BackgroundColorProperty, recapButton, grid, border, cell);
				recapButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				recapButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				recapButton.SetValue(WelneRel.Forms.Xaml.Button.TextProperty, Provide<string>(new LocalizeExtension { ToUpper = true, Id = "Recap" }));
				recapButton.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				recapButton.SetValue(WelneRel.Forms.Xaml.Button.FontSizeProperty, Provide<double>(new ScaleExtension { Value = 14d }));
				recapButton.SetValue(VisualElement.WidthRequestProperty, Provide<double>(new ScaleExtension { Value = 65d }));
				recapButton.SetValue(VisualElement.HeightRequestProperty, Provide<double>(new ScaleExtension { Value = 32d }));
				// The extension is created directly and not passed through InScope; it only needs
				// the service provider given to Provide below.
				var recapNavigation = new NavigateExtension();
				recapNavigation.Mode = NavigationMode.Modal;
				recapNavigation.IsGamePage = true;
				recapNavigation.Type = typeof(GameResultsView);
				// This path names the value that the navigation takes from the bound data when it
				// opens GameResultsView as a modal game page.
				recapNavigation.Element = "This.PlayedGameLink.Value";
				recapNavigation.Operation = NavigationOperation.Forward;
				// ProvideValue on the NavigateExtension yields the ICommand that becomes the
				// button's Command, so a tap runs the navigation.
				recapButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, Provide<ICommand>(recapNavigation, nameScope, WelneRel.Forms.Xaml.Button.CommandProperty, recapButton, grid, border, cell));
				grid.Children.Add(recapButton);

				// Friends button, shown when friends played the game
				var friendsButton = InScope(new WelneRel.Forms.Xaml.Button(), nameScope);
				var friendsVisible = InScope(new ElementExtension(), nameScope);
				friendsVisible.Path = "Value";
				// The friends button is shown through equals with parameter "1" on
				// "This.FriendsPlayedGame", resolved against the button's chain.
				friendsVisible.Converter = (IValueConverter)ProvideResource("equals", nameScope, ConverterProperty, friendsVisible, friendsButton, grid, border, cell);
				friendsVisible.ConverterParameter = "1";
				friendsVisible.Id = "This.FriendsPlayedGame";
				friendsButton.SetBinding(VisualElement.IsVisibleProperty, Provide<BindingBase>(friendsVisible, nameScope, VisualElement.IsVisibleProperty, friendsButton, grid, border, cell));
				var friendsNavigation = new NavigateExtension();
				// Opens GameFriendsPopupView as a popup, with no element path set, unlike the
				// recap navigation.
				friendsNavigation.Mode = NavigationMode.Popup;
				friendsNavigation.Type = typeof(GameFriendsPopupView);
				friendsNavigation.Operation = NavigationOperation.Forward;
				friendsButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, Provide<ICommand>(friendsNavigation, nameScope, WelneRel.Forms.Xaml.Button.CommandProperty, friendsButton, grid, border, cell));
				// Spanning all six rows and four columns, and aligned End on both axes, puts the
				// button in the bottom-right corner of the whole card. It overlaps the recap row,
				// with a scaled inset of 10 right and 10 bottom.
				Grid.SetRowSpan(friendsButton, 6);
				friendsButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.End);
				friendsButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
				Grid.SetColumnSpan(friendsButton, 4);
				friendsButton.SetValue(View.MarginProperty, Provide<Thickness>(new ScaleThicknessExtension { Value = new Thickness(0, 0, 10, 10) }));
				var friendImage = InScope(new WelneRel.Forms.Xaml.Image(), nameScope);
				friendImage.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("Friend"));
				// The friend icon is the button's only child content.
				friendsButton.Children.Add(friendImage);
				grid.Children.Add(friendsButton);

				// The grid is attached only after all its children are in place, and the border
				// becomes the cell's View.
				border.Children.Add(grid);
				cell.View = border;
				return cell;
			}

			/// <summary>
			/// Every element built here shares one name scope, so name lookups from any element in
			/// the cell resolve in the same place.
			/// </summary>
			private static T InScope<T>(T element, INameScope nameScope) where T : class
			{
				// Only BindableObject instances get the scope attached. Any other object is
				// returned unchanged, so the call can wrap every created object in one expression.
				if (element is BindableObject bindable)
					NameScope.SetNameScope(bindable, nameScope);
				return element;
			}

			private static T Provide<T>(IMarkupExtension<T> extension)
			{
				// Passes null as the service provider. This overload is used only for scale,
				// scaled-thickness and localize extensions, whose values here need no target
				// chain.
				return extension.ProvideValue(null);
			}

			private T Provide<T>(IMarkupExtension<T> extension, INameScope nameScope, object targetProperty, params object[] targets)
			{
				// Used for bindings, commands and anything else whose value depends on its target
				// property or place in the tree.
				return extension.ProvideValue(CreateServiceProvider(nameScope, targetProperty, targets));
			}

			private object ProvideResource(string key, INameScope nameScope, object targetProperty, params object[] targets)
			{
				// A new StaticResourceExtension is built for each lookup. It uses the target chain
				// in the provider to find the resource named by key.
				IMarkupExtension resource = new StaticResourceExtension { Key = key };
				return resource.ProvideValue(CreateServiceProvider(nameScope, targetProperty, targets));
			}

			/// <summary>
			/// Each call builds a fresh provider for one value. It holds the target chain and a
			/// type resolver that knows the prefixes used by this view's
			/// markup.
			/// </summary>
			private IServiceProvider CreateServiceProvider(INameScope nameScope, object targetProperty, object[] targets)
			{
				// The chain is the given targets followed by parentValues. For example, three
				// targets and two parent values give an array of five, with the innermost target
				// first.
				var objects = new object[targets.Length + parentValues.Length];
				Array.Copy(targets, objects, targets.Length);
				Array.Copy(parentValues, 0, objects, targets.Length, parentValues.Length);

				var serviceProvider = new XamlServiceProvider();
				// SimpleValueTargetProvider gets the whole chain and the target property, which
				// lets extensions see which property they fill and which elements enclose it.
				serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(objects, targetProperty));
				var namespaceResolver = new XmlNamespaceResolver();
				// These prefixes map the default, x, welnerel and views namespaces to their sources, so
				// type names given with them resolve as the markup would.
				namespaceResolver.Add("", "http://xamarin.com/schemas/2014/forms");
				namespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				namespaceResolver.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				namespaceResolver.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				// The type resolver searches this class's own assembly, which is the
				// WelneRel.Forms assembly named in the last two prefixes.
				serviceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, typeof(DataTemplateLoader).Assembly));
				return serviceProvider;
			}
		}
	}
}
