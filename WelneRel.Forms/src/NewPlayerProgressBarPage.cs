using Xamarin.Forms;
using WelneRel.Forms.Views;

namespace WelneRel.Forms
{
	/// <summary>
	/// The player-creation progress bar; Next moves it on one step, after the last back to the first.
	/// </summary>
	public class NewPlayerProgressBarPage : ContentPage
	{
		public NewPlayerProgressBarPage()
		{
			Title = "NewPlayerProgressBar";
			BackgroundColor = Color.FromHex("#137CC5");

			var bar = new NewPlayerProgressBar { Step = 1 };
			var next = new Button { Text = "Next" };
			next.Clicked += (sender, e) => bar.Step = bar.Step % 5 + 1;

			Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Spacing = 40, Children = { bar, next } };
		}
	}
}
