using System;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// Crashes the app on purpose, so that the crash report can be checked.
	/// </summary>
	public class AndroidCrashPage : ContentPage
	{
		public AndroidCrashPage()
		{
			Title = "Android crash";
			BackgroundColor = Color.Maroon;

			var button = new Button { Text = "Crash", BackgroundColor = Color.Black, TextColor = Color.White };
			button.Clicked += (sender, e) => { throw new InvalidOperationException("Crash test from the demo menu."); };

			Content = new StackLayout
			{
				Padding = 20,
				Children = { new Label { Text = "Tap to crash the app.", TextColor = Color.White }, button }
			};
		}
	}
}
