/*
 * Builds in code a horizontal row with an uppercase localized "Upgrading: " label, a stopwatch
 * image, a bold countdown label and a transparent speed-up button. Markup extensions are called
 * directly through ProvideValue instead of from XAML. The scale and localize helpers pass no
 * service provider. The binding and command extensions get one from ValueTarget, which describes
 * the target control and its parent chain.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

using WelneRel.Core;
using WelneRel.Forms.Xaml;

using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
    public partial class ClosetDetailsView : Border
	{
		public ClosetDetailsView ()
		{
			var stack = new StackLayout()
			{
				Orientation = StackOrientation.Horizontal,
				Margin = ScaleThickness(new Thickness(25, 10, 0, 6))
			};

			var upgradingLabel = new MultiLabel() {
				Value1 = Localize("Upgrading", true),
				Value2 = ": ",
				FontSize = Scale(10),
				VerticalTextAlignment = TextAlignment.Center
			};
			upgradingLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			stack.Children.Add(upgradingLabel);

			stack.Children.Add(new Image() {
				Source = "StopwatchIcon",
			});

			var timeLabel = new Label();
			// Binds TimeRemaining of the element identified as "This.GearUpgrading" and formats it
			// with the application-wide "time" converter resource.
			var timeBinding = new ElementExtension() {
				Path = "TimeRemaining",
				Converter = (IValueConverter)Application.Current.Resources["time"],
				Id = "This.GearUpgrading"
			};
			// The label is not added to the stack until later, so its intended parents (stack,
			// then this view) are passed explicitly.
			timeLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)timeBinding).ProvideValue(ValueTarget(Label.TextProperty, timeLabel, stack, this)));
			timeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			timeLabel.FontSize = Scale(10);
			timeLabel.VerticalTextAlignment = TextAlignment.Center;
			stack.Children.Add(timeLabel);

			var speedUpButton = new Button();
			// Pressing the button opens SpeedUpPopup as a popup, forward, for the same
			// "This.GearUpgrading" element that the countdown label shows.
			var navigate = new NavigateExtension() {
				Mode = NavigationMode.Popup,
				Type = typeof(SpeedUpPopup),
				Element = "This.GearUpgrading",
				Operation = NavigationOperation.Forward
			};
			speedUpButton.SetValue(Button.CommandProperty, ((IMarkupExtension<System.Windows.Input.ICommand>)navigate).ProvideValue(ValueTarget(Button.CommandProperty, speedUpButton, stack, this)));
			speedUpButton.BackgroundColor = Color.Transparent;
			speedUpButton.HeightRequest = Scale(30);
			speedUpButton.WidthRequest = Scale(36);
			Grid.SetColumn(speedUpButton, 2);
			speedUpButton.VerticalOptions = LayoutOptions.Center;
			speedUpButton.HorizontalOptions = LayoutOptions.Center;
			speedUpButton.Margin = ScaleThickness(new Thickness(25, 0, 0, 0));
			speedUpButton.Children.Add(new Image() { Source = "SpeedUps.png" });
			stack.Children.Add(speedUpButton);

			Content = stack;
		}

		private static double Scale(double value)
		{
			// The extension's result is returned unchanged; no service provider is supplied.
			return ((IMarkupExtension<double>)new ScaleExtension() { Value = value }).ProvideValue(null);
		}

		private static Thickness ScaleThickness(Thickness value)
		{
			return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension() { Value = value }).ProvideValue(null);
		}

		private static string Localize(string id, bool toUpper)
		{
			return ((IMarkupExtension<string>)new LocalizeExtension() { Id = id, ToUpper = toUpper }).ProvideValue(null);
		}

		/// <summary>
		/// targetAndParents lists the target object first, then its parents from nearest outward,
		/// e.g. timeLabel, stack, this.
		/// </summary>
		private static IServiceProvider ValueTarget(object targetProperty, params object[] targetAndParents)
		{
			var serviceProvider = new XamlServiceProvider();
			serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(targetAndParents, targetProperty));
			return serviceProvider;
		}
	}
}
