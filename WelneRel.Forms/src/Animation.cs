using System;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// Xamarin's Animation whose callback may also take the animation itself, as in
	/// new Animation((animation, value) => ...). Everything else is Xamarin's.
	/// </summary>
	public class Animation : Xamarin.Forms.Animation
	{
		public Animation()
		{
		}

		public Animation(Action<double> callback, double start = 0, double end = 1, Easing easing = null, System.Action finished = null)
			: base(callback, start, end, easing, finished)
		{
		}

		public Animation(Action<Animation, double> callback, double start = 0, double end = 1, Easing easing = null, System.Action finished = null)
			: this(new Holder(), callback, start, end, easing, finished)
		{
		}

		private Animation(Holder holder, Action<Animation, double> callback, double start, double end, Easing easing, System.Action finished)
			: base(value => callback(holder.Animation, value), start, end, easing, finished)
		{
			holder.Animation = this;
		}

		private class Holder
		{
			public Animation Animation;
		}
	}
}
