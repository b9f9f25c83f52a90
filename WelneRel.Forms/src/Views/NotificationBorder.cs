using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A banner about the element in its binding context, e.g. a locked place: it shows the text
	/// keyed by the element's id plus "Locked", fades in on ShowNotification and out on a tap or
	/// HideNotification.
	/// </summary>
	public class NotificationBorder : Border, INotificationHolder
	{
		private const uint FadeLength = 250;
		private readonly Label _label = new Label { HorizontalTextAlignment = TextAlignment.Center };

		public NotificationBorder()
		{
			BackgroundColor = (Color)Application.Current.Resources["Opacity60"];
			BorderRadius = ResolutionExtensions.Scale(8);
			Padding = new Thickness(ResolutionExtensions.Scale(10));
			Margin = new Thickness(ResolutionExtensions.Scale(20), 0);
			VerticalOptions = LayoutOptions.Center;
			_label.FontSize = ResolutionExtensions.Scale(16);
			Children.Add(_label);
			GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(HideNotification) });
		}

		public async void ShowNotification()
		{
			var element = BindingContext as ElementViewModel;
			_label.Text = element != null ? (element.Id + "Locked").Localize() : null;
			Opacity = 0;
			IsVisible = true;
			await this.FadeTo(1, FadeLength);
		}

		public async void HideNotification()
		{
			if (!IsVisible)
				return;

			await this.FadeTo(0, FadeLength);
			IsVisible = false;
		}
	}
}
