using Xamarin.Forms;
using WelneRel.Forms.Views;

namespace WelneRel.Forms
{
	/// <summary>
	/// A stat label that counts to its new value; a rise flashes green.
	/// </summary>
	public class StatLabelPage : ContentPage
	{
		public StatLabelPage()
		{
			Title = "StatLabel";
			BackgroundColor = Color.Navy;

			var stat = new StatLabel { FontSize = 40, TextColor = Color.White, IncrementColor = Color.Lime, HorizontalOptions = LayoutOptions.Center };
			var add = new Button { Text = "+100" };
			add.Clicked += (sender, e) => stat.Value += 100;
			var remove = new Button { Text = "-50" };
			remove.Clicked += (sender, e) => stat.Value -= 50;

			Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Spacing = 20, Children = { stat, add, remove } };
		}
	}
}
