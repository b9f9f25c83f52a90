/*
 * Builds in code the list cell for one agenda item: a white rounded card holding a check image, a
 * bold title, a progress bar with a counter beneath it, and a description. Sizes go through
 * `Scaled` and the scale markup extensions. Text and progress values are bound through
 * `ElementBinding`. Colors and converters are read with `FindStaticResource`, which looks in this
 * view's resources before the application's.
 */
using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class AgendaFragment : MaskedContentView
	{
		private ViewCell CreateAgendaItemCell()
		{
			var cell = new ViewCell();

			var border = new Border();
			// The markup extension is called directly with a null service provider, so this margin
			// gets the same scaling as the `Scaled` values.
			border.Margin = ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(10, 5) }).ProvideValue(null);
			border.BackgroundColor = Color.White;
			border.SetValue(Border.BorderWidthProperty, Scaled(3d));
			border.SetValue(Border.BorderRadiusProperty, Scaled(6d));

			var grid = new Grid();
			grid.Margin = new Thickness(5);
			grid.RowSpacing = 5d;
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			// The three auto rows size to their content, and the star row takes the remaining
			// height for the description.
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			// No child is placed in this column, so it only reserves a fixed 10-unit gap on the
			// right.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });

			var checkImage = new WelneRel.Forms.Xaml.Image();
			// With no column set, the image sits in column 0 and spans all four rows, so the
			// auto-width column is as wide as the image.
			Grid.SetRowSpan(checkImage, 4);
			checkImage.Source = "EmptyCheck.png";
			checkImage.Margin = new Thickness(5, 0);
			grid.Children.Add(checkImage);

			var titleLabel = new Label();
			titleLabel.SetBinding(Label.TextProperty, ElementBinding("This.TextKey", "Value"));
			titleLabel.FontSize = Scaled(18d);
			Grid.SetRow(titleLabel, 1);
			Grid.SetColumn(titleLabel, 1);
			// A missing key makes `FindStaticResource` return null, and casting null to the
			// `Color` struct throws instead of falling back to a default color.
			titleLabel.TextColor = (Color)FindStaticResource("AgendaText");
			titleLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			titleLabel.Margin = new Thickness(0, 5, 0, 0);
			grid.Children.Add(titleLabel);

			var progressStack = new StackLayout();
			Grid.SetColumn(progressStack, 1);
			Grid.SetRow(progressStack, 2);
			progressStack.Spacing = 1d;

			var progressBar = new WelneRel.Forms.Xaml.ProgressBar();
			progressBar.BarColor = (Color)FindStaticResource("CollectButtonEnd");
			progressBar.EndBarColor = (Color)FindStaticResource("CollectButtonStart");
			progressBar.SetValue(WelneRel.Forms.Xaml.ProgressBar.BorderWidthProperty, 0d);
			progressBar.SetValue(WelneRel.Forms.Xaml.ProgressBar.MinimumProperty, 0d);
			// The minimum is fixed at 0 and the maximum comes from the Requirement element, so the
			// bar measures RequirementValue against Requirement.
			progressBar.SetBinding(WelneRel.Forms.Xaml.ProgressBar.MaximumProperty, ElementBinding("This.Requirement", "Value"));
			progressBar.SetValue(WelneRel.Forms.Xaml.ProgressBar.CornerRadiusProperty, Scaled(8d));
			progressBar.BackgroundColor = (Color)FindStaticResource("Opacity10");
			Grid.SetColumn(progressBar, 1);
			Grid.SetRow(progressBar, 2);
			progressBar.HeightRequest = Scaled(10d);
			progressBar.HorizontalOptions = LayoutOptions.Fill;
			progressBar.VerticalOptions = LayoutOptions.Start;
			progressBar.SetBinding(WelneRel.Forms.Xaml.ProgressBar.ValueProperty, ElementBinding("This.RequirementValue", "Value"));
			progressStack.Children.Add(progressBar);

			var counterLabel = new MultiLabel();
			// The counter is built from three parts: the bound current value, a literal "/", and
			// the bound requirement. Both numbers go through the same compact-number converter.
			counterLabel.SetBinding(MultiLabel.Value1Property, ElementBinding("This.RequirementValue", "Value", null, (IValueConverter)FindStaticResource("numberCompactNoOperators")));
			counterLabel.SetValue(MultiLabel.Value2Property, "/");
			counterLabel.SetBinding(MultiLabel.Value3Property, ElementBinding("This.Requirement", "Value", null, (IValueConverter)FindStaticResource("numberCompactNoOperators")));
			counterLabel.SetValue(Label.FontSizeProperty, Scaled(12d));
			counterLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			counterLabel.TextColor = (Color)FindStaticResource("AgendaText");
			progressStack.Children.Add(counterLabel);

			grid.Children.Add(progressStack);

			var descriptionLabel = new Label();
			// The same TextKey element as the title, with the tag "Description" added.
			descriptionLabel.SetBinding(Label.TextProperty, ElementBinding("This.TextKey", "Value", "Description"));
			descriptionLabel.FontSize = Scaled(12d);
			Grid.SetColumn(descriptionLabel, 1);
			Grid.SetRow(descriptionLabel, 3);
			descriptionLabel.TextColor = (Color)FindStaticResource("AgendaText");
			grid.Children.Add(descriptionLabel);

			border.Children.Add(grid);
			cell.View = border;
			return cell;
		}

		/// <summary>
		/// Returns `value` as resized by `ScaleExtension`, for example `Scaled(8d)` for the bar's
		/// corner radius.
		/// </summary>
		private static double Scaled(double value)
		{
			return ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
		}

		/// <summary>
		/// Tag and converter are copied onto the extension only when they are non-null, so omitted
		/// arguments leave the extension's own defaults in place.
		/// </summary>
		private static BindingBase ElementBinding(string id, string path, string tag = null, IValueConverter converter = null)
		{
			var extension = new ElementExtension { Path = path, Id = id };
			if (tag != null)
				extension.Tag = tag;
			if (converter != null)
				extension.Converter = converter;
			return ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)extension).ProvideValue(null);
		}

		/// <summary>
		/// Checks this view's resources first, so a local entry overrides an application-wide entry
		/// with the same key. Returns null when neither dictionary has the key.
		/// </summary>
		private object FindStaticResource(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
	}
}
