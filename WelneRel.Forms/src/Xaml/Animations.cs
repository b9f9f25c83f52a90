/*
 * Drives view animations through attached properties. Changing Animation aborts the view's
 * animation under one shared key. Unless the new value is null or None, it waits the delay, checks
 * that the value was not replaced meanwhile, and runs Run on the main thread. Run chooses by flag:
 * Custom defers to the view, looping flags build a cycle that repeats while GetRepeat is true, and
 * the rest tween toward rest values and report completion. Every animation is committed under
 * CustomAnimationKey, so any new value or AbortAnimations cancels whatever is running.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Attached animations. Setting Animation starts it after Delay (plus a random part of
	/// DelayRange) and setting null stops it. One-shot types animate from the view's current
	/// opacity, scale and translation to their resting values; Pulse, Shake, Spin and Blink loop
	/// while Repeat is true, resting IdleLength between rounds. Custom hands over to
	/// ICustomAnimation. A view that is IAnimationComplete hears when a one-shot animation ends.
	/// </summary>
	public static class Animations
	{
		/// <summary>
		/// The one key every animation here uses, so starting or aborting one always replaces the
		/// other.
		/// </summary>
		public const string CustomAnimationKey = "WelneRelAnimation";

		/// <summary>
		/// Nullable, so clearing the value to null stops the view's animation.
		/// </summary>
		public static readonly BindableProperty AnimationProperty = BindableProperty.CreateAttached("Animation", typeof(AnimationType?), typeof(Animations), null, propertyChanged: OnAnimationChanged);
		public static readonly BindableProperty DelayProperty = BindableProperty.CreateAttached("Delay", typeof(int), typeof(Animations), 0);
		public static readonly BindableProperty DelayRangeProperty = BindableProperty.CreateAttached("DelayRange", typeof(int), typeof(Animations), 0);
		public static readonly BindableProperty LengthProperty = BindableProperty.CreateAttached("Length", typeof(int), typeof(Animations), 500);
		public static readonly BindableProperty EasingProperty = BindableProperty.CreateAttached("Easing", typeof(Easing), typeof(Animations), Easing.CubicOut);
		/// <summary>
		/// Read again at the end of every loop round, so setting it false stops a looping animation
		/// after its current round.
		/// </summary>
		public static readonly BindableProperty RepeatProperty = BindableProperty.CreateAttached("Repeat", typeof(bool), typeof(Animations), true);
		/// <summary>
		/// Rest time appended to each loop round. It is not used by one-shot animations.
		/// </summary>
		public static readonly BindableProperty IdleLengthProperty = BindableProperty.CreateAttached("IdleLength", typeof(int), typeof(Animations), 0);

		/// <summary>
		/// Overshoots and settles, like a spring.
		/// </summary>
		public static readonly Easing Elastic = new Easing(x => 1 - Math.Cos(x * Math.PI * 4.5) * Math.Exp(-6 * x));

		/// <summary>
		/// One shared instance, so views that start together still get different random delays.
		/// </summary>
		private static readonly Random _random = new Random();

		public static AnimationType? GetAnimation(BindableObject view) => (AnimationType?)view.GetValue(AnimationProperty);
		public static void SetAnimation(BindableObject view, AnimationType? value) => view.SetValue(AnimationProperty, value);
		public static int GetDelay(BindableObject view) => (int)view.GetValue(DelayProperty);
		public static void SetDelay(BindableObject view, int value) => view.SetValue(DelayProperty, value);
		public static int GetDelayRange(BindableObject view) => (int)view.GetValue(DelayRangeProperty);
		public static void SetDelayRange(BindableObject view, int value) => view.SetValue(DelayRangeProperty, value);
		public static int GetLength(BindableObject view) => (int)view.GetValue(LengthProperty);
		public static void SetLength(BindableObject view, int value) => view.SetValue(LengthProperty, value);
		public static Easing GetEasing(BindableObject view) => (Easing)view.GetValue(EasingProperty);
		public static void SetEasing(BindableObject view, Easing value) => view.SetValue(EasingProperty, value);
		public static bool GetRepeat(BindableObject view) => (bool)view.GetValue(RepeatProperty);
		public static void SetRepeat(BindableObject view, bool value) => view.SetValue(RepeatProperty, value);
		public static int GetIdleLength(BindableObject view) => (int)view.GetValue(IdleLengthProperty);
		public static void SetIdleLength(BindableObject view, int value) => view.SetValue(IdleLengthProperty, value);

		/// <summary>
		/// One step of a keyframe timeline: inside [start, end] the action gets the eased progress,
		/// after end it gets 1, before start nothing.
		/// </summary>
		public static void RunStep(double start, double end, double x, Action<double> step, Easing easing = null)
		{
			// Before start the step is not called at all, so its target keeps its current value.
			if (x < start)
				return;

			// With start 0.2, end 0.6 and x 0.4, p is 0.5. When end is at or before start, p is 1,
			// which avoids dividing by zero.
			var p = x >= end || end <= start ? 1 : (x - start) / (end - start);
			step(easing != null ? easing.Ease(p) : p);
		}

		public static void AbortAnimations(VisualElement view)
		{
			// Only animations under CustomAnimationKey stop. Other keys on the view, such as a
			// progress tween, keep running.
			view.AbortAnimation(CustomAnimationKey);
		}

		/// <summary>
		/// The outermost ancestor (or the element itself) in an unbroken chain of T.
		/// </summary>
		public static T GetSuperParent<T>(Element element) where T : Element
		{
			// For a Grid inside a Grid inside a Page, with T as Grid, the result is the outer
			// Grid. A non-T element yields null.
			var result = element as T;
			for (var parent = element?.Parent as T; parent != null; parent = parent.Parent as T)
				result = parent;
			return result;
		}

		private static async void OnAnimationChanged(BindableObject bindable, object oldValue, object newValue)
		{
			// Non-visual elements cannot be animated and are ignored.
			var view = bindable as VisualElement;
			if (view == null)
				return;

			// Aborts before testing the new value, so setting null or None stops the running
			// animation.
			AbortAnimations(view);
			var type = (AnimationType?)newValue;
			if (type == null || type == AnimationType.None)
				return;

			// With Delay 200 and DelayRange 100, the wait is 200 to 299 ms, because Next(100)
			// returns 0 to 99.
			var delay = GetDelay(view) + (GetDelayRange(view) > 0 ? _random.Next(GetDelayRange(view)) : 0);
			if (delay > 0)
				await Task.Delay(delay);

			// A newer value set during the delay wins.
			if (GetAnimation(view) != type)
				return;

			// Run touches view properties, so it is sent to the main thread after the await.
			Device.BeginInvokeOnMainThread(() => Run(view, type.Value));
		}

		private static void Run(VisualElement view, AnimationType type)
		{
			// Custom outranks every other flag. A view that is not ICustomAnimation does nothing.
			if (type.HasFlag(AnimationType.Custom))
			{
				(view as ICustomAnimation)?.RunAnimation();
				return;
			}

			// Clamped to at least 1 ms, which keeps the duration positive.
			var length = (uint)Math.Max(1, GetLength(view));
			var easing = GetEasing(view);
			var animation = new Animation();

			// Any looping flag selects this branch, and the one-shot flags set alongside it are
			// then ignored.
			if (type.HasFlag(AnimationType.Pulse) || type.HasFlag(AnimationType.Shake) || type.HasFlag(AnimationType.Spin) || type.HasFlag(AnimationType.Blink))
			{
				var idle = Math.Max(0, GetIdleLength(view));
				// With length 500 and IdleLength 500, part is 0.5 and a round lasts 1000 ms. The
				// motion fills the first half and the view rests for the second.
				var part = (double)length / (length + idle);
				if (type.HasFlag(AnimationType.Pulse))
					animation.Add(0, part, new Animation(x => view.Scale = 1 + 0.1 * Math.Sin(x * Math.PI)));
				if (type.HasFlag(AnimationType.Shake))
					animation.Add(0, part, new Animation(x => view.TranslationX = 10 * Math.Sin(x * Math.PI * 4) * (1 - x)));
				if (type.HasFlag(AnimationType.Spin))
					animation.Add(0, part, new Animation(v => view.Rotation = v, 0, 360));
				if (type.HasFlag(AnimationType.Blink))
					animation.Add(0, part, new Animation(x => view.Opacity = Math.Abs(Math.Cos(x * Math.PI))));
				// The Easing property is not applied and no finished callback is given, so
				// IAnimationComplete is never told about looping types.
				animation.Commit(view, CustomAnimationKey, 16, length + (uint)idle, null, null, () => GetRepeat(view));
				return;
			}

			// Gone fades to 0 and outranks the fade-in flags.
			if (type.HasFlag(AnimationType.Gone))
			{
				// Start values are read now, so a view already at rest shows no visible change.
				animation.Add(0, 1, new Animation(v => view.Opacity = v, view.Opacity, 0, easing));
			}
			else if (type.HasFlag(AnimationType.Appear) || type.HasFlag(AnimationType.FadeIn) || type.HasFlag(AnimationType.Drop))
			{
				animation.Add(0, 1, new Animation(v => view.Opacity = v, view.Opacity, 1, easing));
			}

			// Appear combines the fade with scale and both translations back to rest.
			if (type.HasFlag(AnimationType.Appear) || type.HasFlag(AnimationType.Scale))
				animation.Add(0, 1, new Animation(v => view.Scale = v, view.Scale, 1, easing));
			if (type.HasFlag(AnimationType.Appear) || type.HasFlag(AnimationType.TranslateX))
				animation.Add(0, 1, new Animation(v => view.TranslationX = v, view.TranslationX, 0, easing));
			if (type.HasFlag(AnimationType.Appear) || type.HasFlag(AnimationType.TranslateY))
				animation.Add(0, 1, new Animation(v => view.TranslationY = v, view.TranslationY, 0, easing));
			if (type.HasFlag(AnimationType.Drop))
				animation.Add(0, 1, new Animation(v => view.TranslationY = v, ResolutionExtensions.Scale(-50), 0, Easing.BounceOut));

			animation.Commit(view, CustomAnimationKey, 16, length, finished: (v, cancelled) =>
			{
				// Aborting a one-shot animation passes cancelled as true, so the view hears only
				// about natural ends.
				if (!cancelled)
					(view as IAnimationComplete)?.OnAnimationComplete();
			});
		}
	}
}
