/*
 * Builds in code a bordered row for an event queue. It holds an icon, an uppercase italic name
 * above a remaining-time label, and a speed-up button on the right, all laid out in a two-row,
 * three-column grid. Sizes, margins and column widths go through scaling markup extensions, and
 * bindings come from element extensions, each evaluated by calling ProvideValue directly with no
 * service provider. Each call creates a new view tree.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class PublicRelationsFragment : Xaml.MaskedContentView
    {
		internal static View LoadEventQueueTemplate ()
		{
			var icon = new Xaml.Image {
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End
			};
			icon.SetBinding (Xaml.Image.SourceProperty, ElementBinding (new Xaml.ElementExtension {
				Path = "Id",
				Tag = "Icon"
			}));
			// Spanning both rows of column 0 keeps the icon centered beside the two stacked
			// labels.
			Grid.SetRowSpan (icon, 2);

			var name = new Label {
				FontSize = ScaleValue (14),
				HorizontalTextAlignment = TextAlignment.Start,
				Margin = ScaleThickness (new Thickness (10, 7, 0, 0)),
				VerticalTextAlignment = TextAlignment.End
			};
			name.SetBinding (Label.TextProperty, ElementBinding (new Xaml.ElementExtension {
				Path = "Id",
				ToUpper = true
			}));
			Grid.SetColumn (name, 1);
			name.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);

			var timeRemaining = new Label {
				FontSize = ScaleValue (10),
				Margin = ScaleThickness (new Thickness (10, 0, 0, 0))
			};
			// Reads TimeRemaining from the element with id "Player.Queues.PREventQueue" through
			// the "time" converter from application resources.
			timeRemaining.SetBinding (Label.TextProperty, ElementBinding (new Xaml.ElementExtension {
				Path = "TimeRemaining",
				Converter = (IValueConverter)Application.Current.Resources ["time"],
				Id = "Player.Queues.PREventQueue"
			}));
			// Row 1 puts the time label under the name, which stays in the default row 0.
			Grid.SetRow (timeRemaining, 1);
			Grid.SetColumn (timeRemaining, 1);
			timeRemaining.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Black);

			var speedUp = new Xaml.Button {
				ArrowRotate = -90,
				ArrowTranslateX = ScaleValue (18),
				Command = ((IMarkupExtension<ICommand>)new Xaml.NavigateExtension {
					Mode = Xaml.NavigationMode.Popup,
					Type = typeof(SpeedUpPopup),
					Element = "Player.Queues.PREventQueue",
					Operation = Xaml.NavigationOperation.Forward
				}).ProvideValue (null),
				BackgroundColor = Color.Transparent,
				HeightRequest = ScaleValue (30),
				WidthRequest = ScaleValue (36),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				Children = {
					new Xaml.Image {
						Source = new ImageSourceConverter ().ConvertFromInvariantString ("SpeedUps.png") as ImageSource
					}
				}
			};
			// Column 2 (a scaled width of 80) spanning both rows holds the button.
			Grid.SetColumn (speedUp, 2);
			Grid.SetRowSpan (speedUp, 2);

			return new Xaml.Border {
				BackgroundColor = (Color)Application.Current.Resources ["WhiteOpacity10"],
				BorderColor = (Color)Application.Current.Resources ["WhiteOpacity20"],
				BorderWidth = ScaleValue (2),
				BorderRadius = ScaleValue (8),
				Padding = ScaleThickness (new Thickness (10, 10)),
				Margin = ScaleThickness (new Thickness (20, 8, 20, 0)),
				HeightRequest = ScaleValue (50),
				Children = {
					new Grid {
						RowSpacing = 0,
						ColumnSpacing = 0,
						RowDefinitions = {
							new RowDefinition (),
							new RowDefinition ()
						},
						ColumnDefinitions = {
							new ColumnDefinition {
								// The outer columns are fixed and scaled, while the star column
								// takes the remaining width for the labels.
								Width = ScaleGridLength (new GridLength (60))
							},
							new ColumnDefinition {
								Width = new GridLength (1, GridUnitType.Star)
							},
							new ColumnDefinition {
								Width = ScaleGridLength (new GridLength (80))
							}
						},
						Children = {
							icon,
							name,
							timeRemaining,
							speedUp
						}
					}
				}
			};
		}

		/// <summary>
		/// Evaluates the scale extension for one number; font sizes, request sizes and border
		/// metrics all go through it.
		/// </summary>
		static double ScaleValue (double value)
		{
			return ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = value }).ProvideValue (null);
		}

		static GridLength ScaleGridLength (GridLength value)
		{
			return ((IMarkupExtension<GridLength>)new Xaml.ScaleGridLengthExtension { Value = value }).ProvideValue (null);
		}

		/// <summary>
		/// Uses the element extension as a binding factory by asking it for its BindingBase.
		/// </summary>
		static BindingBase ElementBinding (Xaml.ElementExtension element)
		{
			return ((IMarkupExtension<BindingBase>)element).ProvideValue (null);
		}
    }
}
