/*
 * Builds in code the view tree for a stacked earnings card: two tilted bordered frames, one nested
 * in the other, around a fixed white card that shows the next earnings item's type, icon, amount
 * and processing time, plus a button that moves forward to the banking process fragment. Sizes and
 * angles pass through Scale or ScaleThickness, colours and converters come from the application's
 * resources, and bindings come from ElementExtension objects whose Id paths start at "This". Child
 * views are built first and then added bottom-up, so the returned root holds middle, which holds
 * card, which holds the content stack.
 */
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Border = WelneRel.Forms.Xaml.Border;
using Button = WelneRel.Forms.Xaml.Button;
using IconImage = WelneRel.Forms.Xaml.Image;
using Image = Xamarin.Forms.Image;
using Label = Xamarin.Forms.Label;
using StackLayout = Xamarin.Forms.StackLayout;

namespace WelneRel.Forms.Views
{
	public partial class EarningsCardView : TemplateView
	{
		private sealed partial class CardStackTemplate
		{
			/// <summary>
			/// Returns the outer Border as an object. Each call builds a new tree.
			/// Application.Current and its resource keys must exist before it runs.
			/// </summary>
			internal object LoadDataTemplate()
			{
				// Rotation goes through Scale like the sizes, so the angle used is whatever
				// ScaleExtension returns for -5, not plain degrees. Because the frames are nested,
				// each child's tilt adds to its parent's.
				var root = new Border
				{
					HeightRequest = Scale(157),
					WidthRequest = Scale(112),
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Center,
					Rotation = Scale(-5)
				};
				// Background and border use the same converter, Id and Trigger, so both change
				// together when This.MoreThanOne or the UI trigger changes. The parameters "White"
				// and "Opacity20" match the inner card's fixed colours.
				root.SetBinding(VisualElement.BackgroundColorProperty, Bind(new ElementExtension
				{
					Converter = (IValueConverter)Resource("bankingCardConverter"),
					ConverterParameter = "White",
					Trigger = "This.UITrigger.Value",
					Id = "This.MoreThanOne"
				}));
				root.SetBinding(Border.BorderColorProperty, Bind(new ElementExtension
				{
					Converter = (IValueConverter)Resource("bankingCardConverter"),
					ConverterParameter = "Opacity20",
					Trigger = "This.UITrigger.Value",
					Id = "This.MoreThanOne"
				}));
				root.SetValue(Border.BorderRadiusProperty, Scale(8));
				root.SetValue(Border.BorderWidthProperty, Scale(4));

				// Built with the same bindings as root. Only the rotation differs, so the two back
				// frames tilt in opposite directions behind the card.
				var middle = new Border
				{
					HeightRequest = Scale(157),
					WidthRequest = Scale(112),
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Center,
					Rotation = Scale(10)
				};
				middle.SetBinding(VisualElement.BackgroundColorProperty, Bind(new ElementExtension
				{
					Converter = (IValueConverter)Resource("bankingCardConverter"),
					ConverterParameter = "White",
					Trigger = "This.UITrigger.Value",
					Id = "This.MoreThanOne"
				}));
				middle.SetBinding(Border.BorderColorProperty, Bind(new ElementExtension
				{
					Converter = (IValueConverter)Resource("bankingCardConverter"),
					ConverterParameter = "Opacity20",
					Trigger = "This.UITrigger.Value",
					Id = "This.MoreThanOne"
				}));
				middle.SetValue(Border.BorderRadiusProperty, Scale(8));
				middle.SetValue(Border.BorderWidthProperty, Scale(4));

				// Unlike the two frames behind it, the front card has no bindings: its white fill
				// and Opacity20 border stay the same whatever MoreThanOne holds.
				var card = new Border
				{
					HeightRequest = Scale(157),
					WidthRequest = Scale(112),
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Center,
					BackgroundColor = Color.White,
					BorderColor = (Color)Resource("Opacity20"),
					Rotation = Scale(-5)
				};
				card.SetValue(Border.BorderRadiusProperty, Scale(8));
				card.SetValue(Border.BorderWidthProperty, Scale(4));

				// Before scaling, the padding is 15 on the left and right, 0 at the top and 30 at
				// the bottom, which leaves room under the button.
				var content = new StackLayout
				{
					Padding = ScaleThickness(new Thickness(15, 0, 15, 30)),
					VerticalOptions = LayoutOptions.Center
				};

				// TranslationY moves the label down by 8 scaled units without changing the space
				// layout gives it.
				var typeLabel = new Label
				{
					HeightRequest = Scale(12),
					VerticalTextAlignment = TextAlignment.Center,
					TextColor = (Color)Resource("StatusBarPurple"),
					FontSize = Scale(10),
					HorizontalOptions = LayoutOptions.Center,
					TranslationY = Scale(8)
				};
				// ToUpper changes the bound type text to upper case before it is shown.
				typeLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
				{
					Path = "Value",
					ToUpper = true,
					Id = "This.NextEarningsLink.Value.Type"
				}));
				typeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				content.Children.Add(typeLabel);

