using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// One label per animation type, each running it once the page is shown.
	/// </summary>
	public class AnimationsPage : ContentPage
	{
		public AnimationsPage()
		{
			Title = "Animations";
			BackgroundColor = Color.Navy;

			var stack = new StackLayout { Padding = 20, Spacing = 20 };
			foreach (var type in new[] { AnimationType.Appear, AnimationType.FadeIn, AnimationType.Drop, AnimationType.Pulse, AnimationType.Shake, AnimationType.Spin, AnimationType.Blink })
			{
				var label = new Label { Text = type.ToString(), TextColor = Color.White, FontSize = 20, HorizontalOptions = LayoutOptions.Center };
				// The appearing ones start hidden (and Appear off to the left) and animate in.
				if (type == AnimationType.Appear || type == AnimationType.FadeIn || type == AnimationType.Drop)
					label.Opacity = 0;
				if (type == AnimationType.Appear)
					label.TranslationX = -300;
				Animations.SetAnimation(label, type);
				stack.Children.Add(label);
			}

			Content = stack;
		}
	}
}
