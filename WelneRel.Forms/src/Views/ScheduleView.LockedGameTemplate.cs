/*
 * Builds in code the cell for a locked game: a rounded, bordered panel holding a five-row grid.
 * The rows show a next-game title, the two team names, their icons, a lock badge and an
 * unlock-threshold line, with a friends button laid over the corner. Sizes, margins and row or
 * column lengths pass through the scaling helpers, which wrap scale markup extensions. Text, image
 * sources and visibility are bound through element and localize extensions that are evaluated on
 * the spot. Colors and the converter come from FindResource, which checks the parent elements'
 * resources before the application's.
 */
#pragma warning disable
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace WelneRel.Forms.Views
{
	public partial class ScheduleView : Grid
	{
		private sealed partial class LockedGameTemplate
		{
			/// <summary>
			/// Each call builds a new element tree and keeps none of it, so every returned cell is
			/// independent of earlier ones.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var cell = new ViewCell ();
				var border = new Xaml.Border ();
				var grid = new Grid ();

				border.SetValue (View.MarginProperty, ScaleThickness ("0,3"));
				border.SetValue (Xaml.Border.BorderRadiusProperty, Scale (5d));
				border.SetValue (Xaml.Border.BorderWidthProperty, Scale (6d));
				// These keys must resolve to Color values, because FindResource returns null when
				// no dictionary has the key and the unboxing cast to Color would then throw.
				border.BorderColor = (Color)FindResource ("WhiteOpacity30");
				border.BackgroundColor = (Color)FindResource ("TrainingLockedBackground");

				grid.SetValue (Grid.ColumnSpacingProperty, 0d);
				grid.SetValue (Grid.RowSpacingProperty, 0d);
				grid.SetValue (View.VerticalOptionsProperty, LayoutOptions.Center);
				// Rows from top to bottom hold the title (35), team names (30), icons (100), lock
				// badge (30) and unlock text (35), each scaled.
				grid.RowDefinitions.Add (new RowDefinition { Height = ScaleLength ("35") });
				grid.RowDefinitions.Add (new RowDefinition { Height = ScaleLength ("30") });
				grid.RowDefinitions.Add (new RowDefinition { Height = ScaleLength ("100") });
				grid.RowDefinitions.Add (new RowDefinition { Height = ScaleLength ("30") });
				grid.RowDefinitions.Add (new RowDefinition { Height = ScaleLength ("35") });
				// The two star columns take the leftover width equally on either side of the two
				// fixed 100-wide columns, which centres the icon pair; star lengths skip
				// ScaleLength, as there is nothing to scale.
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("*") });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleLength ("100") });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleLength ("100") });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("*") });

				var title = new Xaml.KerningLabel ();
				// With no row set, the title sits in row 0 and spans all four columns.
				title.SetValue (Grid.ColumnSpanProperty, 4);
				title.SetValue (Xaml.KerningLabel.KerningProperty, 1d);
				var nextGame = new Xaml.LocalizeExtension { ToUpper = true, Id = "NextGame" };
				// The uppercased localized "NextGame" string becomes the format that the bound
				// value is inserted into.
				var titleText = new Xaml.ElementExtension { Path = "Id", StringFormat = Provide<string> (nextGame) };
				title.SetBinding (Label.TextProperty, Provide<BindingBase> (titleText));
				title.SetValue (Label.TextColorProperty, Color.White);
				title.SetValue (Label.FontSizeProperty, Scale (14d));
				title.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
				title.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Center);
				title.SetValue (View.VerticalOptionsProperty, LayoutOptions.End);
				grid.Children.Add (title);

				var teams = new Xaml.MultiLabel ();
				teams.SetValue (Grid.RowProperty, 1);
				teams.SetValue (Grid.ColumnSpanProperty, 4);
				teams.SetValue (Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				teams.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Start);
				// Value1 and Value3 are live bindings to the two teams with the "Short" tag, while
				// Value2 is the localized "VS" text, set once as a plain value rather than bound.
				var homeTeam = new Xaml.ElementExtension { Path = "Value", Tag = "Short", ToUpper = true, Id = "This.HomeTeam" };
				teams.SetBinding (Xaml.MultiLabel.Value1Property, Provide<BindingBase> (homeTeam));
				teams.SetValue (Xaml.MultiLabel.Value2Property, Provide<string> (new Xaml.LocalizeExtension { Id = "VS" }));
				var awayTeam = new Xaml.ElementExtension { Path = "Value", Tag = "Short", ToUpper = true, Id = "This.AwayTeam" };
				teams.SetBinding (Xaml.MultiLabel.Value3Property, Provide<BindingBase> (awayTeam));
				teams.SetValue (Label.TextColorProperty, Color.White);
				teams.SetValue (Label.FontSizeProperty, Scale (18d));
				teams.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);
				teams.SetValue (View.MarginProperty, ScaleThickness ("0,2,0,0"));
				grid.Children.Add (teams);

				var homeIcon = new Xamarin.Forms.Image ();
				homeIcon.SetValue (Grid.RowProperty, 2);
				homeIcon.SetValue (Grid.ColumnProperty, 1);
				// Both icons bind the same way as the names but with the "Icon" tag, one in each
				// fixed-width middle column of row 2.
				var homeIconSource = new Xaml.ElementExtension { Path = "Value", Tag = "Icon", Id = "This.HomeTeam" };
				homeIcon.SetBinding (Xamarin.Forms.Image.SourceProperty, Provide<BindingBase> (homeIconSource));
				homeIcon.SetValue (View.MarginProperty, ScaleThickness ("0,0,3,0"));
				grid.Children.Add (homeIcon);

				var awayIcon = new Xamarin.Forms.Image ();
				awayIcon.SetValue (Grid.RowProperty, 2);
				awayIcon.SetValue (Grid.ColumnProperty, 2);
				var awayIconSource = new Xaml.ElementExtension { Path = "Value", Tag = "Icon", Id = "This.AwayTeam" };
				awayIcon.SetBinding (Xamarin.Forms.Image.SourceProperty, Provide<BindingBase> (awayIconSource));
				awayIcon.SetValue (View.MarginProperty, ScaleThickness ("0,3,0,0"));
				grid.Children.Add (awayIcon);

				var lockBorder = new Xaml.Border ();
				lockBorder.SetValue (Grid.RowProperty, 3);
				lockBorder.SetValue (Grid.ColumnSpanProperty, 4);
				lockBorder.BackgroundColor = (Color)FindResource ("GameEndColor");
				// A radius of 12 on a 25 by 25 box is just under half the side (12.5), so the
				// badge is drawn as a near-circle around the centred lock image.
				lockBorder.SetValue (Xaml.Border.BorderRadiusProperty, Scale (12d));
				lockBorder.SetValue (VisualElement.WidthRequestProperty, Scale (25d));
				lockBorder.SetValue (VisualElement.HeightRequestProperty, Scale (25d));
				lockBorder.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Center);
				lockBorder.SetValue (View.VerticalOptionsProperty, LayoutOptions.Center);
				var lockIcon = new Xaml.Image ();
				lockIcon.SetValue (Xamarin.Forms.Image.SourceProperty, new ImageSourceConverter ().ConvertFromInvariantString ("LockIcon"));
				lockIcon.SetValue (View.VerticalOptionsProperty, LayoutOptions.Center);
				lockIcon.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Center);
				lockIcon.SetValue (VisualElement.WidthRequestProperty, Scale (10d));
				lockBorder.Children.Add (lockIcon);
				grid.Children.Add (lockBorder);

				var unlockLabel = new Label ();
				unlockLabel.SetValue (Grid.RowProperty, 4);
				unlockLabel.SetValue (Grid.ColumnSpanProperty, 4);
				var unlocksAtFans = new Xaml.LocalizeExtension { ToUpper = true, Id = "UnlocksAtFans" };
				// The unlock level is inserted into the uppercased localized "UnlocksAtFans"
				// format.
				var unlockText = new Xaml.ElementExtension { Path = "Value", StringFormat = Provide<string> (unlocksAtFans), Id = "This.UnlockLevel" };
				unlockLabel.SetBinding (Label.TextProperty, Provide<BindingBase> (unlockText));
				unlockLabel.TextColor = (Color)FindResource ("Popular");
				unlockLabel.SetValue (Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				unlockLabel.SetValue (Label.FontSizeProperty, Scale (10d));
				unlockLabel.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				grid.Children.Add (unlockLabel);

				var friendsButton = new Xaml.Button ();
				// Visibility comes from the "equals" resource converter applied to
				// FriendsPlayedGame with parameter "1", and this converter must exist, because the
				// cast here would pass a null through.
				var friendsVisible = new Xaml.ElementExtension {
					Path = "Value",
					Converter = (IValueConverter)FindResource ("equals"),
					ConverterParameter = "1",
					Id = "This.FriendsPlayedGame"
				};
				friendsButton.SetBinding (VisualElement.IsVisibleProperty, Provide<BindingBase> (friendsVisible));
				// The command opens GameFriendsPopupView as a popup through a forward navigation.
				var popupView = new Xaml.NavigateExtension { Mode = Xaml.NavigationMode.Popup, Type = typeof (GameFriendsPopupView), Operation = Xaml.NavigationOperation.Forward };
				friendsButton.SetValue (Xaml.Button.CommandProperty, Provide<ICommand> (popupView));
				friendsButton.SetValue (View.VerticalOptionsProperty, LayoutOptions.End);
				friendsButton.SetValue (View.HorizontalOptionsProperty, LayoutOptions.End);
				friendsButton.SetValue (Grid.ColumnSpanProperty, 4);
				// Spanning all five rows and four columns with End alignment lays the button over
				// the panel's bottom-right corner, kept 10 (scaled) from the right and bottom
				// edges.
				friendsButton.SetValue (Grid.RowSpanProperty, 5);
				friendsButton.SetValue (View.MarginProperty, ScaleThickness ("0,0,10,10"));
				var friendIcon = new Xaml.Image ();
				friendIcon.SetValue (Xamarin.Forms.Image.SourceProperty, new ImageSourceConverter ().ConvertFromInvariantString ("Friend"));
				friendsButton.Children.Add (friendIcon);
				grid.Children.Add (friendsButton);

				border.Children.Add (grid);
				cell.View = border;
				return cell;
			}

			/// <summary>
			/// Passes a null service provider, so only extensions that need no provider can be
			/// evaluated through it.
			/// </summary>
			static T Provide<T> (IMarkupExtension<T> extension)
			{
				return extension.ProvideValue (null);
			}

			/// <summary>
			/// Turns a design-unit number into the on-screen value given by ScaleExtension.
			/// </summary>
			static double Scale (double value)
			{
				return Provide<double> (new Xaml.ScaleExtension { Value = value });
			}

			/// <summary>
			/// The string is parsed with the XAML thickness rules, so "0,3" means 0 left and right
			/// and 3 top and bottom, and only then scaled.
			/// </summary>
			static Thickness ScaleThickness (string value)
			{
				var thickness = (Thickness)new ThicknessTypeConverter ().ConvertFromInvariantString (value);
				return Provide<Thickness> (new Xaml.ScaleThicknessExtension { Value = thickness });
			}

			/// <summary>
			/// A plain number such as "35" parses to an absolute length before scaling.
			/// </summary>
			static GridLength ScaleLength (string value)
			{
				var length = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString (value);
				return Provide<GridLength> (new Xaml.ScaleGridLengthExtension { Value = length });
			}

			/// <summary>
			/// Scans parentValues in order and returns the first match found in a VisualElement's
			/// own Resources, skipping any entry that is not a VisualElement or has no dictionary.
			/// It then falls back to the application resources and returns null when neither has
			/// the key.
			/// </summary>
			object FindResource (string key)
			{
				object resource;
				if (parentValues != null) {
					foreach (var parent in parentValues) {
						var element = parent as VisualElement;
						if (element != null && element.Resources != null && element.Resources.TryGetValue (key, out resource))
							return resource;
					}
				}
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out resource))
					return resource;
				return null;
			}
		}
	}
}
