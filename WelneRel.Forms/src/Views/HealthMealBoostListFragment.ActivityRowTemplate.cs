/*
 * Builds in code the item template for a list of activity rows. Each row is a bordered button
 * holding a grid with an icon, an upper-case title, a description and a bottom line with a
 * duration and a gain figure. LoadDataTemplate returns a DataTemplate whose factory builds a new
 * ViewCell tree each time it runs, so no control is shared between rows. Text and images come from
 * bindings on the bound item, and the two colors come from dynamic resources.
 */
using Xamarin.Forms;
using T=Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class HealthMealBoostListFragment : Xaml.MaskedContentView
	{
		private DataTemplate LoadDataTemplate()
		{
			// The factory lambda runs once per cell the list creates, so every element below must
			// be created inside it.
			return new DataTemplate(() =>
			{
				var cell = new ViewCell();

				var button = new Xaml.Button();
				// Thickness order is left, top, right, bottom, so the row gets 20 on each side and
				// 8 above but nothing below; Thickness(10, 10) next gives 10 horizontally and 10
				// vertically.
				button.SetValue(Xamarin.Forms.View.MarginProperty, new Xaml.ScaleThicknessExtension { Value = new Thickness(20, 8, 20, 0) }.ProvideValue(null));
				button.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Xaml.ScaleThicknessExtension { Value = new Thickness(10, 10) }.ProvideValue(null));
				button.SetValue(Grid.ColumnSpanProperty, 2);
				button.SetValue(Xaml.Border.BorderRadiusProperty, new Xaml.ScaleExtension { Value = 6 }.ProvideValue(null));
				button.SetValue(Xaml.Border.BorderWidthProperty, new Xaml.ScaleExtension { Value = 3 }.ProvideValue(null));
				// Dynamic resources are looked up by key and update the row if the resource
				// changes later.
				button.SetDynamicResource(Xaml.Border.BorderColorProperty, "WhiteOpacity20");
				button.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteOpacity10");

				// The button's command is the value this ActionExtension provides, built around a
				// back-navigation command and tagged with the id "This.StartActivity".
				var startActivity = new Xaml.ActionExtension
				{
					Command = new Xaml.NavigateExtension { Operation = Xaml.NavigationOperation.Back }.ProvideValue(null),
					Id = "This.StartActivity"
				};
				button.SetValue(Xaml.Button.CommandProperty, startActivity.ProvideValue(null));
				// Binds the button's element id to the item's Id, without localization, unlike the
				// text bindings below.
				button.SetBinding(Xaml.Button.ElementIdProperty, new Xaml.ElementExtension { Path = "Id", Localize = false }.ProvideValue(null));

				var grid = new Grid();
				grid.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Center);
				// Star heights 1, 3, 1 split the height in fifths; a 100-unit grid gives rows of
				// 20, 60 and 20.
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
				// The first column takes the value provided for a 70-unit width, and the second
				// takes all remaining width.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new Xaml.ScaleGridLengthExtension { Value = new GridLength(70) }.ProvideValue(null) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				var icon = new Xaml.Image();
				// Spanning all three rows in the default column 0 keeps the icon beside title,
				// description and details.
				icon.SetValue(Grid.RowSpanProperty, 3);
				// The icon, title and description all bind to the item's Id and differ only by Tag
				// or ToUpper.
				icon.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xaml.ElementExtension { Path = "Id", Tag = "Icon" }.ProvideValue(null));
				icon.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Center);
				grid.Children.Add(icon);

				var title = new Label();
				title.SetValue(Grid.ColumnProperty, 1);
				title.SetBinding(Label.TextProperty, new Xaml.ElementExtension { Path = "Id", ToUpper = true }.ProvideValue(null));
				title.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				title.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);
				title.SetValue(Label.FontSizeProperty, new Xaml.ScaleExtension { Value = 12 }.ProvideValue(null));
				grid.Children.Add(title);

				var description = new Label();
				description.SetValue(Grid.ColumnProperty, 1);
				description.SetValue(Grid.RowProperty, 1);
				description.SetBinding(Label.TextProperty, new Xaml.ElementExtension { Path = "Id", Tag = "Description" }.ProvideValue(null));
				description.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
				description.SetValue(Label.FontSizeProperty, new Xaml.ScaleExtension { Value = 11 }.ProvideValue(null));
				grid.Children.Add(description);

				var details = new StackLayout();
				details.SetValue(Grid.RowProperty, 2);
				details.SetValue(Grid.ColumnProperty, 1);
				details.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
				// The horizontal strip sits in row 2, column 1, aligned to the bottom of that row.
				details.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.End);
				details.SetValue(StackLayout.SpacingProperty, new Xaml.ScaleExtension { Value = 3 }.ProvideValue(null));

				var stopwatch = new Xaml.Image();
				stopwatch.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("StopwatchIcon"));
				details.Children.Add(stopwatch);

				var duration = new Label();
				// Unlike the Id-based bindings above, duration and gain bind to a Value path and
				// carry their own element ids.
				duration.SetBinding(Label.TextProperty, new Xaml.ElementExtension { Path = "Value", Id = "This.ActivityDuration" }.ProvideValue(null));
				duration.SetValue(Label.FontSizeProperty, new Xaml.ScaleExtension { Value = 12 }.ProvideValue(null));
				duration.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
				details.Children.Add(duration);

				var meal = new Xamarin.Forms.Image();
				// The negative top margin raises the meal icon by 3, and the left margin of 10
				// separates it from the duration text.
				meal.SetValue(Xamarin.Forms.View.MarginProperty, new Xaml.ScaleThicknessExtension { Value = new Thickness(10, -3, 0, 0) }.ProvideValue(null));
				meal.SetValue(Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile("Meal"));
				meal.SetValue(VisualElement.WidthRequestProperty, new Xaml.ScaleExtension { Value = 15 }.ProvideValue(null));
				details.Children.Add(meal);

				var gain = new Label();
				gain.SetBinding(Label.TextProperty, new Xaml.ElementExtension { Path = "Value", Id = "This.ActivityGain" }.ProvideValue(null));
				gain.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
				gain.SetValue(Label.FontSizeProperty, new Xaml.ScaleExtension { Value = 12 }.ProvideValue(null));
				gain.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
				details.Children.Add(gain);

				grid.Children.Add(details);
				// The grid becomes the button's content, and the button becomes the whole cell
				// view.
				button.Children.Add(grid);
				cell.View = button;
				return cell;
			});
		}
	}
}
