using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// Error card opened with a Reason: it shows the localized UserMessage (the Message when the key
	/// has no text) and an OK button that closes it.
	/// </summary>
	public class AssistErrorPopup : Border
	{
		readonly Label _label = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center, TextColor = Color.Black };

		public AssistErrorPopup()
		{
			BackgroundColor = Color.White;
			VerticalOptions = LayoutOptions.Center;
			Margin = new Thickness(40);
			Padding = new Thickness(20);
			Navigate.SetIsTopmost(this, true);
			Navigate.SetHideBottomNavigation(this, true);

			var button = new Xaml.Button { Text = "Okay".Localize(), HorizontalOptions = LayoutOptions.Center, Command = new NavigateExtension { Mode = NavigationMode.Popup, Operation = NavigationOperation.Back } };
			Children.Add(new StackLayout { Children = { _label, button } });
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			var reason = BindingContext as Reason;
			var text = reason?.UserMessage?.Localize();
			_label.Text = text == null || text == reason.UserMessage ? reason?.Message : text;
		}
	}
}
