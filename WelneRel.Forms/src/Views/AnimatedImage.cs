/*
 * Stacks a particle view under an image that starts invisible, and binds both to this view's own
 * Source and ParticleEffect properties. RunAnimation starts the particles and then fades the image
 * in.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// An image that appears in a burst of ParticleEffect particles when its custom animation runs.
	/// </summary>
	public class AnimatedImage : Grid, ICustomAnimation
	{
		public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(AnimatedImage), null);
		public static readonly BindableProperty ParticleEffectProperty = BindableProperty.Create(nameof(ParticleEffect), typeof(ParticleEffectType), typeof(AnimatedImage), ParticleEffectType.Dots);

		/// <summary>
		/// Opacity 0 keeps the image hidden until RunAnimation fades it in.
		/// </summary>
		private readonly Xaml.Image _image = new Xaml.Image { Opacity = 0 };
		private readonly ParticleView _particles = new ParticleView();

		public AnimatedImage()
		{
			_image.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(Source), source: this));
			_particles.SetBinding(ParticleView.EffectTypeProperty, new Binding(nameof(ParticleEffect), source: this));
			Children.Add(_particles);
			// The image is added after the particles, so it draws on top of them.
			Children.Add(_image);
		}

		public ImageSource Source
		{
			get { return (ImageSource)GetValue(SourceProperty); }
			set { SetValue(SourceProperty, value); }
		}

		public ParticleEffectType ParticleEffect
		{
			get { return (ParticleEffectType)GetValue(ParticleEffectProperty); }
			set { SetValue(ParticleEffectProperty, value); }
		}

		public async void RunAnimation()
		{
			_particles.RunAnimation();
			// The particle run is started first and is not awaited; the fade to full opacity takes
			// 500 ms.
			await _image.FadeTo(1, 500, Easing.CubicOut);
		}
	}
}
