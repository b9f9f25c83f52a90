/*
 * Builds in code the list cell for one ranking row: a ViewCell holding a rounded border around a
 * three-column grid, with an avatar, a stack of text and a right arrow. Every size, margin and
 * column width passes through scaling helpers. Each helper wraps a scale markup extension and
 * calls ProvideValue with a null service provider. Colors and converters are looked up by key,
 * first in the parent elements in parentValues and then in the application resources. Bindings use
 * indexer paths such as "[Name]", so each row's binding context must be indexable by those keys.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace WelneRel.Forms.Views
{
	public partial class RankingsFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
		private sealed partial class IndexerRowTemplate
		{
			/// <summary>
			/// Each call builds a new, separate view tree. Children are created and added one by
			/// one, and the finished border becomes the cell's View.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var cell = new Xamarin.Forms.ViewCell();

				var border = new WelneRel.Forms.Xaml.Border();
				// Thickness order is left, top, right, bottom, so this gives 15 on each side, 8
				// below and nothing above, before scaling.
				border.SetValue(Xamarin.Forms.View.MarginProperty, ScaleThickness(15, 0, 15, 8));
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderWidthProperty, ScaleValue(3d));
				border.SetValue(WelneRel.Forms.Xaml.Border.BorderRadiusProperty, ScaleValue(8d));
				// The casts need the resources to be Colors. A missing key makes
				// FindStaticResource throw KeyNotFoundException instead of returning null.
				border.BackgroundColor = (Xamarin.Forms.Color)FindStaticResource("Opacity30");
				border.BorderColor = (Xamarin.Forms.Color)FindStaticResource("WhiteOpacity10");

				var grid = new Xamarin.Forms.Grid();
				grid.SetValue(Xamarin.Forms.Grid.ColumnSpacingProperty, 0d);
				grid.SetValue(Xamarin.Forms.Grid.RowSpacingProperty, 0d);
				// Column 0 has a fixed scaled width of 95 for the avatar. Column 1 is star-sized
				// and takes whatever width is left. Column 2 has a fixed scaled width of 100 for
				// the arrow.
				var avatarColumn = new Xamarin.Forms.ColumnDefinition();
				avatarColumn.SetValue(Xamarin.Forms.ColumnDefinition.WidthProperty, ScaleGridLength(95));
				grid.ColumnDefinitions.Add(avatarColumn);
				var infoColumn = new Xamarin.Forms.ColumnDefinition();
				infoColumn.SetValue(Xamarin.Forms.ColumnDefinition.WidthProperty, Xamarin.Forms.GridLength.Star);
				grid.ColumnDefinitions.Add(infoColumn);
				var arrowColumn = new Xamarin.Forms.ColumnDefinition();
				arrowColumn.SetValue(Xamarin.Forms.ColumnDefinition.WidthProperty, ScaleGridLength(100));
				grid.ColumnDefinitions.Add(arrowColumn);

				// No Grid.Column is set here, so the avatar stays in the default column 0.
				var avatar = new AvatarIconView();
				avatar.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, ScaleValue(75d));
				avatar.SetValue(Xamarin.Forms.VisualElement.HeightRequestProperty, ScaleValue(75d));
				avatar.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Start);
				avatar.SetValue(Xamarin.Forms.View.MarginProperty, ScaleThickness(0, 5, 0, 0));
				avatar.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
				avatar.SetValue(Xamarin.Forms.VisualElement.TranslationYProperty, ScaleValue(2d));
				// Avatar and Level are bound by indexer keys on the row's binding context, through
				// the project's BindingExtension instead of a plain Binding.
				avatar.SetBinding(AvatarIconView.AvatarProperty, ProvideBinding(new WelneRel.Forms.Xaml.BindingExtension { Path = "[Avatar]" }));
				avatar.SetBinding(AvatarIconView.LevelProperty, ProvideBinding(new WelneRel.Forms.Xaml.BindingExtension { Path = "[Level]" }));
				avatar.DarkLayout = true;
				grid.Children.Add(avatar);

				var infoLayout = new Xamarin.Forms.StackLayout();
				infoLayout.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, 0d);
				infoLayout.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
				infoLayout.SetValue(Xamarin.Forms.View.MarginProperty, ScaleThickness(0, 18, 0, 0));

				var metricLabel = new WelneRel.Forms.Xaml.KerningLabel();
				metricLabel.SetValue(WelneRel.Forms.Xaml.KerningLabel.KerningProperty, 0.5);
				metricLabel.SetBinding(Xamarin.Forms.Label.TextProperty, ProvideBinding(new WelneRel.Forms.Xaml.BindingExtension { ToUpper = true, Path = "[metric]" }));
				metricLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Black);
				metricLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, ScaleValue(10d));
				metricLabel.SetValue(Xamarin.Forms.Label.TextColorProperty, Xamarin.Forms.Color.White);
				infoLayout.Children.Add(metricLabel);

				// This horizontal row places the crew icon before the name. It sits inside the
				// vertical info stack, between the metric label and the value label.
				var crewLayout = new Xamarin.Forms.StackLayout();
				crewLayout.SetValue(Xamarin.Forms.StackLayout.OrientationProperty, Xamarin.Forms.StackOrientation.Horizontal);
				crewLayout.SetValue(Xamarin.Forms.StackLayout.SpacingProperty, ScaleValue(5d));
				crewLayout.SetValue(Xamarin.Forms.View.MarginProperty, ScaleThickness(0, 5, 0, 0));

				var crewIcon = new WelneRel.Forms.Xaml.Image();
				// Visibility and source both read "[CrewIcon]". Visibility is passed through the
				// "notEquals" converter resource with no converter parameter.
				crewIcon.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding("[CrewIcon]", converter: (Xamarin.Forms.IValueConverter)FindStaticResource("notEquals")));
				crewIcon.SetBinding(Xamarin.Forms.Image.SourceProperty, new Xamarin.Forms.Binding("[CrewIcon]"));
				crewIcon.SetValue(Xamarin.Forms.VisualElement.WidthRequestProperty, ScaleValue(20d));
				crewIcon.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
				crewIcon.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
				crewLayout.Children.Add(crewIcon);

				var nameLabel = new Xamarin.Forms.Label();
				nameLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding("[Name]"));
				nameLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, ScaleValue(14d));
				crewLayout.Children.Add(nameLabel);
				infoLayout.Children.Add(crewLayout);

				var valueLabel = new Xamarin.Forms.Label();
				// The raw "[attr_value]" entry is turned into text by the "currency" converter
				// resource.
				valueLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding("[attr_value]", converter: (Xamarin.Forms.IValueConverter)FindStaticResource("currency")));
				valueLabel.SetValue(WelneRel.Forms.Xaml.Fonts.FontTypeProperty, (WelneRel.Forms.Xaml.FontType?)WelneRel.Forms.Xaml.FontType.Italic);
				valueLabel.SetValue(Xamarin.Forms.Label.FontSizeProperty, ScaleValue(14d));
				valueLabel.SetValue(Xamarin.Forms.View.MarginProperty, ScaleThickness(8, 0, 0, 0));
				infoLayout.Children.Add(valueLabel);
				grid.Children.Add(infoLayout);

				var arrow = new WelneRel.Forms.Xaml.Image();
				arrow.SetValue(Xamarin.Forms.Image.SourceProperty, Xamarin.Forms.ImageSource.FromFile("RightWhiteArrow.png"));
				// The arrow goes in column 2, aligned to the end, and is then moved left by a
				// scaled 20. Its image comes from a file and is not bound.
				arrow.SetValue(Xamarin.Forms.Grid.ColumnProperty, 2);
				arrow.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.End);
				arrow.SetValue(Xamarin.Forms.VisualElement.TranslationXProperty, ScaleValue(-20d));
				grid.Children.Add(arrow);

				border.Children.Add(grid);
				cell.View = border;
				return cell;
			}

			/// <summary>
			/// Parents are checked in the order parentValues yields them, skipping entries that are
			/// not VisualElements or have no Resources. The first match wins. Application resources
			/// are tried only after every parent misses.
			/// </summary>
			private object FindStaticResource(string key)
			{
				if (parentValues != null)
				{
					foreach (var parent in parentValues)
					{
						var element = parent as Xamarin.Forms.VisualElement;
						object value;
						if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
							return value;
					}
				}
				object appValue;
				if (Xamarin.Forms.Application.Current != null && Xamarin.Forms.Application.Current.Resources != null
					&& Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out appValue))
					return appValue;
				throw new KeyNotFoundException(string.Format("StaticResource not found for key {0}", key));
			}

			/// <summary>
			/// The extension gets a null service provider, so this works only while ScaleExtension
			/// needs no services to produce its value.
			/// </summary>
			private static double ScaleValue(double value)
			{
				var extension = new WelneRel.Forms.Xaml.ScaleExtension { Value = value };
				return ((IMarkupExtension<double>)extension).ProvideValue(null);
			}

			private static Xamarin.Forms.Thickness ScaleThickness(double left, double top, double right, double bottom)
			{
				var extension = new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = new Xamarin.Forms.Thickness(left, top, right, bottom) };
				return ((IMarkupExtension<Xamarin.Forms.Thickness>)extension).ProvideValue(null);
			}

			/// <summary>
			/// new GridLength(value) is an absolute length, so scaling turns it into a fixed column
			/// width and never into a star or auto size.
			/// </summary>
			private static Xamarin.Forms.GridLength ScaleGridLength(double value)
			{
				var extension = new WelneRel.Forms.Xaml.ScaleGridLengthExtension { Value = new Xamarin.Forms.GridLength(value) };
				return ((IMarkupExtension<Xamarin.Forms.GridLength>)extension).ProvideValue(null);
			}

			/// <summary>
			/// The binding is produced without a service provider, just like the scale helpers.
			/// </summary>
			private static Xamarin.Forms.BindingBase ProvideBinding(IMarkupExtension<Xamarin.Forms.BindingBase> extension)
			{
				return extension.ProvideValue(null);
			}
		}
	}
	
}
