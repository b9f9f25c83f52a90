/*
 * Builds a demo page: a gradient AnimatedProgressBar, a row of three AnimatedImages set to custom
 * animation with a sparks effect, a value label and a Random button. Only the button changes
 * anything, by setting the bar's value and the label together.
 */
using System;
using Xamarin.Forms;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// An animated progress bar, which Random moves to a new value, and images that appear in a
	/// burst of particles.
	/// </summary>
	public class ProgressBarPage : ContentPage
	{
		readonly Random _random = new Random();

		public ProgressBarPage()
		{
			Title = "Progress bars";
			BackgroundColor = (Color)Application.Current.Resources["DarkPurple"];

			var bar = new AnimatedProgressBar
			{
				HeightRequest = ResolutionExtensions.Scale(24),
				CornerRadius = ResolutionExtensions.Scale(12),
				HasVerticalGradient = true,
				BarColor = (Color)Application.Current.Resources["GreenGradient"],
				EndBarColor = (Color)Application.Current.Resources["YellowGradient"],
				BackgroundColor = (Color)Application.Current.Resources["Opacity40"]
			};
			var images = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Spacing = 20 };
			// Each string is used directly as an image source and is not shown as text.
			foreach (var source in new[] { "Agility", "Coordination", "ReactionTime" })
			{
				var image = new AnimatedImage { Source = source, ParticleEffect = ParticleEffectType.Sparks, WidthRequest = ResolutionExtensions.Scale(60), HeightRequest = ResolutionExtensions.Scale(60) };
				Animations.SetAnimation(image, AnimationType.Custom);
				images.Children.Add(image);
			}
			var value = new Label { TextColor = Color.White, HorizontalOptions = LayoutOptions.Center };

			var random = new Xamarin.Forms.Button { Text = "Random" };
			random.Clicked += (sender, e) =>
			{
				// Next(101) returns 0 to 100 inclusive, so the bar can reach both empty and full.
				bar.AnimatedValue = _random.Next(101);
				// The label shows the bar's value with a percent sign; a draw of 37 shows "37%".
				value.Text = bar.AnimatedValue + "%";
			};

			Content = new StackLayout { Padding = 20, Spacing = 20, VerticalOptions = LayoutOptions.Center, Children = { bar, images, value, random } };
		}
	}
}