				var icon = new Image
				{
					HeightRequest = Scale(60),
					WidthRequest = Scale(60),
					Aspect = Aspect.AspectFit,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center
				};
				// The icon source comes from the item's IconId, and the extension receives the Tag
				// "Icon".
				icon.SetBinding(Image.SourceProperty, Bind(new ElementExtension
				{
					Path = "Value",
					Tag = "Icon",
					Id = "This.NextEarningsLink.Value.IconId"
				}));
				content.Children.Add(icon);

				var amountRow = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = Scale(2),
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center
				};
				// The fixed money glyph is converted once. The "as" cast leaves Source null if the
				// converter returns something other than a file source.
				amountRow.Children.Add(new Image
				{
					Source = new ImageSourceConverter().
						ConvertFromInvariantString("BoostsMoney") as FileImageSource,
					HeightRequest = Scale(20),
					WidthRequest = Scale(20),
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center
				});

				var amountLabel = new Label
				{
					HeightRequest = Scale(16),
					VerticalTextAlignment = TextAlignment.Center,
					TextColor = (Color)Resource("BankingAppMainColor"),
					FontSize = Scale(14),
					HorizontalOptions = LayoutOptions.Center
				};
				// The check amount is shown through the numberCompactNoOperators resource
				// converter.
				amountLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
				{
					Path = "Value",
					Converter = (IValueConverter)Resource("numberCompactNoOperators"),
					Id = "This.NextEarningsLink.Value.CheckAmount"
				}));
				amountLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				amountRow.Children.Add(amountLabel);
				content.Children.Add(amountRow);

				var processButton = new Button
				{
					HeightRequest = Scale(44),
					VerticalOptions = LayoutOptions.End,
					StartColor = (Color)Resource("BankingStart"),
					EndColor = (Color)Resource("BankingEnd")
				};
				// Whether the button is enabled comes from the notEquals converter, applied to
				// This.Disabled with the parameter "1".
				processButton.SetBinding(VisualElement.IsEnabledProperty, Bind(new ElementExtension
				{
					Path = "Value",
					Converter = (IValueConverter)Resource("notEquals"),
					ConverterParameter = "1",
					Id = "This.Disabled"
				}));
				// The command is made once and not bound. PassBindingContext hands the card's
				// binding context to BankingProcessFragment on a forward fragment navigation.
				processButton.SetValue(Button.CommandProperty, ((IMarkupExtension<ICommand>)new NavigateExtension
				{
					Mode = NavigationMode.Fragment,
					Type = typeof(BankingProcessFragment),
					PassBindingContext = true,
					Operation = NavigationOperation.Forward
				}).ProvideValue(null));
				processButton.SetBinding(Button.ElementIdProperty, Bind(new ElementExtension
				{
					Path = "Value",
					Id = "This.ElementId"
				}));
				// Padding is set through Layout.PaddingProperty and scales to 10 horizontally and
				// 0 vertically.
				processButton.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(new Thickness(10, 0)));
				processButton.SetValue(Border.BorderRadiusProperty, Scale(6));

				var buttonContent = new StackLayout
				{
					Spacing = 0,
					VerticalOptions = LayoutOptions.Center
				};

				// The "Process" text is localised once at build time and upper-cased. It does not
				// react to later language changes.
				var processLabel = new Label
				{
					HeightRequest = Scale(14),
					Text = ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Process" }).ProvideValue(null),
					TextColor = Color.White,
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = Scale(11)
				};
				processLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				buttonContent.Children.Add(processLabel);

				var timeRow = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.Center
				};
				var stopwatch = new IconImage();
				stopwatch.SetValue(Image.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("StopwatchIcon"));
				timeRow.Children.Add(stopwatch);

				var timeLabel = new Label
				{
					HeightRequest = Scale(16),
					TextColor = Color.White,
					FontSize = Scale(14)
				};
				// Processing time is formatted by the "time" resource converter.
				timeLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
				{
					Path = "Value",
					Converter = (IValueConverter)Resource("time"),
					Id = "This.NextEarningsLink.Value.ProcessingTime"
				}));
				timeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				timeRow.Children.Add(timeLabel);
				buttonContent.Children.Add(timeRow);

				// Adding the views from the innermost out finishes the nesting: button into
				// content, content into card, card into middle, middle into root.
				processButton.Children.Add(buttonContent);
				content.Children.Add(processButton);
				card.Children.Add(content);
				middle.Children.Add(card);
				root.Children.Add(middle);

				return root;
			}

			/// <summary>
			/// Calls ProvideValue with a null service provider, so ScaleExtension must not need
			/// one. Scale is also used for font sizes and angles.
			/// </summary>
			static double Scale(double value)
			{
				return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
			}

			static Thickness ScaleThickness(Thickness value)
			{
				return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
			}

			/// <summary>
			/// Turns an ElementExtension into a BindingBase outside XAML, again with a null service
			/// provider.
			/// </summary>
			static BindingBase Bind(ElementExtension element)
			{
				return ((IMarkupExtension<BindingBase>)element).ProvideValue(null);
			}

			static object Resource(string key)
			{
				// Reads Application.Current.Resources by key. Callers cast the result, so each key
				// must hold a Color or IValueConverter of the type expected.
				return Application.Current.Resources[key];
			}
		}
	}
}
