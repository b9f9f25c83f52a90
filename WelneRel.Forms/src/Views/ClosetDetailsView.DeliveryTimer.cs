/*
 * Builds, in code, a horizontal row for the closet details view: a bold, uppercase, localized
 * delivery caption, a stopwatch icon, a bold label showing the delivery queue's remaining time,
 * and a transparent button that opens the speed-up popup. Each size, margin, string and command
 * comes from calling a XAML markup extension's ProvideValue directly. Calls that only need a value
 * pass no service provider, while those making a binding, resource or command pass one naming the
 * target object and property.
 */
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using BindingExtension = WelneRel.Forms.Xaml.BindingExtension;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;


namespace WelneRel.Forms.Views
{
	public partial class ClosetDetailsView : Border
	{
		/// <summary>
		/// Returns the finished StackLayout typed as object, with its four children laid out left
		/// to right in the order they are added.
		/// </summary>
		object LoadDataTemplate()
		{
			var layout = 
				new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Margin = ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(25,10,0,6) }).ProvideValue(null)
				};

			var deliveryLabel = 
				new MultiLabel 
				{ 
					Value1 = ((Xamarin.Forms.Xaml.IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = "Delivery" }).ProvideValue(null),
					Value2 = ": ",
					FontSize = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 10 }).ProvideValue(null),
					VerticalTextAlignment = TextAlignment.Center
				};
			deliveryLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			layout.Children.Add(deliveryLabel);

			layout.Children.Add(
				new Image 
				{ 
					Source = "StopwatchIcon" 
				});

			var timeElement = new ElementExtension { Path = "TimeRemaining" };
			var timeLabel = new Label();
			// The "time" converter is looked up as a static resource, with the extension's
			// Converter property as target. It and Id are set before the ProvideValue call below
			// turns the extension into the label's Text binding.
			timeElement.Converter = (IValueConverter) ((Xamarin.Forms.Xaml.IMarkupExtension) new Xamarin.Forms.Xaml.StaticResourceExtension { Key = "time" }).ProvideValue(new XamarinXamlServiceProvider(timeElement, typeof(BindingExtension).GetProperty("Converter")));
			timeElement.Id = "Player.Queues.DeliveryQueue";
			timeLabel.SetBinding(Label.TextProperty, ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)timeElement).ProvideValue(new XamarinXamlServiceProvider(timeLabel, Label.TextProperty)));
			timeLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);
			timeLabel.FontSize = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 12 }).ProvideValue(null);
			timeLabel.VerticalTextAlignment = TextAlignment.Center;
			layout.Children.Add(timeLabel);

			var actionButton = new Button();
			// The command names the same queue element as the timer label, so the popup opens for
			// the delivery queue whose time is shown.
			actionButton.Command = ((Xamarin.Forms.Xaml.IMarkupExtension<ICommand>) new NavigateExtension { Mode = NavigationMode.Popup, Type = typeof(SpeedUpPopup), Element = "Player.Queues.DeliveryQueue", Operation = NavigationOperation.Forward }).ProvideValue(new XamarinXamlServiceProvider(actionButton, Button.CommandProperty));
			actionButton.BackgroundColor = Color.Transparent;
			actionButton.HeightRequest = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 30 }).ProvideValue(null);
			actionButton.WidthRequest = ((Xamarin.Forms.Xaml.IMarkupExtension<double>)new ScaleExtension { Value = 36 }).ProvideValue(null);
			actionButton.Margin = ((Xamarin.Forms.Xaml.IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = new Thickness(35,0,0,0) }).ProvideValue(null);
			actionButton.VerticalOptions = LayoutOptions.Center;
			actionButton.HorizontalOptions = LayoutOptions.Center;
			// This Button takes its content through Children, and since its background is
			// transparent, the image is all that shows.
			actionButton.Children.Add(new Image { Source = "SpeedUps.png" });
			layout.Children.Add(actionButton);

			return layout;
		}
	}
}
