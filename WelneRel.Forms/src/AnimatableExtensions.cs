using System;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// Xamarin's animation calls in the form whose callbacks also get the animated element, and
	/// whose finished callback gets the owner, the final value and whether it was cancelled.
	/// </summary>
	public static class AnimatableExtensions
	{
		public static void Animate<T>(this T self, string name, Action<T, double> callback, double start = 0, double end = 1, uint rate = 16, uint length = 250,
			Easing easing = null, Action<T, double, bool> finished = null, Func<T, bool> repeat = null) where T : IAnimatable
		{
			self.Animate(name, value => callback(self, value), start, end, rate, length, easing,
				(value, cancelled) => finished?.Invoke(self, value, cancelled),
				repeat == null ? (Func<bool>)null : () => repeat(self));
		}

		public static void Commit(this Xamarin.Forms.Animation animation, IAnimatable owner, string name, uint rate = 16, uint length = 250, Easing easing = null,
			Action<IAnimatable, double, bool> finished = null, Func<bool> repeat = null)
		{
			animation.Commit(owner, name, rate, length, easing, (value, cancelled) => finished?.Invoke(owner, value, cancelled), repeat);
		}
	}
}
