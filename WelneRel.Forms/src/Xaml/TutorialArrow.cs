/*
 * Shows the tutorial arrow image and, while it has a parent, runs an endless animation that sets
 * Rotation each frame and moves the arrow away from its resting offset and back. Setting the
 * parent starts the animation and clearing it stops it. The frame callback reads all four bindable
 * properties on every tick, so changes to them take effect without a restart.
 */
using System;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The tutorial pointer over a button: rotated by ArrowRotate, offset by ArrowTranslateX/Y, and
	/// bobbing ArrowTranslationRange along the direction it points.
	/// </summary>
	public class TutorialArrow : Image
	{
		/// <summary>
		/// AbortAnimation and Animate share this key, so a new parent replaces the running
		/// animation instead of adding a second one.
		/// </summary>
		private const string AnimationKey = "tutorial_arrow";

		public static readonly BindableProperty ArrowTranslateXProperty = BindableProperty.Create(nameof(ArrowTranslateX), typeof(double), typeof(TutorialArrow), 0d);
		public static readonly BindableProperty ArrowTranslateYProperty = BindableProperty.Create(nameof(ArrowTranslateY), typeof(double), typeof(TutorialArrow), 0d);
		public static readonly BindableProperty ArrowRotateProperty = BindableProperty.Create(nameof(ArrowRotate), typeof(double), typeof(TutorialArrow), 0d);
		public static readonly BindableProperty ArrowTranslationRangeProperty = BindableProperty.Create(nameof(ArrowTranslationRange), typeof(double), typeof(TutorialArrow), 10d);

		public TutorialArrow()
		{
			Source = "TutorialArrow";
			// Lets touches pass through to the control beneath the arrow.
			InputTransparent = true;
		}

		public double ArrowTranslateX { get { return (double)GetValue(ArrowTranslateXProperty); } set { SetValue(ArrowTranslateXProperty, value); } }
		public double ArrowTranslateY { get { return (double)GetValue(ArrowTranslateYProperty); } set { SetValue(ArrowTranslateYProperty, value); } }
		public double ArrowRotate { get { return (double)GetValue(ArrowRotateProperty); } set { SetValue(ArrowRotateProperty, value); } }
		public double ArrowTranslationRange { get { return (double)GetValue(ArrowTranslationRangeProperty); } set { SetValue(ArrowTranslationRangeProperty, value); } }

		protected override void OnParentSet()
		{
			base.OnParentSet();
			this.AbortAnimation(AnimationKey);
			if (Parent == null)
				return;

			// Unrotated the arrow points down, so it bobs along (sin, cos) of its rotation.
			this.Animate(AnimationKey, x =>
			{
				var angle = ArrowRotate * Math.PI / 180;
				// Each 800 ms cycle, ticking every 16 ms and repeating while Parent is set, traces
				// half a sine: the offset is 0 at x = 0, ArrowTranslationRange (10 by default) at
				// x = 0.5 and 0 again at x = 1, so the loop never jumps.
				var offset = ArrowTranslationRange * Math.Sin(x * Math.PI);
				Rotation = ArrowRotate;
				// With ArrowRotate 90, sin is 1 and cos is 0, so an offset of 10 moves X by -10
				// and leaves Y at ArrowTranslateY.
				TranslationX = ArrowTranslateX - Math.Sin(angle) * offset;
				TranslationY = ArrowTranslateY + Math.Cos(angle) * offset;
			}, 0, 1, 16, 800, Easing.SinInOut, null, () => Parent != null);
		}
	}
}
