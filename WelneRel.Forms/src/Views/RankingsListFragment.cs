/*
 * Builds, in code, the cell for one ranking row: a ViewCell holding a bordered three-column grid
 * with a picture, a name, a rank badge and a formatted value. Every binding uses an indexer path
 * such as "[Name]", so each row's data context must be an object that can be read by string key.
 * Sizes and margins pass through the Scale helpers, and converters and colors come from
 * FindResource. FindResource throws when a key is absent, so every resource named here must be
 * reachable before LoadDataTemplate runs.
 */
using System.Collections.Generic;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class RankingsListFragment : MaskedContentView
	{
		private sealed partial class IndexerRowTemplate
		{
			/// <summary>
			/// Creates a new cell each time it is called. Any one of the resource keys used below
			/// (rankColorConverter, Opacity30, equals, notEquals, DarkPurple, number) can raise
			/// KeyNotFoundException if it cannot be found.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var cell = new ViewCell ();

				var border = new Border ();
				border.Margin = ScaleThickness (new Thickness (15, 0, 15, 5));
				border.SetValue (Border.BorderWidthProperty, Scale (3));
				border.SetValue (Border.BorderRadiusProperty, Scale (8));
				// The outer border's color follows "[rank_order]" through the rank color
				// converter.
				border.SetBinding (Border.BorderColorProperty, new Binding ("[rank_order]", converter: (IValueConverter)FindResource ("rankColorConverter")));
				border.BackgroundColor = (Color)FindResource ("Opacity30");

				var grid = new Grid ();
				grid.ColumnSpacing = 0;
				grid.RowSpacing = 0;
				// One fixed row of 112 scaled units. Column 0 is 95 scaled units wide for the
				// picture, and columns 1 and 2 split the remaining width equally.
				grid.RowDefinitions.Add (new RowDefinition { Height = ScaleGridLength (new GridLength (112)) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (95)) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });

				// The avatar and the icon below both sit in column 0. Each binds IsVisible to
				// "[Type]" against "Global", one through the "equals" converter and the other
				// through "notEquals", so those converters decide which picture is shown.
				var avatar = new AvatarIconView ();
				avatar.SetBinding (VisualElement.IsVisibleProperty, GlobalTypeBinding ("equals"));
				avatar.WidthRequest = Scale (75);
				avatar.HeightRequest = Scale (75);
				avatar.VerticalOptions = LayoutOptions.Start;
				avatar.Margin = ScaleThickness (new Thickness (0, 5, 0, 0));
				avatar.HorizontalOptions = LayoutOptions.Center;
				avatar.TranslationY = Scale (2);
				avatar.SetBinding (AvatarIconView.AvatarProperty, new Binding ("[Avatar]"));
				avatar.SetBinding (AvatarIconView.LevelProperty, new Binding ("[Level]"));
				avatar.DarkLayout = true;
				grid.Children.Add (avatar);

				var icon = new WelneRel.Forms.Xaml.Image ();
				icon.SetBinding (VisualElement.IsVisibleProperty, GlobalTypeBinding ("notEquals"));
				icon.WidthRequest = Scale (75);
				icon.HeightRequest = Scale (75);
				icon.VerticalOptions = LayoutOptions.Start;
				icon.Margin = ScaleThickness (new Thickness (0, 5, 0, 0));
				icon.HorizontalOptions = LayoutOptions.Center;
				icon.TranslationY = Scale (2);
				icon.SetBinding (Xamarin.Forms.Image.SourceProperty, new Binding ("[Icon]"));
				grid.Children.Add (icon);

				var nameStack = new StackLayout ();
				Grid.SetColumn (nameStack, 1);
				nameStack.Orientation = StackOrientation.Horizontal;
				nameStack.VerticalOptions = LayoutOptions.Center;
				nameStack.Spacing = Scale (5);
				// The name stack and the rank badge share column 1 and are both centered
				// vertically. This -30 top margin and the badge's 23 top margin pull them apart,
				// so the name sits above the badge instead of overlapping it.
				nameStack.Margin = ScaleThickness (new Thickness (0, -30, 0, 0));

				var smallIcon = new WelneRel.Forms.Xaml.Image ();
				smallIcon.SetBinding (VisualElement.IsVisibleProperty, GlobalTypeBinding ("equals"));
				smallIcon.SetBinding (Xamarin.Forms.Image.SourceProperty, new Binding ("[Icon]"));
				// Unlike the other sizes here, 25 is used without scaling.
				smallIcon.WidthRequest = 25;
				smallIcon.HeightRequest = 25;
				smallIcon.VerticalOptions = LayoutOptions.Center;
				nameStack.Children.Add (smallIcon);

				var nameLabel = new Label ();
				nameLabel.SetBinding (Label.TextProperty, new Binding ("[Name]"));
				nameLabel.VerticalTextAlignment = TextAlignment.Center;
				nameLabel.FontSize = Scale (14);
				nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
				nameStack.Children.Add (nameLabel);
				grid.Children.Add (nameStack);

				var rankBorder = new Border ();
				Grid.SetColumn (rankBorder, 1);
				rankBorder.BackgroundColor = Color.White;
				rankBorder.SetValue (Border.BorderRadiusProperty, Scale (4));
				rankBorder.SetValue (Xamarin.Forms.Layout.PaddingProperty, ScaleThickness (new Thickness (7, 2)));
				rankBorder.HorizontalOptions = LayoutOptions.Start;
				rankBorder.VerticalOptions = LayoutOptions.Center;
				rankBorder.Margin = ScaleThickness (new Thickness (0, 23, 0, 0));

				var rankLabel = new MultiLabel ();
				// The badge text is built from three parts: the localized "Rank" string in upper
				// case, a space, then the bound rank_order, for example "RANK 3".
				rankLabel.SetValue (MultiLabel.Value1Property, ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Rank" }).ProvideValue (null));
				rankLabel.SetValue (MultiLabel.Value2Property, " ");
				rankLabel.SetBinding (MultiLabel.Value3Property, new Binding ("[rank_order]"));
				rankLabel.TextColor = (Color)FindResource ("DarkPurple");
				rankLabel.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				rankLabel.SetValue (Label.FontSizeProperty, Scale (10));
				rankBorder.Children.Add (rankLabel);
				grid.Children.Add (rankBorder);

				var valueLabel = new Label ();
				// The value is formatted by the "number" converter. Its -30 top margin lines it up
				// with the name in column 1.
				valueLabel.SetBinding (Label.TextProperty, new Binding ("[attr_value]", converter: (IValueConverter)FindResource ("number")));
				Grid.SetColumn (valueLabel, 2);
				valueLabel.VerticalTextAlignment = TextAlignment.Center;
				valueLabel.HorizontalTextAlignment = TextAlignment.End;
				valueLabel.Margin = ScaleThickness (new Thickness (0, -30, 15, 0));
				valueLabel.FontSize = Scale (14);
				valueLabel.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				grid.Children.Add (valueLabel);

				border.Children.Add (grid);
				cell.View = border;
				return cell;
			}

			/// <summary>
			/// Uses the project's BindingExtension so the converter, the "Global" parameter and the
			/// "[Type]" path are set together. It is then turned into a BindingBase outside XAML
			/// with a null service provider.
			/// </summary>
			BindingBase GlobalTypeBinding (string converterKey)
			{
				var binding = new WelneRel.Forms.Xaml.BindingExtension
				{
					Converter = (IValueConverter)FindResource (converterKey),
					ConverterParameter = "Global",
					Path = "[Type]"
				};
				return ((IMarkupExtension<BindingBase>)binding).ProvideValue (null);
			}

			/// <summary>
			/// Search order: each entry of parentValues in sequence, where a VisualElement's
			/// Resources is checked and a ResourceDictionary is checked directly, and the first
			/// match wins. After that comes the application's resources. If parentValues is null,
			/// the search goes straight to the application.
			/// </summary>
			object FindResource (string key)
			{
				object value;
				if (parentValues != null) {
					foreach (var parent in parentValues) {
						var element = parent as VisualElement;
						if (element != null && element.Resources != null && element.Resources.TryGetValue (key, out value))
							return value;
						var dictionary = parent as ResourceDictionary;
						if (dictionary != null && dictionary.TryGetValue (key, out value))
							return value;
					}
				}
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
					return value;
				throw new KeyNotFoundException ("StaticResource not found for key " + key);
			}

			/// <summary>
			/// The three scale helpers push a literal value through the matching scaling markup
			/// extension with a null provider, giving the same result as the Scale markup used in
			/// XAML.
			/// </summary>
			static double Scale (double value)
			{
				return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue (null);
			}

			static Thickness ScaleThickness (Thickness value)
			{
				return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue (null);
			}

			static GridLength ScaleGridLength (GridLength value)
			{
				return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue (null);
			}
		}
	}
}
