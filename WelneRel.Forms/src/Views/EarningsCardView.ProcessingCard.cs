/*
 * Builds the "next earnings" card in code rather than XAML: three bordered cards nested one inside
 * another, with the front card holding a type label, an icon, a compact amount, a remaining-time
 * row and a speed-up button. Displayed values come from ElementExtension descriptions turned into
 * Xamarin.Forms bindings by Bind. Sizes, paddings and angles pass through ScaleExtension or
 * ScaleThicknessExtension. Colors and converters are looked up through FindResource, so every key
 * used here must resolve to a resource of the type it is cast to.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FormsImage = Xamarin.Forms.Image;
using XamlButton = WelneRel.Forms.Xaml.Button;
using XamlImage = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// Earnings Card View UI Class
	/// Which is associated with EarningsCardView.xaml
	/// </summary>
	public partial class EarningsCardView : TemplateView
	{
		/// <summary>
		/// Returns the back card as the root, so the caller gets the whole stack; because each card
		/// is a child of the one behind it, their rotations stack instead of each being applied
		/// alone.
		/// </summary>
		private View CreateNextEarningsCard()
		{
			var backCard = new Border();
			backCard.HeightRequest = Scale(157);
			backCard.WidthRequest = Scale(112);
			backCard.VerticalOptions = LayoutOptions.Start;
			backCard.HorizontalOptions = LayoutOptions.Center;
			backCard.SetBinding(VisualElement.BackgroundColorProperty, Bind(CardElement("White")));
			backCard.SetBinding(Border.BorderColorProperty, Bind(CardElement("Opacity20")));
			backCard.SetValue(Border.BorderRadiusProperty, Scale(8));
			backCard.SetValue(Border.BorderWidthProperty, Scale(4));
			// The angle also goes through Scale, so the tilt follows the same scale factor as the
			// sizes rather than being a fixed number of degrees.
			backCard.Rotation = Scale(-5);

			var middleCard = new Border();
			middleCard.HeightRequest = Scale(157);
			middleCard.WidthRequest = Scale(112);
			middleCard.VerticalOptions = LayoutOptions.Start;
			middleCard.HorizontalOptions = LayoutOptions.Center;
			middleCard.SetBinding(VisualElement.BackgroundColorProperty, Bind(CardElement("White")));
			middleCard.SetBinding(Border.BorderColorProperty, Bind(CardElement("Opacity20")));
			middleCard.SetValue(Border.BorderRadiusProperty, Scale(8));
			middleCard.SetValue(Border.BorderWidthProperty, Scale(4));
			middleCard.Rotation = Scale(10);

			var frontCard = new Border();
			frontCard.HeightRequest = Scale(157);
			frontCard.WidthRequest = Scale(112);
			frontCard.VerticalOptions = LayoutOptions.Start;
			frontCard.HorizontalOptions = LayoutOptions.Center;
			// Unlike the two cards behind it, the front card gets fixed colors, so it does not
			// change when the CardElement binding re-evaluates.
			frontCard.BackgroundColor = Color.White;
			frontCard.BorderColor = (Color)FindResource("Opacity20");
			frontCard.SetValue(Border.BorderRadiusProperty, Scale(8));
			frontCard.SetValue(Border.BorderWidthProperty, Scale(4));
			frontCard.Rotation = Scale(-5);

			var content = new StackLayout();
			content.Padding = ScaleThickness(new Thickness(15, 0, 15, 0));
			content.VerticalOptions = LayoutOptions.Center;

			var typeLabel = new Label();
			typeLabel.HeightRequest = Scale(12);
			typeLabel.VerticalTextAlignment = TextAlignment.Center;
			// ToUpper makes the bound type value display in upper case, read from the Type of the
			// next earnings link's value.
			typeLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
			{
				Path = "Value",
				ToUpper = true,
				Id = "This.NextEarningsLink.Value.Type"
			}));
			typeLabel.TextColor = (Color)FindResource("StatusBarPurple");
			typeLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			typeLabel.FontSize = Scale(10);
			typeLabel.HorizontalOptions = LayoutOptions.Center;
			typeLabel.TranslationY = Scale(8);
			content.Children.Add(typeLabel);

			var earningsIcon = new FormsImage();
			// The Icon tag is set alongside the IconId path, so the bound value is used as an
			// image source rather than as text.
			earningsIcon.SetBinding(FormsImage.SourceProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Tag = "Icon",
				Id = "This.NextEarningsLink.Value.IconId"
			}));
			earningsIcon.HeightRequest = Scale(50);
			earningsIcon.WidthRequest = Scale(50);
			earningsIcon.Aspect = Aspect.AspectFit;
			earningsIcon.HorizontalOptions = LayoutOptions.Center;
			earningsIcon.VerticalOptions = LayoutOptions.Center;
			content.Children.Add(earningsIcon);

			var amountRow = new StackLayout();
			amountRow.Orientation = StackOrientation.Horizontal;
			amountRow.Spacing = Scale(2);
			amountRow.VerticalOptions = LayoutOptions.Center;
			amountRow.HorizontalOptions = LayoutOptions.Center;

			var moneyIcon = new FormsImage();
			moneyIcon.Source = ImageSource.FromFile("BoostsMoney");
			moneyIcon.HeightRequest = Scale(20);
			moneyIcon.WidthRequest = Scale(20);
			moneyIcon.HorizontalOptions = LayoutOptions.Center;
			moneyIcon.VerticalOptions = LayoutOptions.Center;
			amountRow.Children.Add(moneyIcon);

			var amountLabel = new Label();
			amountLabel.HeightRequest = Scale(16);
			amountLabel.VerticalTextAlignment = TextAlignment.Center;
			// The check amount is passed through the numberCompactNoOperators converter before
			// display; the cast fails if that resource is not an IValueConverter.
			amountLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
			{
				Path = "Value",
				Converter = (IValueConverter)FindResource("numberCompactNoOperators"),
				Id = "This.NextEarningsLink.Value.CheckAmount"
			}));
			amountLabel.TextColor = (Color)FindResource("BankingAppMainColor");
			amountLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
			amountLabel.FontSize = Scale(14);
			amountLabel.HorizontalOptions = LayoutOptions.Center;
			amountRow.Children.Add(amountLabel);
			content.Children.Add(amountRow);

			var timeRow = new StackLayout();
			timeRow.Spacing = 0;
			timeRow.VerticalOptions = LayoutOptions.Center;
			timeRow.HorizontalOptions = LayoutOptions.Center;
			timeRow.Orientation = StackOrientation.Horizontal;

			var stopwatchIcon = new XamlImage();
			stopwatchIcon.SetValue(FormsImage.SourceProperty, ImageSource.FromFile("StopwatchIcon"));
			timeRow.Children.Add(stopwatchIcon);

			var timeLabel = new Label();
			timeLabel.HeightRequest = Scale(14);
			// Unlike the other labels, this one reads TimeRemaining from the processing queue
			// element, not from the next earnings link; that is the same element the speed-up
			// command navigates for.
			timeLabel.SetBinding(Label.TextProperty, Bind(new ElementExtension
			{
				Path = "TimeRemaining",
				Converter = (IValueConverter)FindResource("time"),
				Id = "Player.Queues.DymeProcessing"
			}));
			timeLabel.TextColor = (Color)FindResource("StatusBarPurple");
			timeLabel.VerticalTextAlignment = TextAlignment.Center;
			timeLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
			timeLabel.FontSize = Scale(11);
			timeRow.Children.Add(timeLabel);
			content.Children.Add(timeRow);

			var speedUpButton = new XamlButton();
			speedUpButton.SetValue(XamlButton.ElementIdProperty, "Dyme-Speedup");
			speedUpButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
			// Typing the extension as IMarkupExtension<ICommand> lets ProvideValue return a
			// command directly, which moves forward to BankingSpeedUpFragment as a fragment for
			// the processing queue.
			IMarkupExtension<ICommand> navigate = new NavigateExtension
			{
				Mode = NavigationMode.Fragment,
				Type = typeof(BankingSpeedUpFragment),
				Element = "Player.Queues.DymeProcessing",
				Operation = NavigationOperation.Forward
			};
			speedUpButton.SetValue(XamlButton.CommandProperty, navigate.ProvideValue(null));

			var speedUpImage = new XamlImage();
			speedUpImage.SetValue(FormsImage.SourceProperty, ImageSource.FromFile("SpeedUps.png"));
			speedUpImage.SetValue(VisualElement.TranslationYProperty, Scale(-8));
			speedUpButton.Children.Add(speedUpImage);
			content.Children.Add(speedUpButton);

			// Nesting runs from the inside out: content goes into the front card, which goes into
			// the middle card, which goes into the back card.
			frontCard.Children.Add(content);
			middleCard.Children.Add(frontCard);
			backCard.Children.Add(middleCard);
			return backCard;
		}

		/// <summary>
		/// All bound card colors share one converter and differ only by the parameter, such as
		/// White or Opacity20; the binding reads This.MoreThanOne and is re-evaluated through
		/// This.UITrigger.Value.
		/// </summary>
		private ElementExtension CardElement(string converterParameter)
		{
			return new ElementExtension
			{
				Converter = (IValueConverter)FindResource("bankingCardConverter"),
				ConverterParameter = converterParameter,
				Trigger = "This.UITrigger.Value",
				Id = "This.MoreThanOne"
			};
		}

		/// <summary>
		/// Checks the view's own Resources first, if it has any, and otherwise uses the
		/// application-wide dictionary, so a local entry overrides a global one with the same key.
		/// </summary>
		private object FindResource(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			return Application.Current.Resources[key];
		}

		/// <summary>
		/// The interface-typed variable selects the ProvideValue that returns BindingBase, called
		/// with a null service provider since no XAML parser is involved.
		/// </summary>
		private static BindingBase Bind(ElementExtension element)
		{
			IMarkupExtension<BindingBase> extension = element;
			return extension.ProvideValue(null);
		}

		/// <summary>
		/// Calls the ScaleExtension directly so code-built sizes are scaled like those written in
		/// XAML.
		/// </summary>
		private static double Scale(double value)
		{
			IMarkupExtension<double> extension = new ScaleExtension { Value = value };
			return extension.ProvideValue(null);
		}

		/// <summary>
		/// Applies the same scaling to a Thickness as a whole; here it is used for the content's
		/// padding.
		/// </summary>
		private static Thickness ScaleThickness(Thickness value)
		{
			IMarkupExtension<Thickness> extension = new ScaleThicknessExtension { Value = value };
			return extension.ProvideValue(null);
		}
	}
}
