/*
 * Builds a list row template in code. Each row is a ViewCell holding a bordered three-column grid:
 * a tinted icon on the left, two bound text labels in the middle, and a "use" button above a bound
 * value label on the right. Every size, margin and grid length goes through the Scale helpers,
 * which call markup extensions directly with a null service provider. Colours are set as dynamic
 * resources by key, so they follow later changes to those resources. Bindings come from
 * ElementExtension instances turned into BindingBase by Bind and resolve against each row's
 * binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class SpeedUpView : StackLayout
	{
		/// <summary>
		/// Each call returns a new ViewCell with its own controls, so no view is shared between
		/// rows.
		/// </summary>
		object LoadDataTemplate()
		{
            var cell = new ViewCell();

            // A scaled margin of 15 on the left and right and 8 below separates each row from the
            // next.
            var border = new WelneRel.Forms.Xaml.Border
            {
                Margin                  = ScaleThickness(new Thickness(15, 0, 15, 8))
            };
            // Radius and width go through Scale so the frame grows by the same factor as the
            // layout around it.
            border.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(5));
            border.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale(4));
            // Resource keys are looked up rather than copied, so replacing the resource later
            // recolours rows that already exist.
            border.SetDynamicResource(VisualElement.BackgroundColorProperty, "SpeedUpBox");
            border.SetDynamicResource(WelneRel.Forms.Xaml.Border.BorderColorProperty, "SpeedUpBoxBorder");

            // Thickness(5, 20) means 5 horizontally and 20 vertically, before scaling.
            var grid = new Grid
            {
                ColumnSpacing       = 0,
                Padding             = ScaleThickness(new Thickness(5, 20))
            };
            // Columns are a fixed 75 for the icon, a star-sized middle for the text, and a fixed
            // 75 for the button and value.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(new GridLength(75)) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(new GridLength(75)) });
            // Row 0 is 35 high, matching the button's scaled HeightRequest of 35. Row 1, 10 high,
            // holds the value label.
            grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(35)) });
            grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(10)) });

            var image = new WelneRel.Forms.Xaml.TintedImage();
            // The icon spans both rows in the default column 0.
            Grid.SetRowSpan(image, 2);
            image.SetDynamicResource(WelneRel.Forms.Xaml.TintedImage.TintColorProperty, "SpeedUpImageColor");
            // The source binds to the item's Id, with Tag "Icon" passed to the extension.
            image.SetBinding(Image.SourceProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
            {
                Tag   = "Icon",
                Path  = "Id"
            }));
            grid.Children.Add(image);

            var textStack = new StackLayout
            {
                VerticalOptions         = LayoutOptions.Center,
                Spacing                 = Scale(5)
            };
            // The text stack fills the middle column across both rows and is centred vertically.
            Grid.SetRowSpan(textStack, 2);
            Grid.SetColumn(textStack, 1);

            var nameLabel = new Label();
            nameLabel.SetBinding(Label.TextProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
            {
                Path = "Id",
                ToUpper = true
            }));
            nameLabel.SetDynamicResource(Label.TextColorProperty, "SpeedUpText");
            nameLabel.FontSize = Scale(10);
            nameLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Bold);
            Grid.SetColumn(nameLabel, 1);
            textStack.Children.Add(nameLabel);

            var descriptionLabel = new Label();
            descriptionLabel.SetBinding(Label.TextProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
            {
                Path = "Id",
                Tag = "Description"
            }));
            descriptionLabel.SetDynamicResource(Label.TextColorProperty, "SpeedUpText");
            descriptionLabel.FontSize = Scale(12);
            Grid.SetRow(descriptionLabel, 1);
            Grid.SetColumn(descriptionLabel, 1);
            textStack.Children.Add(descriptionLabel);

            grid.Children.Add(textStack);

            // This Button takes child views (see useLabel), so its content is built from children
            // rather than a text property.
            var useButton = new WelneRel.Forms.Xaml.Button();
            Grid.SetColumn(useButton, 2);
            useButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Speedup-Use");
            useButton.SetValue(WelneRel.Forms.Xaml.Button.ArrowRotateProperty, -90d);
            useButton.SetValue(WelneRel.Forms.Xaml.Button.ArrowTranslateXProperty, Scale(-20));
            useButton.SetDynamicResource(WelneRel.Forms.Xaml.Border.BorderColorProperty, "SpeedUpUseBorderColor");
            // The transparent background lets the row's colour show through, so only the border
            // colour marks the button.
            useButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            useButton.SetValue(WelneRel.Forms.Xaml.Button.PlaySoundProperty, WelneRel.Forms.Xaml.SoundFile.UseItem);
            useButton.SetValue(VisualElement.WidthRequestProperty, Scale(62));
            useButton.SetValue(VisualElement.HeightRequestProperty, Scale(35));
            // The handler is attached per row; the row's binding context is the only thing telling
            // Handle_Clicked_Free which item was used.
            useButton.Clicked += Handle_Clicked_Free;
            useButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            useButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            useButton.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(8));
            useButton.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale(4));

            var useLabel = new Label();
            useLabel.SetDynamicResource(Label.TextColorProperty, "SpeedUpUseTextColor");
            // ProvideValue runs once here and the result is a plain string, so this text is fixed
            // when the template is built.
            useLabel.Text = ((IMarkupExtension<string>)new WelneRel.Forms.Xaml.LocalizeExtension { ToUpper = true, Id = "Use" }).ProvideValue(null);
            useLabel.HorizontalTextAlignment = TextAlignment.Center;
            useLabel.VerticalTextAlignment   = TextAlignment.Center;
            useLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Italic);
            useLabel.FontSize = Scale(14);
            useButton.Children.Add(useLabel);

            grid.Children.Add(useButton);

            // The value shares column 2 with the button but sits in row 1, aligned to the bottom.
            var valueLabel = new Label();
            Grid.SetColumn(valueLabel, 2);
            Grid.SetRow(valueLabel, 1);
            valueLabel.SetBinding(Label.TextProperty, Bind(new WelneRel.Forms.Xaml.ElementExtension
            {
                Path = "Value"
            }));
            valueLabel.SetDynamicResource(Label.TextColorProperty, "SpeedUpText");
            valueLabel.FontSize = Scale(10);
            valueLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Bold);
            valueLabel.HorizontalTextAlignment = TextAlignment.Center;
            valueLabel.VerticalTextAlignment   = TextAlignment.End;
            grid.Children.Add(valueLabel);

            border.Children.Add(grid);
            // The border is the cell's root view, so the margin set above spaces whole rows.
            cell.View = border;
            return cell;
		}

		/// <summary>
		/// Casting to IMarkupExtension&lt;double&gt; and passing null works only while the
		/// extension needs no service provider.
		/// </summary>
		static double Scale(double value)
		{
			return ((IMarkupExtension<double>)new WelneRel.Forms.Xaml.ScaleExtension { Value = value }).ProvideValue(null);
		}

		static Thickness ScaleThickness(Thickness value)
		{
			return ((IMarkupExtension<Thickness>)new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = value }).ProvideValue(null);
		}

		static GridLength ScaleGridLength(GridLength value)
		{
			return ((IMarkupExtension<GridLength>)new WelneRel.Forms.Xaml.ScaleGridLengthExtension { Value = value }).ProvideValue(null);
		}

		/// <summary>
		/// SetBinding applies the returned binding, which then resolves against the cell's
		/// BindingContext for each row.
		/// </summary>
		static BindingBase Bind(WelneRel.Forms.Xaml.ElementExtension extension)
		{
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
		}
	}
}
