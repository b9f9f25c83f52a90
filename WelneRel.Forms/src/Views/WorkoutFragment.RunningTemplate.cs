/*
 * Builds, in code, the row cell that a running workout list shows, as a ViewCell holding a rounded
 * Border around a two-row, three-column Grid. LoadDataTemplate creates each element, sets its
 * layout values and data bindings, and nests it in order: icon, exercise name, the time-and-learn
 * strip, then the speed-up button. The private helpers supply what each step needs: FindResource
 * looks up colors and converters in parentValues and then the application; the other helpers run
 * markup extensions with a null service provider.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class WorkoutFragment : Grid, INotificationHolder
	{
		private sealed partial class RunningCellTemplate
		{
			/// <summary>
			/// Returns a new ViewCell on each call, so every row gets its own element tree and its
			/// own Clicked subscription.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var viewCell = new ViewCell();

				// Thickness "15, 2.5" gives 15 left and right and 2.5 top and bottom before
				// scaling.
				var border = new WelneRel.Forms.Xaml.Border();
				border.SetValue(Xamarin.Forms.View.MarginProperty, ScaleThickness("15, 2.5"));
				// Unboxing the lookup result to Color throws if the key is found nowhere, so these
				// resources must exist.
				border.BackgroundColor = (Color)FindResource("WhiteOpacity10");
				border.BorderColor = (Color)FindResource("WhiteOpacity20");
				border.SetValue(VisualElement.HeightRequestProperty, Scale(55d));
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale(2d));
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(8d));
				border.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness("10,10,10,10"));

				var grid = new Grid();
				grid.SetValue(Grid.RowSpacingProperty, 0d);
				grid.SetValue(Grid.ColumnSpacingProperty, 0d);
				grid.RowDefinitions.Add(new RowDefinition());
				grid.RowDefinitions.Add(new RowDefinition());
				// Columns are a fixed 32 for the icon, a star column that takes the remaining
				// width for the text, and a fixed 50 for the button; both rows share the cell
				// height.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("32") });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength("50") });

				var complexityIcon = new WelneRel.Forms.Xaml.Image();
				// The source comes from the ElementExtension binding, with Tag and Id passed to
				// the extension unchanged.
				complexityIcon.SetBinding(Xamarin.Forms.Image.SourceProperty, Bind(new ElementExtension
				{
					Path = "Value",
					Tag = "ExerciseComplexityIcon",
					Id = "This.ExerciseComplexity"
				}));
				// Spanning both rows keeps the icon vertically centred against the name and the
				// info strip.
				complexityIcon.SetValue(Grid.RowSpanProperty, 2);
				complexityIcon.SetValue(VisualElement.HeightRequestProperty, Scale(25d));
				complexityIcon.SetValue(VisualElement.WidthRequestProperty, Scale(25d));
				complexityIcon.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Center);
				complexityIcon.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.End);
				grid.Children.Add(complexityIcon);

				// With no row set, the label sits in row 0 of column 1, aligned to its bottom edge
				// so it rests just above the info strip.
				var exerciseLabel = new Xamarin.Forms.Label();
				exerciseLabel.SetBinding(Xamarin.Forms.Label.TextProperty, Bind(new ElementExtension
				{
					Path = "Value",
					ToUpper = true,
					Id = "This.ExerciseId"
				}));
				exerciseLabel.SetValue(Grid.ColumnProperty, 1);
				exerciseLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, Scale(14d));
				exerciseLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Italic));
				exerciseLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
				exerciseLabel.SetValue(Xamarin.Forms.View.MarginProperty, ScaleThickness("10,7,0,0"));
				exerciseLabel.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, TextAlignment.End);
				grid.Children.Add(exerciseLabel);

				// This horizontal strip goes in row 1 of column 1 and lines up with the name
				// through the same left margin of 10.
				var infoLayout = new StackLayout();
				infoLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
				infoLayout.SetValue(StackLayout.SpacingProperty, Scale(3d));
				infoLayout.SetValue(Grid.RowProperty, 1);
				infoLayout.SetValue(Grid.ColumnProperty, 1);
				infoLayout.SetValue(Xamarin.Forms.View.MarginProperty, ScaleThickness("10,3,0,0"));

				var stopwatchImage = new WelneRel.Forms.Xaml.Image();
				stopwatchImage.SetValue(Xamarin.Forms.Image.SourceProperty, (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("StopwatchIcon.png"));
				infoLayout.Children.Add(stopwatchImage);

				var timeLabel = new Xamarin.Forms.Label();
				// This binding reads TimeRemaining through the "time" converter, keyed by its own
				// Id rather than one of the This ids.
				timeLabel.SetBinding(Xamarin.Forms.Label.TextProperty, Bind(new ElementExtension
				{
					Path = "TimeRemaining",
					Converter = (IValueConverter)FindResource("time"),
					Id = "MELTANIALife.Player.Queues.WorkoutQueue"
				}));
				timeLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Black));
				timeLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, Scale(12d));
				infoLayout.Children.Add(timeLabel);

				var learnTag = new WelneRel.Forms.Xaml.Border();
				// Visibility is whatever the "equals" converter returns for This.Type with the
				// parameter "Learning", so the tag appears only for rows the converter matches.
				learnTag.SetBinding(VisualElement.IsVisibleProperty, Bind(new ElementExtension
				{
					Path = "Value",
					Converter = (IValueConverter)FindResource("equals"),
					ConverterParameter = "Learning",
					Id = "This.Type"
				}));
				learnTag.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale(4d));
				learnTag.SetValue(VisualElement.WidthRequestProperty, Scale(43d));
				learnTag.SetValue(VisualElement.HeightRequestProperty, Scale(18d));
				learnTag.BackgroundColor = (Color)FindResource("WorkoutLearnTag");

				var learnLabel = new Xamarin.Forms.Label();
				// ProvideValue runs once here, so the text is fixed when the cell is built and is
				// not rebound later.
				learnLabel.SetValue(Xamarin.Forms.Label.TextProperty, ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Learn" }).ProvideValue(null));
				learnLabel.SetValue(Fonts.FontTypeProperty, new FontType?(FontType.Italic));
				learnLabel.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, TextAlignment.Center);
				learnLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
				learnLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, Scale(10d));
				// Moves the label up by one unit inside the tag, after centring.
				learnLabel.SetValue(VisualElement.TranslationYProperty, -1d);
				learnTag.Children.Add(learnLabel);
				infoLayout.Children.Add(learnTag);
				grid.Children.Add(infoLayout);

				var speedUpButton = new WelneRel.Forms.Xaml.Button();
				// Every cell's button gets the same ElementIdProperty value, so it does not tell
				// rows apart.
				speedUpButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Workout-SpeedUp");
				speedUpButton.SetValue(WelneRel.Forms.Xaml.Button.ArrowRotateProperty, -90d);
				speedUpButton.SetValue(WelneRel.Forms.Xaml.Button.ArrowTranslateXProperty, Scale(-20d));
				speedUpButton.SetValue(Grid.ColumnProperty, 2);
				speedUpButton.SetValue(Grid.RowSpanProperty, 2);
				speedUpButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
				speedUpButton.SetValue(VisualElement.HeightRequestProperty, Scale(30d));
				speedUpButton.SetValue(VisualElement.WidthRequestProperty, Scale(36d));
				speedUpButton.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, LayoutOptions.Center);
				speedUpButton.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, LayoutOptions.Center);
				// Each cell created adds this handler, so root.OnSpeedUpClicked serves every row's
				// button.
				speedUpButton.Clicked += root.OnSpeedUpClicked;
				speedUpButton.SetValue(Animations.LengthProperty, 4000);
				speedUpButton.SetValue(Animations.RepeatProperty, false);
				speedUpButton.SetValue(Animations.AnimationProperty, new AnimationType?(AnimationType.Pulse));

				var speedUpImage = new WelneRel.Forms.Xaml.Image();
				speedUpImage.SetValue(Xamarin.Forms.Image.SourceProperty, (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("SpeedUps.png"));
				speedUpButton.Children.Add(speedUpImage);
				grid.Children.Add(speedUpButton);

				border.Children.Add(grid);
				viewCell.View = border;
				return viewCell;
			}

			/// <summary>
			/// Searches parentValues in order and returns the first match from a VisualElement's
			/// Resources; entries that are not VisualElements are skipped. Falls back to
			/// Application.Current.Resources and returns null when nothing matches.
			/// </summary>
			private object FindResource(string key)
			{
				object value;
				foreach (object parent in parentValues)
				{
					var element = parent as VisualElement;
					if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
						return value;
				}
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
					return value;
				return null;
			}

			/// <summary>
			/// Turns the extension into a binding by calling ProvideValue with no service provider.
			/// </summary>
			private static BindingBase Bind(ElementExtension extension)
			{
				return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
			}

			/// <summary>
			/// Runs ScaleExtension on the raw value; callers pass design sizes such as 55 or 2 and
			/// use the result directly.
			/// </summary>
			private static double Scale(double value)
			{
				var extension = new ScaleExtension { Value = value };
				return ((IMarkupExtension<double>)extension).ProvideValue(null);
			}

			private static Thickness ScaleThickness(string value)
			{
				// Parses the invariant thickness string first and then scales it, so "10,10,10,10"
				// becomes one Thickness passed to the extension.
				var extension = new ScaleThicknessExtension { Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value) };
				return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
			}

			private static GridLength ScaleGridLength(string value)
			{
				// Parses strings such as "32" into an absolute GridLength before the extension
				// scales it.
				var extension = new ScaleGridLengthExtension { Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value) };
				return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
			}
		}
	}
}
