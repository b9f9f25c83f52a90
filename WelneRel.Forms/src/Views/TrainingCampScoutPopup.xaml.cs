/*
 * Runs a looping tutorial animation in a popup once OnAnimationComplete is called. A hand fades
 * in, moves onto circles centred over _peek, presses, ripples the circles while swapping the skill
 * panels, then releases and fades out. The cycle repeats every 3000 ms until the start button
 * aborts it by AnimationKey and hides the popup.
 */
using System;
using WelneRel.Core;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class TrainingCampScoutPopup : IAnimationComplete
	{
		private const string AnimationKey = "hand_gesture";

		public event EventHandler AnimationComplete;

		private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public TrainingCampScoutPopup()
		{
			InitializeComponent();
		}

		private async void OnStartClicked(object sender, EventArgs e)
		{
			// The repeat callback always returns true, so aborting by this key is what stops the
			// loop before the popup closes.
			_hand.AbortAnimation(AnimationKey);
			
			await _navigation.HidePopup();
		}

		public void OnAnimationComplete()
		{
			var circles = new [] { _circle1, _circle2, _circle3 };
			foreach (var circle in circles)
			{
				// Every circle is centred on _peek using _circle1's requested size; e.g. a _peek
				// width of 100 and a circle width of 40 add 30 to _peek's X.
				circle.TranslationX = _peek.TranslationX + (_peek.Width - _circle1.WidthRequest) / 2;
				circle.TranslationY = _peek.TranslationY + (_peek.Height - _circle1.HeightRequest) / 2;
			}
			
			// The start and target positions are captured once, so the loop keeps reusing them
			// even if the layout changes later.
			var offsetX1 = _hand.TranslationX;
			var offsetY1 = _hand.TranslationY;

			var circleX = _circle1.TranslationX;
			var circleY = _circle1.TranslationY;
			const double CircleOffset = 3.4;
			var offsetX2 = circleX + _hand.WidthRequest / 2 - CircleOffset.Scale();
			var offsetY2 = circleY;

			var rangeX = offsetX2 - offsetX1;
			var rangeY = offsetY2 - offsetY1;
			
			_hand.Animate(AnimationKey, (v, x) =>
			{
				// Frame-0
				Animations.RunStep(0, 0.1, x, p => { v.Opacity = p; });
				
				// Frame-1 : Move arround
				Animations.RunStep(0.1, 0.2, x, p =>
				{
					v.TranslationX = offsetX1 + rangeX * p;
					v.TranslationY = offsetY1 + rangeY * p;
				});
				
				// Frame-2 : Push
				Animations.RunStep(0.2, 0.3, x, p => { v.Scale = 1 - 0.2 * p; }, Easing.SinOut);
				
				// Frame-3 : Animate circular effect
				const double CircularAnimationLength = 0.1;
				for (var i = 0; i < circles.Length; ++i)
				{
					const int InitialDelay = 0;
					const double Offset = 0.2;
					
					var circle = circles[i];
					
					// Staggered start: circles 0, 1 and 2 begin at 0.2, 0.23 and 0.26 of the
					// cycle, each running 0.1 (300 ms).
					var start = InitialDelay + Offset + i * 0.03;
					var end = start + CircularAnimationLength;
					
					Animations.RunStep(start, end, x, p =>
					{
						// Final scales are 0.99, 0.66 and 0.33 for i = 0, 1, 2, nesting the
						// ripples.
						circle.Scale = (circles.Length - i) * 0.33 * p;
					}, Easing.SinOut);
					
					Animations.RunStep(start, end, x, p =>
					{
						circle.Opacity = 0.5 * p;
					}, Easing.SinOut);
				}

				// Frame-4 : Use "Peek" skill
				Animations.RunStep(0.2, 0.3, x, p =>
				{
					_opponentSkills.Opacity = p;
					_mySkills.Opacity = 1 - p;
				});
				
				// Frame-5 : Release, back to original pos
				Animations.RunStep(0.7, 0.8, x, p => { v.Scale = 0.8 + 0.2 * p; }, Easing.SinOut);

				// Frame-6 : canncel circular
				const double CircularCancelAnimationLength = 0.1;
				for (var i = 0; i < circles.Length; ++i)
				{
					const double InitialDelay = 0.7;
					const double Offset = 0;
					
					var circle = circles[i];
					
					var start = InitialDelay + Offset + i * 0.03;
					var end = start + CircularCancelAnimationLength;
					
					Animations.RunStep(start, end, x, p =>
					{
						// Grows each circle from its ripple scale to 0.99 while it fades, e.g. i =
						// 2 goes from 0.33 to 0.99.
						circle.Scale = (circles.Length - i) * 0.33 + 0.33 * i * p;
					}, Easing.SinOut);
					
					Animations.RunStep(start, end, x, p =>
					{
						circle.Opacity = 0.5 - 0.5 * p;
					}, Easing.SinOut);
				}
				
				Animations.RunStep(0.7, 0.8, x, p =>
				{
					_opponentSkills.Opacity = 1 - p;
					_mySkills.Opacity = p;
				});
				
				// Frame-7 : finish
				Animations.RunStep(0.9, 1, x, p => { v.Opacity = 1 - p; });
			}, 0, 1, length: 3000, easing: null, finished: (v, x, f) =>
			{
				// The hand is reset to its start position so the next repeat begins from there.
				v.TranslationX = offsetX1;
				v.TranslationY = offsetY1;
			}, repeat: v => true);
		}
	}
}
