/*
 * Plays a looping hand-gesture tutorial inside a popup. When the entrance animation completes,
 * three circles are placed under the skill icon. A 4-second animation then moves the hand onto the
 * skill, pulses the circles, and drags hand, circles and skill toward the slot. It then releases,
 * fades the hand, and fades the skill back in at its start. The start button aborts the loop
 * through the shared key and hides the popup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views {
	public partial class TrainingCampSkillPopup : Border, IAnimationComplete {
		private const string AnimationKey = "hand_gesture";
		public event EventHandler AnimationComplete;
		private readonly NavigationService _navigation = WelneRel.Core.ServiceContainer.Resolve<NavigationService>();
		public TrainingCampSkillPopup() {
			this.InitializeComponent();
		}
		private async void OnStartClicked(System.Object sender, EventArgs e){
			// Aborting first stops the repeating animation, which would otherwise restart every
			// 4000 ms.
			_hand.AbortAnimation(AnimationKey);
			await _navigation.HidePopup();
		}
		
		public void OnAnimationComplete(){
			var circles = new ShapeView[]{ _circle1, _circle2, _circle3 };
			var ix1 = _skill.TranslationX;
			var iy1 = _skill.TranslationY;
			foreach(var circle_ in circles){
				circle_.TranslationX = ix1;
				// The grid and stack Y offsets plus a 20-unit scaled margin are added so the
				// circles line up under the skill.
				circle_.TranslationY = iy1 + _skillGrid.Y + _stack.Y + 20.Scale();
			}
			var tx1 = _hand.TranslationX;
			var ty1 = _hand.TranslationY;
			var tx2 = _circle1.TranslationX + _hand.WidthRequest / 2 - 3.4.Scale();
			var ty2 = _circle1.TranslationY + _circle1.HeightRequest / 2 - 4.1.Scale();
			var rangeX = tx2 - tx1;
			var rangeY = ty2 - ty1;
			var cx1 = _circle1.TranslationX;
			var cy1 = _circle1.TranslationY;
			// The drag ends at X translation 0 and at the slot's Y below the stack.
			var cx2 = 0;
			var cy2 = _stack.Y + _slot.Y + 15.Scale();
			var cRangeX = cx2 - cx1;
			var cRangeY = cy2 - cy1;
			// Progress x runs from 0 to 1 over 4000 ms in 16 ms frames, and each RunStep covers
			// one window of it.
			_hand.Animate(AnimationKey, (v, x) => {
				Animations.RunStep(0, .05, x, p => v.Opacity = p);
				Animations.RunStep(.05, .25, x, p => {
					v.TranslationX = tx1 + rangeX * p;
					v.TranslationY = ty1 + rangeY * p;
				});
				Animations.RunStep(.25, .3, x, p => v.Scale = 1 - .2 * p, Xamarin.Forms.Easing.SinOut);
				for(int i = 0; i < circles.Length; ++i){
					var start = .25 + i * .01;
					var end = start + .05;
					var circle = circles[i];
					var index = i;
					// Staggered by .01, circle 0 grows to .99, circle 1 to .66 and circle 2 to
					// .33.
					Animations.RunStep(start, end, x, p => circle.Scale = (circles.Length - index) * .33 * p, Xamarin.Forms.Easing.SinOut);
					Animations.RunStep(start, end, x, p => circle.Opacity = .5 * p, Xamarin.Forms.Easing.SinOut);
				}
				Animations.RunStep(.4, .55, x, p => {
					var dx = cRangeX * p;
					var dy = cRangeY * p;
					v.TranslationX = tx2 + dx;
					v.TranslationY = ty2 + dy;
					foreach(var circle in circles) {
						circle.TranslationX = cx1 + dx;
						circle.TranslationY = cy1 + dy;
					}
					_skill.TranslationX = ix1 + dx;
					_skill.TranslationY = iy1 + dy;
				});
				Animations.RunStep(.6, .65, x, p => v.Scale = .8 + .2 * p, Xamarin.Forms.Easing.SinOut);
				for(int i = 0; i < circles.Length; ++i){
					var start = .6 + i * .01;
					var end = start + .05;
					var circle = circles[i];
					var index = i;
					// At p = 1, every circle reaches .99, because (3 - i) * .33 + .33 * i equals
					// .99, while fading to 0.
					Animations.RunStep(start, end, x, p => circle.Scale = (circles.Length - index) * .33 + .33 * index * p, Xamarin.Forms.Easing.SinOut);
					Animations.RunStep(start, end, x, p => circle.Opacity = .5 - .5 * p, Xamarin.Forms.Easing.SinOut);
				}
				Animations.RunStep(.7, .75, x, p => v.Opacity = 1 - p);
				Animations.RunStep(.85, .9, x, p => _skill.Opacity = 1 - p);
				Animations.RunStep(.9, .95, x, p => {
					_skill.TranslationX = ix1;
					_skill.TranslationY = iy1;
					_skill.Opacity = p;
				});
			}, 0, 1, 16, 4000, null, (v, x, f) => {
				v.TranslationX = tx1;
				v.TranslationY = ty1;
				foreach(var circle in circles) {
					circle.TranslationX = cx1;
					circle.TranslationY = cy1;
				}
			}, _ => true);
 		}
	}
}
