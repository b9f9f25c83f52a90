using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The use (or buy and use) button of an item row. A click runs the button as usual, then
	/// bounces ViewToAnimate, the item's picture, and raises OnAnimationFinished.
	/// ItemsToUseCount is how many of the item the player has.
	/// </summary>
	public class BuyAndUseButton : Xaml.Button
	{
		public static readonly BindableProperty ItemsToUseCountProperty = BindableProperty.Create(nameof(ItemsToUseCount), typeof(int), typeof(BuyAndUseButton), 0);
		public static readonly BindableProperty ViewToAnimateProperty = BindableProperty.Create(nameof(ViewToAnimate), typeof(View), typeof(BuyAndUseButton), null);

		public event EventHandler OnAnimationFinished;

		public int ItemsToUseCount { get { return (int)GetValue(ItemsToUseCountProperty); } set { SetValue(ItemsToUseCountProperty, value); } }
		public View ViewToAnimate { get { return (View)GetValue(ViewToAnimateProperty); } set { SetValue(ViewToAnimateProperty, value); } }

		protected override async void OnButtonClicked(bool sound = true)
		{
			base.OnButtonClicked(sound);

			var view = ViewToAnimate;
			if (view != null)
			{
				await view.ScaleTo(1.3, 200, Easing.CubicOut);
				await view.ScaleTo(1, 200, Easing.CubicIn);
			}

			OnAnimationFinished?.Invoke(this, EventArgs.Empty);
		}
	}
}
