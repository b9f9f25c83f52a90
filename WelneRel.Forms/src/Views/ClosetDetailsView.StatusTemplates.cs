/*
 * Builds the row template for each status of the closet details view. Most statuses hand off to a
 * row template class that gets this view as its only parent value and as its root. The
 * deconstructing and upgrading statuses build a timer row in code instead. That row binds a
 * remaining-time label to a queue element and opens a speed-up popup for the same queue.
 */
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
	public partial class ClosetDetailsView : Border
	{
		/// <summary>
		/// The status templates InitializeComponent names, one per Status value, built from the
		/// rows beside them; the rows look their resources up through this view.
		/// </summary>
		private object LoadDoneTemplate() => new GearActionsTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();

		private object LoadDeliveringTemplate() => LoadDataTemplate();

		private object LoadReadyTemplate() => new DeliveryCompleteTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();

		/// <summary>
		/// Deconstructing and upgrading share LoadTimerRow; they differ only in the caption key and
		/// the queue element id.
		/// </summary>
		private object LoadDeconstructingTemplate() => LoadTimerRow("Flipping", "This.GearDeconstructing");

		/// <summary>
		/// This one calls CreateContent on the template and returns the result, instead of
		/// returning the template itself.
		/// </summary>
		private object LoadDeconstructedTemplate() => LoadDataTemplate(new object[] { this }).CreateContent();

		private object LoadUpgradingTemplate() => LoadTimerRow("Upgrading", "This.GearUpgrading");

		private object LoadUpgradedTemplate() => new CollectTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();

		private object LoadBenefitTemplate() => new StatTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();

		/// <summary>
		/// "CAPTION: ⏱ time" for the item's queue at queueId, and the button that speeds it up.
		/// </summary>
		private View LoadTimerRow(string captionId, string queueId)
		{
			var stack = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = ScaledThickness(new Thickness(25, 10, 0, 6)) };

			var caption = new MultiLabel { Value1 = Localized(captionId, true), Value2 = ": ", FontSize = ScaledDouble(10), VerticalTextAlignment = TextAlignment.Center };
			caption.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			stack.Children.Add(caption);
			stack.Children.Add(new Image { Source = "StopwatchIcon" });

			var timeLabel = new Label { FontSize = ScaledDouble(10), VerticalTextAlignment = TextAlignment.Center };
			// The label binds to the TimeRemaining of the element that queueId names, formatted by
			// the "time" resource converter. For the upgrading row that element is
			// "This.GearUpgrading".
			timeLabel.SetBinding(Label.TextProperty, ProvideBinding(new ElementExtension { Path = "TimeRemaining", Converter = (IValueConverter)FindResource("time"), Id = queueId }, Label.TextProperty, timeLabel, stack, this));
			timeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			stack.Children.Add(timeLabel);

			var speedUp = new Button { BackgroundColor = Color.Transparent, HeightRequest = ScaledDouble(30), WidthRequest = ScaledDouble(36), VerticalOptions = LayoutOptions.Center, Margin = ScaledThickness(new Thickness(25, 0, 0, 0)) };
			// The popup gets the same queueId as its Element, so it acts on the queue whose time
			// the label shows.
			var navigate = new NavigateExtension { Mode = NavigationMode.Popup, Type = typeof(SpeedUpPopup), Element = queueId, Operation = NavigationOperation.Forward };
			// The navigate extension is turned into the button's command by hand, with the button
			// and its Command property as the target it provides a value for.
			speedUp.Command = ((IMarkupExtension<ICommand>)navigate).ProvideValue(new XamarinXamlServiceProvider(speedUp, Button.CommandProperty));
			speedUp.Children.Add(new Image { Source = "SpeedUps.png" });
			stack.Children.Add(speedUp);
			return stack;
		}

		private sealed partial class GearActionsTemplate
		{
			internal object[] parentValues;
			internal ClosetDetailsView root;
		}

		private sealed partial class DeliveryCompleteTemplate
		{
			internal object[] parentValues;
			internal ClosetDetailsView root;
		}

		private sealed partial class CollectTemplate
		{
			internal object[] parentValues;
			internal ClosetDetailsView root;
		}
	}
}
