/*
 * Builds in code the list cell shown for an exercise that is still waiting to run. Each cell is a
 * bordered three-column grid holding a complexity icon, the upper-cased exercise name, a run-time
 * line with an optional "learn" tag, and a localized waiting label. Sizes, margins and column
 * widths pass through small helpers that feed literal values to the scaling markup extensions.
 * Bindings are made by turning an ElementExtension into a BindingBase. Colours and converters are
 * looked up in this grid's resources first and the application's second.
 */
using System;


using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class WorkoutFragment : Grid, INotificationHolder
	{
		/// <summary>
		/// The factory lambda runs each time the list creates a cell, so every cell gets its own
		/// views and repeats the resource lookups.
		/// </summary>
		private DataTemplate CreateWaitingExerciseTemplate()
		{
			return new DataTemplate(() =>
			{
				var border = new Border
				{
					Margin = TemplateThickness("15, 2.5"),
					BackgroundColor = (Color)FindTemplateResource("WhiteOpacity10"),
					BorderColor = (Color)FindTemplateResource("WhiteOpacity20"),
					HeightRequest = TemplateScale(55d),
					Padding = TemplateThickness("10,10,10,10")
				};
				// Border width and radius are set through their bindable properties and scaled
				// like every other size.
				border.SetValue(Border.BorderWidthProperty, TemplateScale(2d));
				border.SetValue(Border.BorderRadiusProperty, TemplateScale(8d));

				var grid = new Grid
				{
					RowSpacing = 0d,
					ColumnSpacing = 0d
				};
				grid.RowDefinitions.Add(new RowDefinition());
				grid.RowDefinitions.Add(new RowDefinition());
				// Columns are a scaled fixed 32 for the icon, a star column for the text and a
				// scaled fixed 75 for the waiting label; "32" parses to an absolute GridLength
				// before scaling.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = TemplateGridLength("32") });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = TemplateGridLength("75") });

				var complexityIcon = new WelneRel.Forms.Xaml.Image
				{
					HeightRequest = TemplateScale(25d),
					WidthRequest = TemplateScale(25d),
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.End
				};
				complexityIcon.SetBinding(Xamarin.Forms.Image.SourceProperty, TemplateBinding(new ElementExtension
				{
					Path = "Value",
					Tag = "ExerciseComplexityIcon",
					Id = "This.ExerciseComplexity"
				}));
				// Spanning both rows lets the icon centre vertically against the name line and the
				// info line together.
				Grid.SetRowSpan(complexityIcon, 2);
				grid.Children.Add(complexityIcon);

				var nameLabel = new Label
				{
					FontSize = TemplateScale(14d),
					HorizontalTextAlignment = TextAlignment.Start,
					Margin = TemplateThickness("10,7,0,0"),
					VerticalTextAlignment = TextAlignment.End
				};
				nameLabel.SetBinding(Label.TextProperty, TemplateBinding(new ElementExtension
				{
					Path = "Value",
					ToUpper = true,
					Id = "This.ExerciseId"
				}));
				nameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				Grid.SetColumn(nameLabel, 1);
				grid.Children.Add(nameLabel);

				var infoStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = TemplateScale(3d),
					Margin = TemplateThickness("10,3,0,0")
				};
				Grid.SetRow(infoStack, 1);
				Grid.SetColumn(infoStack, 1);

				var stopwatchIcon = new WelneRel.Forms.Xaml.Image
				{
					Source = ImageSource.FromFile("StopwatchIcon.png")
				};
				infoStack.Children.Add(stopwatchIcon);

				var runTimeLabel = new Label
				{
					FontSize = TemplateScale(12d)
				};
				runTimeLabel.SetBinding(Label.TextProperty, TemplateBinding(new ElementExtension
				{
					Path = "Value",
					Converter = (IValueConverter)FindTemplateResource("time"),
					Id = "This.RunTime"
				}));
				runTimeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Black);
				infoStack.Children.Add(runTimeLabel);

				var learnTag = new Border
				{
					WidthRequest = TemplateScale(43d),
					HeightRequest = TemplateScale(18d),
					BackgroundColor = (Color)FindTemplateResource("WorkoutLearnTag")
				};
				// The tag is visible only when the item's Type compares equal to "Learning"
				// through the "equals" converter.
				learnTag.SetBinding(VisualElement.IsVisibleProperty, TemplateBinding(new ElementExtension
				{
					Path = "Value",
					Converter = (IValueConverter)FindTemplateResource("equals"),
					ConverterParameter = "Learning",
					Id = "This.Type"
				}));
				learnTag.SetValue(Border.BorderRadiusProperty, TemplateScale(4d));

				var learnLabel = new Label
				{
					Text = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Learn" }).ProvideValue(null),
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = TemplateScale(10d),
					TranslationY = -1d
				};
				learnLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				learnTag.Children.Add(learnLabel);
				infoStack.Children.Add(learnTag);
				grid.Children.Add(infoStack);

				var waitingLabel = new Label
				{
					Text = ((IMarkupExtension<string>)new LocalizeExtension { Id = "WorkoutWaiting" }).ProvideValue(null),
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = TemplateScale(12d)
				};
				// The waiting label fills the right-hand column across both rows.
				Grid.SetColumn(waitingLabel, 2);
				Grid.SetRowSpan(waitingLabel, 2);
				grid.Children.Add(waitingLabel);

				border.Children.Add(grid);

				return new ViewCell { View = border };
			});
		}

		/// <summary>
		/// Calls the scaling extension directly with no service provider and returns the scaled
		/// number.
		/// </summary>
		private static double TemplateScale(double value)
		{
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
		}

		/// <summary>
		/// ThicknessTypeConverter reads "15, 2.5" as left and right 15 and top and bottom 2.5, and
		/// "10,10,10,10" as left, top, right, bottom. The parsed value is then scaled.
		/// </summary>
		private static Thickness TemplateThickness(string value)
		{
			var extension = new ScaleThicknessExtension
			{
				Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value)
			};
			return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
		}

		/// <summary>
		/// Parses the text with GridLengthTypeConverter, for example "75" becomes an absolute
		/// length of 75, and then scales it through the grid-length extension.
		/// </summary>
		private static GridLength TemplateGridLength(string value)
		{
			var extension = new ScaleGridLengthExtension
			{
				Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value)
			};
			return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
		}

		/// <summary>
		/// Calls ElementExtension as a markup extension and returns the binding it provides.
		/// </summary>
		private static BindingBase TemplateBinding(ElementExtension extension)
		{
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
		}

		/// <summary>
		/// Returns null when neither dictionary has the key. Unboxing that null to Color throws, so
		/// the colour keys must exist before a cell is built. A null converter is simply passed on.
		/// </summary>
		private object FindTemplateResource(string key)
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
