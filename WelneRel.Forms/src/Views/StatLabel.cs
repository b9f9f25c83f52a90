/*
 * Shows a number that animates toward each new Value. A Value change stops any running count and
 * starts a 1000 ms CubicOut count from the number on screen, redrawn about every 16 ms. Format
 * properties only redraw the current number. StringValue is converted and written to Value, so
 * both paths meet in CountTo. _shown holds the number last drawn, which is where counts and
 * redraws start from.
 */
using System;
using System.Globalization;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A number that counts to each new Value (or StringValue, a number given as text). The text is Value (and "/ValueMax" with ShowMax)
	/// through ValueConverter and StringFormat. A rise flashes IncrementColor and, with PlaySound,
	/// plays the counter sound.
	/// </summary>
	public class StatLabel : Label
	{
		private const string AnimationKey = "stat_count";
		private const uint CountLength = 1000;

		public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(StatLabel), 0d, propertyChanged: OnValueChanged);
		/// <summary>
		/// Writing Value from here raises OnValueChanged, so text input counts exactly like a
		/// direct Value change.
		/// </summary>
		public static readonly BindableProperty StringValueProperty = BindableProperty.Create(nameof(StringValue), typeof(string), typeof(StatLabel), null, propertyChanged: (b, o, n) => ((StatLabel)b).Value = n.ToDouble());
		public static readonly BindableProperty ValueMaxProperty = BindableProperty.Create(nameof(ValueMax), typeof(double), typeof(StatLabel), 0d, propertyChanged: OnFormatChanged);
		public static readonly BindableProperty ShowMaxProperty = BindableProperty.Create(nameof(ShowMax), typeof(bool), typeof(StatLabel), false, propertyChanged: OnFormatChanged);
		public static readonly BindableProperty ValueConverterProperty = BindableProperty.Create(nameof(ValueConverter), typeof(IValueConverter), typeof(StatLabel), null, propertyChanged: OnFormatChanged);
		public static readonly BindableProperty StringFormatProperty = BindableProperty.Create(nameof(StringFormat), typeof(string), typeof(StatLabel), null, propertyChanged: OnFormatChanged);
		public static readonly BindableProperty PlaySoundProperty = BindableProperty.Create(nameof(PlaySound), typeof(bool), typeof(StatLabel), false);
		public static readonly BindableProperty IncrementColorProperty = BindableProperty.Create(nameof(IncrementColor), typeof(Color), typeof(StatLabel), Color.Default);
		public static readonly BindableProperty SimpleAnimationProperty = BindableProperty.Create(nameof(SimpleAnimation), typeof(bool), typeof(StatLabel), false);
		public static readonly BindableProperty ParticleViewProperty = BindableProperty.Create(nameof(ParticleView), typeof(ParticleView), typeof(StatLabel), null);
		public static readonly BindableProperty DecrementTranslationYProperty = BindableProperty.Create(nameof(DecrementTranslationY), typeof(double), typeof(StatLabel), 0d);

		/// <summary>
		/// _shown can be a mid-count, unrounded value; _hasValue records whether any Value has
		/// arrived yet.
		/// </summary>
		private double _shown;
		private bool _hasValue;

		public StatLabel()
		{
			// Draws 0, through the converter and format, so the label has text before any Value
			// arrives; _hasValue stays false, so the first Value still appears at once.
			SetText(0);
		}

		public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
		public string StringValue { get { return (string)GetValue(StringValueProperty); } set { SetValue(StringValueProperty, value); } }
		public double ValueMax { get { return (double)GetValue(ValueMaxProperty); } set { SetValue(ValueMaxProperty, value); } }
		public bool ShowMax { get { return (bool)GetValue(ShowMaxProperty); } set { SetValue(ShowMaxProperty, value); } }
		public IValueConverter ValueConverter { get { return (IValueConverter)GetValue(ValueConverterProperty); } set { SetValue(ValueConverterProperty, value); } }
		public string StringFormat { get { return (string)GetValue(StringFormatProperty); } set { SetValue(StringFormatProperty, value); } }
		public bool PlaySound { get { return (bool)GetValue(PlaySoundProperty); } set { SetValue(PlaySoundProperty, value); } }
		public Color IncrementColor { get { return (Color)GetValue(IncrementColorProperty); } set { SetValue(IncrementColorProperty, value); } }
		public bool SimpleAnimation { get { return (bool)GetValue(SimpleAnimationProperty); } set { SetValue(SimpleAnimationProperty, value); } }
		public ParticleView ParticleView { get { return (ParticleView)GetValue(ParticleViewProperty); } set { SetValue(ParticleViewProperty, value); } }
		public double DecrementTranslationY { get { return (double)GetValue(DecrementTranslationYProperty); } set { SetValue(DecrementTranslationYProperty, value); } }

		private static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((StatLabel)bindable).CountTo((double)newValue);
		}

		private static void OnFormatChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var label = (StatLabel)bindable;
			// Redraws the shown number with the new format without starting a count; a running
			// count picks up the format on its next frame.
			label.SetText(label._shown);
		}

		/// <summary>
		/// The first value is shown at once (with SimpleAnimation it counts up from 0); later ones
		/// count from the number on screen.
		/// </summary>
		private void CountTo(double value)
		{
			// Stops any count still running before the new one reads _shown as its start.
			this.AbortAnimation(AnimationKey);
			if (!_hasValue)
			{
				_hasValue = true;
				// Without SimpleAnimation the first value skips the sound, flash, particles and
				// count. With it, a first value of 50 counts from _shown, which is 0 since the
				// constructor, so it is a rise.
				if (!SimpleAnimation)
				{
					SetText(value);
					return;
				}
			}

			var from = _shown;
			// Only a rise plays the counter sound and flashes the color; a fall counts silently.
			if (value > from)
			{
				if (PlaySound)
					ServiceContainer.Resolve<ISoundManager>().PlaySound(SoundFile.ScoreCounter);
				// Color.Default is the property's default, so the flash happens only when
				// IncrementColor has been set.
				if (IncrementColor != Color.Default)
					FlashIncrement();
			}

			// The particles burst where they stand on a rise, and DecrementTranslationY away on a fall.
			if (ParticleView != null && value != from)
			{
				ParticleView.TranslationY = value > from ? 0 : DecrementTranslationY;
				ParticleView.RunAnimation();
			}

			// Each frame draws from + (value - from) * x as x eases from 0 to 1; counting 10 to
			// 60, x = 0.5 draws 35. The finish callback draws the exact target whether the count
			// completed or was cancelled.
			this.Animate(AnimationKey, x => SetText(from + (value - from) * x), 0, 1, 16, CountLength, Easing.CubicOut, (x, cancelled) => SetText(value));
		}

		private async void FlashIncrement()
		{
			var color = TextColor;
			TextColor = IncrementColor;
			// The delay equals the count length, so the flash lasts about as long as the count.
			await System.Threading.Tasks.Task.Delay((int)CountLength);
			TextColor = color;
		}

		private void SetText(double value)
		{
			// _shown keeps the unrounded value so the next count starts exactly where this one
			// stood.
			_shown = value;
			// Math.Round rounds halves to even, so 2.5 shows as 2 and 3.5 as 4. ValueMax is not
			// rounded, so Format's long cast truncates it: 7.8 shows as 7.
			var text = Format(Math.Round(value));
			if (ShowMax)
				text += "/" + Format(ValueMax);
			// StringFormat wraps the whole text; for example "{0} pts" with ShowMax gives "12/20
			// pts".
			Text = string.IsNullOrEmpty(StringFormat) ? text : string.Format(StringFormat, text);
		}

		private string Format(double value)
		{
			var number = (long)value;
			// The converter receives a long, not the double. If there is no converter, or it
			// returns null, the long's own ToString is used.
			return ValueConverter?.Convert(number, typeof(string), null, CultureInfo.CurrentCulture)?.ToString() ?? number.ToString();
		}
	}
}
