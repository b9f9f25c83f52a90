/*
 * Builds, in code, the visual tree for one rankings row: a bordered three-column grid wrapped in a
 * ViewCell. LoadDataTemplate creates every view afresh on each call, so rows share no view state.
 * Each view is bound to the row's binding context through indexer paths such as [Name] and [Type].
 * Sizes, margins and column widths pass through the Scale markup extensions, called directly with
 * a null service provider. Colours and converters are read from Application.Current.Resources, so
 * those keys must be registered before the first row is built.
 */
using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class RankingsFragment : MaskedContentView
	{
		private sealed partial class CategoryRowTemplate
		{
			/// <summary>
			/// Returns the cell typed as object; because each call allocates a new tree, the method
			/// can serve as the per-row factory.
			/// </summary>
			internal object LoadDataTemplate()
			{
				// No Grid.SetColumn call is made for the avatar, so it lands in column 0, the same
				// cell as typeIcon; the two IsVisible bindings below decide which of them shows.
				var avatar = new AvatarIconView()
				{
					WidthRequest = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 75 }).ProvideValue(null),
					HeightRequest = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 75 }).ProvideValue(null),
					VerticalOptions = LayoutOptions.Start,
					Margin = ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(0, 5, 0, 0) }).ProvideValue(null),
					HorizontalOptions = LayoutOptions.Center,
					TranslationY = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 2 }).ProvideValue(null),
					DarkLayout = true,
				};

				// The square brackets make [Type] an indexer path into the binding context rather
				// than a property name; the converter stored under "equals" gets that value with
				// parameter Global and produces the avatar's visibility.
				avatar.SetBinding(VisualElement.IsVisibleProperty, ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)new BindingExtension
				{
					Converter = (Xamarin.Forms.IValueConverter)Application.Current.Resources["equals"],
					ConverterParameter = "Global",
					Path = "[Type]"
				}).ProvideValue(null));

				avatar.SetBinding(AvatarIconView.AvatarProperty, ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)new BindingExtension
				{
					Path = "[Avatar]",
				}).ProvideValue(null));

				avatar.SetBinding(AvatarIconView.LevelProperty, ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)new BindingExtension
				{
					Path = "[Level]",
				}).ProvideValue(null));

				var typeIcon = new WelneRel.Forms.Xaml.Image
				{
					WidthRequest = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 55 }).ProvideValue(null),
					HeightRequest = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 55 }).ProvideValue(null),
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
				};

				// This uses the same path and parameter as the avatar but the "notEquals"
				// converter, so one [Type] value drives the visibility of both views in column 0.
				typeIcon.SetBinding(VisualElement.IsVisibleProperty, ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)new BindingExtension
				{
					Converter = (Xamarin.Forms.IValueConverter)Application.Current.Resources["notEquals"],
					ConverterParameter = "Global",
					Path = "[Type]"
				}).ProvideValue(null));

				typeIcon.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding("[Icon]"));

				var metricLabel = new KerningLabel()
				{
					FontSize = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 10 }).ProvideValue(null),
					TextColor = Color.White,
				};
				metricLabel.SetValue(KerningLabel.KerningProperty, 0.5);
				metricLabel.SetBinding(Xamarin.Forms.Label.TextProperty, ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)new BindingExtension
				{
					ToUpper = true,
					Path = "[metric]",
				}).ProvideValue(null));
				// FontTypeProperty belongs to Fonts, not to the label, so it is applied with
				// SetValue after construction instead of in the initializer.
				metricLabel.SetValue(Fonts.FontTypeProperty, FontType.Black);

				var crewIcon = new WelneRel.Forms.Xaml.Image()
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					WidthRequest = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 20 }).ProvideValue(null),
				};

				// Both visibility and image source read [CrewIcon], so whether the icon appears
				// follows that single value.
				crewIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("[CrewIcon]",
					converter: (Xamarin.Forms.IValueConverter)Application.Current.Resources["notEquals"]));

				crewIcon.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding("[CrewIcon]"));

				var nameLabel = new Label
				{
					FontSize = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 14 }).ProvideValue(null),
				};
				nameLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("[Name]"));

				var valueLabel = new Label()
				{
					FontSize = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 14 }).ProvideValue(null),
					Margin = ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(8, 0, 0, 0) }).ProvideValue(null),
				};
				// [attr_value] goes through the converter registered as "number" before it becomes
				// the label text.
				valueLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("[attr_value]",
					converter: (Xamarin.Forms.IValueConverter)Application.Current.Resources["number"]));
				valueLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);

				var infoLayout = new StackLayout()
				{
					Spacing = 0,
					Margin = ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(0, 18, 0, 0) }).ProvideValue(null),

					Children =
					{
						metricLabel,

						new StackLayout()
						{
							Orientation = StackOrientation.Horizontal,
							Spacing = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 5 }).ProvideValue(null),
							Margin = ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(0, 5, 0, 0) }).ProvideValue(null),
							Children =
							{
								crewIcon,
								nameLabel,
							}
						},

						valueLabel,
					}
				};
				// The metric, the crew-icon-and-name row and the value end up in the star column,
				// which gets whatever width the two fixed columns leave.
				Grid.SetColumn(infoLayout, 1);

				var arrow = new WelneRel.Forms.Xaml.Image()
				{
					Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("RightWhiteArrow.png"),
					HorizontalOptions = LayoutOptions.End,
					TranslationX = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = -20 }).ProvideValue(null),
				};
				// TranslationX moves the arrow 20 scaled units left only when drawn; its layout
				// slot at the right end of column 2 is unchanged.
				Grid.SetColumn(arrow, 2);

				var border = new Border()
				{
					Margin = ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(15, 0, 15, 8) }).ProvideValue(null),
					BorderWidth = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 3 }).ProvideValue(null),
					BorderRadius = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 8 }).ProvideValue(null),

					BackgroundColor = (Color)Application.Current.Resources["Opacity30"],

					BorderColor = (Color)Application.Current.Resources["WhiteOpacity10"],

					Children =
					{
						new Grid()
						{
							// With zero column spacing the star column gets exactly the grid width
							// minus the two fixed columns; for example, if scaling left 95 and 100
							// as they are, a 400-wide grid gives 400 − 95 − 100 = 205 to
							// infoLayout.
							ColumnSpacing = 0,
							RowSpacing = 0,

							ColumnDefinitions =
							{
								new ColumnDefinition
								{
									Width = ((Xamarin.Forms.Xaml.IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = new GridLength(95) }).ProvideValue(null),
								},

								new ColumnDefinition
								{
									Width = GridLength.Star,
								},

								new ColumnDefinition
								{
									Width = ((Xamarin.Forms.Xaml.IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = new GridLength(100) }).ProvideValue(null),
								},
							},

							Children =
							{
								avatar,
								typeIcon,
								infoLayout,
								arrow,
							}
						}
					}
				};

				// A ViewCell wraps the border, because cell-based lists such as ListView take Cell
				// instances from their templates.
				return new ViewCell
				{
					View = border,
				};
			}
		}
	}
}
