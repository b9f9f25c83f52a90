/*
 * Builds, in code, the list cell for a scheduled game: a white rounded border around a four-row
 * grid with a header, both team names, both team icons, Scout and Play buttons, and a friends
 * button laid over the grid. LoadDataTemplate creates the whole tree on each call and returns it
 * as a ViewCell. The helpers below turn the project's markup extensions into plain values by
 * calling ProvideValue with a null service provider. Colors and the converter come from
 * GetResource, which checks root's resources before the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelnerelXaml = WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class ScheduleView : Grid
	{
		private sealed partial class NextGameTemplate
		{
			/// <summary>
			/// Each call builds a fresh ViewCell and view tree, so no view instance is shared
			/// between list rows.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var cell = new ViewCell();

				var border = new WelnerelXaml.Border();
				// Thickness(0, 3) gives no horizontal margin and 3 units at top and bottom, before
				// scaling.
				border.SetValue(View.MarginProperty, ScaleThickness(new Thickness(0, 3)));
				border.SetValue(WelnerelXaml.Border.BorderRadiusProperty, Scale(5));
				border.SetValue(WelnerelXaml.Border.BorderWidthProperty, Scale(6));
				// The key must resolve in root or application resources, because GetResource
				// returns null otherwise and unboxing null to Color throws.
				border.BorderColor = (Color)GetResource("WhiteOpacity30");
				border.SetValue(VisualElement.BackgroundColorProperty, Color.White);

				var grid = new Grid
				{
					ColumnSpacing = 0,
					RowSpacing = 0,
					VerticalOptions = LayoutOptions.Center
				};
				// The rows are header 44, team names 26, icons 100 and buttons 44, for 214 units
				// in all. Each height is scaled as an absolute length.
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(44) });
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(26) });
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(100) });
				grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(44) });
				// Two star columns around two fixed 100-unit columns keep the middle pair centred
				// at any cell width. Column 1 holds the home icon and Scout, and column 2 holds
				// the away icon and Play.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(100) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(100) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				var nextGameLabel = new WelnerelXaml.KerningLabel();
				Grid.SetColumnSpan(nextGameLabel, 4);
				nextGameLabel.SetValue(WelnerelXaml.KerningLabel.KerningProperty, 1d);
				// Binds the item's Id and formats it with the upper-cased localized "NextGame"
				// string as StringFormat. The Id only appears if that string contains a {0}
				// placeholder.
				nextGameLabel.SetBinding(Label.TextProperty, ToBinding(new WelnerelXaml.ElementExtension
				{
					Path = "Id",
					StringFormat = Localize("NextGame", true)
				}));
				nextGameLabel.TextColor = (Color)GetResource("LighterGrayText");
				nextGameLabel.SetValue(Label.FontSizeProperty, Scale(14));
				nextGameLabel.SetValue(WelnerelXaml.Fonts.FontTypeProperty, (WelnerelXaml.FontType?)WelnerelXaml.FontType.Bold);
				nextGameLabel.HorizontalOptions = LayoutOptions.Center;
				nextGameLabel.VerticalOptions = LayoutOptions.End;
				grid.Children.Add(nextGameLabel);

				var teamsLabel = new WelnerelXaml.MultiLabel();
				Grid.SetRow(teamsLabel, 1);
				Grid.SetColumnSpan(teamsLabel, 4);
				teamsLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				teamsLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
				// The three parts are the home short name, the localized "VS" and the away short
				// name. Only the team names are upper-cased, not the separator.
				teamsLabel.SetBinding(WelnerelXaml.MultiLabel.Value1Property, ToBinding(new WelnerelXaml.ElementExtension
				{
					Path = "Value",
					Tag = "Short",
					ToUpper = true,
					Id = "This.HomeTeam"
				}));
				teamsLabel.SetValue(WelnerelXaml.MultiLabel.Value2Property, Localize("VS", false));
				teamsLabel.SetBinding(WelnerelXaml.MultiLabel.Value3Property, ToBinding(new WelnerelXaml.ElementExtension
				{
					Path = "Value",
					Tag = "Short",
					ToUpper = true,
					Id = "This.AwayTeam"
				}));
				teamsLabel.TextColor = (Color)GetResource("LighterGrayText");
				teamsLabel.SetValue(Label.FontSizeProperty, Scale(18));
				teamsLabel.SetValue(WelnerelXaml.Fonts.FontTypeProperty, (WelnerelXaml.FontType?)WelnerelXaml.FontType.Italic);
				teamsLabel.SetValue(View.MarginProperty, ScaleThickness(new Thickness(0, 2, 0, 0)));
				grid.Children.Add(teamsLabel);

				var homeIcon = new Image();
				Grid.SetRow(homeIcon, 2);
				Grid.SetColumn(homeIcon, 1);
				// This uses the same HomeTeam source as the label above, but with Tag "Icon"
				// instead of "Short".
				homeIcon.SetBinding(Image.SourceProperty, ToBinding(new WelnerelXaml.ElementExtension
				{
					Path = "Value",
					Tag = "Icon",
					Id = "This.HomeTeam"
				}));
				// A 3-unit right margin separates the home icon from the away icon in the next
				// column.
				homeIcon.Margin = ScaleThickness(new Thickness(0, 0, 3, 0));
				grid.Children.Add(homeIcon);

				var awayIcon = new Image();
				Grid.SetRow(awayIcon, 2);
				Grid.SetColumn(awayIcon, 2);
				awayIcon.SetBinding(Image.SourceProperty, ToBinding(new WelnerelXaml.ElementExtension
				{
					Path = "Value",
					Tag = "Icon",
					Id = "This.AwayTeam"
				}));
				awayIcon.Margin = ScaleThickness(new Thickness(0, 3, 0, 0));
				grid.Children.Add(awayIcon);

				var scoutButton = new WelnerelXaml.Button();
				Grid.SetRow(scoutButton, 3);
				Grid.SetColumn(scoutButton, 1);
				scoutButton.SetValue(WelnerelXaml.Button.ElementIdProperty, "LockerRoom-PvE-Scout");
				scoutButton.SetValue(WelnerelXaml.Border.BorderRadiusProperty, Scale(8));
				scoutButton.BackgroundColor = (Color)GetResource("RedDotColor");
				scoutButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				scoutButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
				scoutButton.SetValue(WelnerelXaml.Button.TextProperty, Localize("Scout", true));
				scoutButton.SetValue(WelnerelXaml.Fonts.FontTypeProperty, (WelnerelXaml.FontType?)WelnerelXaml.FontType.Bold);
				scoutButton.SetValue(WelnerelXaml.Button.FontSizeProperty, Scale(14));
				scoutButton.SetValue(VisualElement.WidthRequestProperty, Scale(65));
				scoutButton.SetValue(VisualElement.HeightRequestProperty, Scale(32));
				// The Scout navigation command is wrapped in an ActionExtension that carries an
				// Id. The friends button takes its Navigate command directly, and Scout uses
				// Replace where the friends popup uses Forward.
				var scoutAction = new WelnerelXaml.ActionExtension
				{
					Command = Navigate(typeof(ScoutReportView), WelnerelXaml.NavigationOperation.Replace),
					Id = "MELTANIALife.Player.System.LockerRoom.PvE.NextGame.Scout"
				};
				scoutButton.SetValue(WelnerelXaml.Button.CommandProperty,
					((IMarkupExtension<System.Windows.Input.ICommand>)scoutAction).ProvideValue(null));
				grid.Children.Add(scoutButton);

				var playButton = new WelnerelXaml.Button();
				Grid.SetRow(playButton, 3);
				Grid.SetColumn(playButton, 2);
				playButton.SetValue(WelnerelXaml.Button.ElementIdProperty, "LockerRoom-PvE-Play");
				// Play uses a Clicked handler on root instead of a command, so root must be
				// non-null when this runs.
				playButton.Clicked += root.OnPlayClicked;
				playButton.SetValue(WelnerelXaml.Border.BorderRadiusProperty, Scale(8));
				playButton.BackgroundColor = (Color)GetResource("NavBarPurple");
				playButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				playButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
				playButton.SetValue(WelnerelXaml.Button.TextProperty, Localize("Play", true));
				playButton.SetValue(WelnerelXaml.Fonts.FontTypeProperty, (WelnerelXaml.FontType?)WelnerelXaml.FontType.Bold);
				playButton.SetValue(WelnerelXaml.Button.FontSizeProperty, Scale(14));
				playButton.SetValue(VisualElement.WidthRequestProperty, Scale(65));
				playButton.SetValue(VisualElement.HeightRequestProperty, Scale(32));
				grid.Children.Add(playButton);

				var friendsButton = new WelnerelXaml.Button();
				// The button is visible only when the item's FriendsPlayedGame value passes the
				// "equals" converter with parameter "1". The converter is read from resources.
				friendsButton.SetBinding(VisualElement.IsVisibleProperty, ToBinding(new WelnerelXaml.ElementExtension
				{
					Path = "Value",
					Converter = (IValueConverter)GetResource("equals"),
					ConverterParameter = "1",
					Id = "This.FriendsPlayedGame"
				}));
				friendsButton.SetValue(WelnerelXaml.Button.CommandProperty,
					Navigate(typeof(GameFriendsPopupView), WelnerelXaml.NavigationOperation.Forward));
				friendsButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.End);
				friendsButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
				// With no row or column set, the button stays at cell 0,0. Spanning all four rows
				// and columns with End/End alignment puts it in the bottom-right corner, inset by
				// the scaled 10-unit margin. Being added last, it draws over the other children.
				Grid.SetColumnSpan(friendsButton, 4);
				Grid.SetRowSpan(friendsButton, 4);
				friendsButton.SetValue(View.MarginProperty, ScaleThickness(new Thickness(0, 0, 10, 10)));

				var friendIcon = new WelnerelXaml.Image();
				// The button acts as a container here, and its content is this image rather than
				// text.
				friendIcon.SetValue(Image.SourceProperty, ImageSource.FromFile("Friend"));
				friendsButton.Children.Add(friendIcon);
				grid.Children.Add(friendsButton);

				border.Children.Add(grid);
				cell.View = border;
				return cell;
			}

			/// <summary>
			/// The lookup returns root's entry first, then the application's. It returns null if
			/// root, Application.Current or a dictionary is missing, or if neither holds the key.
			/// </summary>
			private object GetResource(string key)
			{
				object value;
				if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value))
					return value;
				if (Application.Current != null && Application.Current.Resources != null
					&& Application.Current.Resources.TryGetValue(key, out value))
					return value;
				return null;
			}

			/// <summary>
			/// Scale, ScaleThickness and ScaleGridLength each build the matching scale extension
			/// and evaluate it at once with a null service provider. The extensions must therefore
			/// produce values without one.
			/// </summary>
			private static double Scale(double value)
			{
				var extension = new WelnerelXaml.ScaleExtension { Value = value };
				return ((IMarkupExtension<double>)extension).ProvideValue(null);
			}

			private static Thickness ScaleThickness(Thickness value)
			{
				var extension = new WelnerelXaml.ScaleThicknessExtension { Value = value };
				return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
			}

			private static GridLength ScaleGridLength(double value)
			{
				// The raw value becomes an absolute GridLength before scaling, so star sizing
				// can't be requested through this helper.
				var extension = new WelnerelXaml.ScaleGridLengthExtension { Value = new GridLength(value) };
				return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
			}

			/// <summary>
			/// ToUpper is only assigned when true, so passing false leaves the extension's default
			/// in place.
			/// </summary>
			private static string Localize(string id, bool toUpper)
			{
				var extension = new WelnerelXaml.LocalizeExtension();
				if (toUpper)
					extension.ToUpper = true;
				extension.Id = id;
				return ((IMarkupExtension<string>)extension).ProvideValue(null);
			}

			/// <summary>
			/// Evaluates an ElementExtension to the binding it describes, so code can set the same
			/// Path, Tag, Id and converter options as markup.
			/// </summary>
			private static BindingBase ToBinding(WelnerelXaml.ElementExtension element)
			{
				return ((IMarkupExtension<BindingBase>)element).ProvideValue(null);
			}

			/// <summary>
			/// Every command built here opens its target in Popup mode, and only the target type
			/// and the operation vary between callers.
			/// </summary>
			private static System.Windows.Input.ICommand Navigate(System.Type type, WelnerelXaml.NavigationOperation operation)
			{
				var extension = new WelnerelXaml.NavigateExtension
				{
					Mode = WelnerelXaml.NavigationMode.Popup,
					Type = type,
					Operation = operation
				};
				return ((IMarkupExtension<System.Windows.Input.ICommand>)extension).ProvideValue(null);
			}
		}
	}
}
