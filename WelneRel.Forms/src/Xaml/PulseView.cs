using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A disc of Color that keeps growing out and fading from the centre while it is on screen.
	/// </summary>
	public class PulseView : BoxView
	{
		protected override void OnParentSet()
		{
			base.OnParentSet();

			if (Parent == null)
			{
				this.AbortAnimation("pulse");
				return;
			}

			this.Animate("pulse", v =>
			{
				Scale = 1 + v;
				Opacity = 1 - v;
			}, 0, 1, length: 1000, easing: Easing.CubicOut, repeat: () => Parent != null);
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			CornerRadius = new CornerRadius(System.Math.Min(width, height) / 2);
		}
	}
}
