/*
 * Builds, in code, the card for each game in the schedule list: a white bordered frame around a
 * four-row, four-column grid. The grid holds a heading, the two team names, the two team icons and
 * a friends button. Each of these is bound to the item through ElementExtension bindings, and its
 * text comes from LocalizeExtension. Every size passes through the Scale helpers. Those helpers
 * call markup extensions' ProvideValue with a null service provider, straight from code.
 */
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class ScheduleView : Grid
	{
		/// <summary>
		/// Each call builds a new, separate view tree, so one call is needed per cell, and the
		/// method can act as a template factory.
		/// </summary>
		private object LoadDataTemplate()
		{
			var border = new Border
			{
				BackgroundColor = Color.White,
				BorderColor = (Color)Application.Current.Resources["WhiteOpacity30"],

				BorderWidth = Scale(6),
				BorderRadius = Scale(5),
				Margin = ScaleThickness(new Thickness(0, 3)),
			};

			// From top to bottom, the rows are the heading, the names, the icons and a 44-unit
			// bottom row. The two 100-unit icon columns are centred by the star columns, which
			// share the width that is left over.
			var grid = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,

				VerticalOptions = LayoutOptions.Center,

				RowDefinitions =
				{
					new RowDefinition { Height = ScaleGridLength(44) }, // 0
					new RowDefinition { Height = ScaleGridLength(26) }, // 1
					new RowDefinition { Height = ScaleGridLength(100) }, // 2
					new RowDefinition { Height = ScaleGridLength(44) }, // 3
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star }, // 0
					new ColumnDefinition { Width = ScaleGridLength(100) }, // 1
					new ColumnDefinition { Width = ScaleGridLength(100) }, // 2
					new ColumnDefinition { Width = GridLength.Star }, // 3
				},
			};

			var nextGameLabel = new KerningLabel
			{
				Kerning = 1,

				TextColor = (Color)Application.Current.Resources["LighterGrayText"],
				FontSize = Scale(14),

				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End,
			};
			Grid.SetColumnSpan(nextGameLabel, 4);
			// The item's Id is shown through StringFormat, with the upper-cased localized
			// "NextGame" text used as the format string.
			nextGameLabel.SetBinding(Label.TextProperty, Element(new ElementExtension
			{
				Path = "Id",
				StringFormat = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "NextGame" }).ProvideValue(null),
			}));
			nextGameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			grid.Children.Add(nextGameLabel);

			var teamsLabel = new MultiLabel
			{
				TextColor = (Color)Application.Current.Resources["LighterGrayText"],
				FontSize = Scale(18),

				Margin = ScaleThickness(new Thickness(0, 2, 0, 0)),

				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
			};
			Grid.SetRow(teamsLabel, 1);
			Grid.SetColumnSpan(teamsLabel, 4);
			// Value1 and Value3 bind to the short, upper-cased names of the home and away teams.
			// Value2 is a localized "VS" that is set only once and is not bound.
			teamsLabel.SetBinding(MultiLabel.Value1Property, Element(new ElementExtension { Path = "Value", Tag = "Short", ToUpper = true, Id = "This.HomeTeam" }));
			teamsLabel.SetValue(MultiLabel.Value2Property, ((IMarkupExtension<string>)new LocalizeExtension { Id = "VS" }).ProvideValue(null));
			teamsLabel.SetBinding(MultiLabel.Value3Property, Element(new ElementExtension { Path = "Value", Tag = "Short", ToUpper = true, Id = "This.AwayTeam" }));
			teamsLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
			grid.Children.Add(teamsLabel);

			var homeTeamImage = new Xamarin.Forms.Image
			{
				Margin = ScaleThickness(new Thickness(0, 0, 3, 0)),
			};
			// The two icons sit side by side in row 2, home in column 1 and away in column 2.
			Grid.SetRow(homeTeamImage, 2);
			Grid.SetColumn(homeTeamImage, 1);
			homeTeamImage.SetBinding(Xamarin.Forms.Image.SourceProperty, Element(new ElementExtension { Path = "Value", Tag = "Icon", Id = "This.HomeTeam" }));
			grid.Children.Add(homeTeamImage);

			var awayTeamImage = new Xamarin.Forms.Image
			{
				Margin = ScaleThickness(new Thickness(0, 3, 0, 0)),
			};
			Grid.SetRow(awayTeamImage, 2);
			Grid.SetColumn(awayTeamImage, 2);
			awayTeamImage.SetBinding(Xamarin.Forms.Image.SourceProperty, Element(new ElementExtension { Path = "Value", Tag = "Icon", Id = "This.AwayTeam" }));
			grid.Children.Add(awayTeamImage);

			var friendsButton = new WelneRel.Forms.Xaml.Button
			{
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.End,

				Margin = ScaleThickness(new Thickness(0, 0, 10, 10)),
			};
			// The button shows only when the "equals" resource converter matches FriendsPlayedGame
			// against "1".
			friendsButton.SetBinding(VisualElement.IsVisibleProperty, Element(new ElementExtension { Path = "Value", Converter = Application.Current.Resources["equals"] as IValueConverter, ConverterParameter = "1", Id = "This.FriendsPlayedGame" }));
			// Tapping the button goes forward to GameFriendsPopupView as a popup.
			friendsButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)new NavigateExtension { Mode = NavigationMode.Popup, Type = typeof(GameFriendsPopupView), Operation = NavigationOperation.Forward }).ProvideValue(null));
			// Spanning every row and column with End alignment pins the button to the card's
			// bottom-right corner, on top of the other content.
			Grid.SetColumnSpan(friendsButton, 4);
			Grid.SetRowSpan(friendsButton, 4);
			friendsButton.Children.Add(new WelneRel.Forms.Xaml.Image
			{
				Source = "Friend",
			});
			grid.Children.Add(friendsButton);

			border.Children.Add(grid);

			// A ViewCell wraps the card, which is the cell type ListView templates use.
			return new ViewCell { View = border };
		}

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
			// The double becomes an absolute GridLength before scaling, so rows and columns scaled
			// this way are fixed sizes, never star sizes.
			return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = new GridLength(value) }).ProvideValue(null);
		}

		private static BindingBase Element(ElementExtension extension)
		{
			// The extension is cast to its BindingBase interface so that SetBinding can take it.
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
		}
	}
}
