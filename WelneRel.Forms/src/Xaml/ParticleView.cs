/*
 * Adds small Image or BoxView children at the centre of this layout, slides each outwards while
 * fading it over ParticleLength, and removes it when both animations finish. GetAnimation starts
 * BurstCount particles at once on evenly spaced angles and completes with the last of them. A
 * device timer, started from OnParentSet or a BirthRate change, adds one particle at a random
 * angle on each tick until BirthRate drops to zero or the view loses its parent. EffectType only
 * bends the end point of each particle's path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Particle effects drawn with small views: RunAnimation or GetAnimation sends out one burst of
	/// Source images (or dots in Colors), and BirthRate > 0 keeps emitting that many a second while
	/// the view is shown. Confetti falls, smoke, dust and bubbles rise, the rest spread outwards.
	/// </summary>
	public class ParticleView : AbsoluteLayout
	{
		/// <summary>
		/// Angles in a burst are 2π/12 apart, so particle i leaves at i × 30 degrees.
		/// </summary>
		private const int BurstCount = 12;
		private const uint ParticleLength = 900;

		public static readonly BindableProperty EffectTypeProperty = BindableProperty.Create(nameof(EffectType), typeof(ParticleEffectType), typeof(ParticleView), ParticleEffectType.Dots);
		public static readonly BindableProperty BirthRateProperty = BindableProperty.Create(nameof(BirthRate), typeof(double), typeof(ParticleView), 0d, propertyChanged: (b, o, n) => ((ParticleView)b).StartEmitting());
		public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(ParticleView), null);
		public static readonly BindableProperty ColorsProperty = BindableProperty.Create(nameof(Colors), typeof(IList<Color>), typeof(ParticleView), null);

		private readonly Random _random = new Random();
		/// <summary>
		/// Set while a timer runs, so a later BirthRate change or reparenting does not start a
		/// second one; the timer's own tick clears it when the timer stops.
		/// </summary>
		private bool _emitting;

		public ParticleView()
		{
			// Particles must not take taps meant for the views below them.
			InputTransparent = true;
		}

		public ParticleEffectType EffectType { get { return (ParticleEffectType)GetValue(EffectTypeProperty); } set { SetValue(EffectTypeProperty, value); } }
		public double BirthRate { get { return (double)GetValue(BirthRateProperty); } set { SetValue(BirthRateProperty, value); } }
		public ImageSource Source { get { return (ImageSource)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
		public IList<Color> Colors { get { return (IList<Color>)GetValue(ColorsProperty); } set { SetValue(ColorsProperty, value); } }

		/// <summary>
		/// One burst; the task ends when its last particle has faded.
		/// </summary>
		public Task GetAnimation()
		{
			return Task.WhenAll(Enumerable.Range(0, BurstCount).Select(i => Emit(i * 2 * Math.PI / BurstCount)));
		}

		public async void RunAnimation()
		{
			await GetAnimation();
		}

		protected override void OnParentSet()
		{
			base.OnParentSet();
			StartEmitting();
		}

		private void StartEmitting()
		{
			if (_emitting || BirthRate <= 0 || Parent == null)
				return;

			_emitting = true;
			// The interval is fixed when the timer starts; e.g. BirthRate 4 gives a tick every 250
			// ms. A BirthRate change while the timer runs only acts through the check in the tick.
			Device.StartTimer(TimeSpan.FromMilliseconds(1000 / BirthRate), () =>
			{
				// Returning false ends the timer. A hidden view keeps ticking but emits nothing.
				_emitting = BirthRate > 0 && Parent != null;
				if (_emitting && IsVisible)
					_ = Emit(_random.NextDouble() * 2 * Math.PI);
				return _emitting;
			});
		}

		private async Task Emit(double angle)
		{
			var size = ResolutionExtensions.Scale(8);
			var colors = Colors;
			View particle = Source != null
				? new Image { Source = Source, WidthRequest = size * 2, HeightRequest = size * 2 }
				: (View)new BoxView { Color = colors != null && colors.Count > 0 ? colors[_random.Next(colors.Count)] : Color.White, CornerRadius = size / 2, WidthRequest = size, HeightRequest = size };

			// Proportional position 0.5, 0.5 centres the auto-sized particle in the layout.
			SetLayoutBounds(particle, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			SetLayoutFlags(particle, AbsoluteLayoutFlags.PositionProportional);
			Children.Add(particle);

			// Travel is 40 to 79 design units. Confetti always ends below the centre, by one to
			// two times that distance. Smoke, dust and bubbles end above it, by at least half of
			// it. E.g. angle 0 and distance 50 give (50, 0) for dots but (50, 50) for confetti.
			var distance = ResolutionExtensions.Scale(40 + _random.Next(40));
			double x = Math.Cos(angle) * distance, y = Math.Sin(angle) * distance;
			switch (EffectType)
			{
				case ParticleEffectType.Confetti:
					y = Math.Abs(y) + distance;
					break;
				case ParticleEffectType.Smoke:
				case ParticleEffectType.Dust:
				case ParticleEffectType.Bubbles:
					y = -Math.Abs(y) - distance / 2;
					break;
			}

			await Task.WhenAll(particle.TranslateTo(x, y, ParticleLength, Easing.CubicOut), particle.FadeTo(0, ParticleLength, Easing.CubicIn));
			// The particle is removed only after both animations finish, so children never pile up
			// beyond what is in flight.
			Children.Remove(particle);
		}
	}
}
