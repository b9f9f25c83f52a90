/*
 * Replaces a direct Value set with a tween. Each new AnimatedValue cancels any tween still running
 * and starts a new one. The new tween runs from the bar's current Value to the target, with cubic
 * in-out easing, over ValueAnimationLength milliseconds.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A progress bar that moves Value to each new AnimatedValue over ValueAnimationLength ms.
	/// </summary>
	public class AnimatedProgressBar : ProgressBar
	{
		private const string AnimationKey = "progress_value";

		public static readonly BindableProperty AnimatedValueProperty = BindableProperty.Create(nameof(AnimatedValue), typeof(double), typeof(AnimatedProgressBar), 0d, propertyChanged: OnAnimatedValueChanged);
		/// <summary>
		/// Defaults to 1000 ms. The length is read at the moment each tween starts.
		/// </summary>
		public static readonly BindableProperty ValueAnimationLengthProperty = BindableProperty.Create(nameof(ValueAnimationLength), typeof(int), typeof(AnimatedProgressBar), 1000);

		public double AnimatedValue { get { return (double)GetValue(AnimatedValueProperty); } set { SetValue(AnimatedValueProperty, value); } }
		public int ValueAnimationLength { get { return (int)GetValue(ValueAnimationLengthProperty); } set { SetValue(ValueAnimationLengthProperty, value); } }

		private static void OnAnimatedValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var bar = (AnimatedProgressBar)bindable;
			// Aborting first makes a new target start from the present position. For example, if
			// the bar is at 0.3 while heading to 0.8 and 0.5 arrives, it animates from 0.3 to 0.5.
			bar.AbortAnimation(AnimationKey);
			// Runs at 16 ms per frame. The animation setter writes Value directly, so Value never
			// triggers this callback again.
			bar.Animate(AnimationKey, v => bar.Value = v, bar.Value, (double)newValue, 16, (uint)bar.ValueAnimationLength, Easing.CubicInOut);
		}
	}
}
