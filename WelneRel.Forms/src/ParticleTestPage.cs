using System;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// A particle view and one button per effect, each sending out a burst of that effect.
	/// </summary>
	public class ParticleTestPage : ContentPage
	{
		public ParticleTestPage()
		{
			Title = "Particles";
			BackgroundColor = Color.Black;

			var particles = new ParticleView { HeightRequest = 200, Colors = new[] { Color.Yellow, Color.Orange, Color.White } };
			var buttons = new FlexLayout { Wrap = FlexWrap.Wrap, JustifyContent = FlexJustify.Center };
			foreach (ParticleEffectType effect in Enum.GetValues(typeof(ParticleEffectType)))
			{
				var button = new Xamarin.Forms.Button { Text = effect.ToString(), Margin = 4 };
				button.Clicked += (sender, e) =>
				{
					particles.EffectType = effect;
					particles.RunAnimation();
				};
				buttons.Children.Add(button);
			}

			Content = new StackLayout { Children = { particles, buttons } };
		}
	}
}
