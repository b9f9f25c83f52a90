using System;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A radial glow from StartColor at the centre to EndColor at the edge. With a
	/// StartColorFunction the start colour follows it from 0 to 1 over Animations.Length, again and
	/// again while the view is shown.
	/// </summary>
	public class BeaconView : View
	{
		private const string AnimationKey = "beacon";

		public static readonly BindableProperty StartColorProperty = BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(BeaconView), Color.White);
		public static readonly BindableProperty EndColorProperty = BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(BeaconView), Color.Transparent);

		public Color StartColor
		{
			get { return (Color)GetValue(StartColorProperty); }
			set { SetValue(StartColorProperty, value); }
		}

		public Color EndColor
		{
			get { return (Color)GetValue(EndColorProperty); }
			set { SetValue(EndColorProperty, value); }
		}

		public Func<double, Color> StartColorFunction { get; set; }

		protected override void OnParentSet()
		{
			base.OnParentSet();

			if (Parent == null || StartColorFunction == null)
			{
				this.AbortAnimation(AnimationKey);
				return;
			}

			this.Animate(AnimationKey, v => StartColor = StartColorFunction(v), length: (uint)Animations.GetLength(this), repeat: () => true);
		}
	}
}
