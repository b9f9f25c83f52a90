/*
 * Plays a looping hand-gesture demo once its popup becomes fully opaque, and stops it when the
 * user taps start. The property-change handler starts AnimateHand the first time the popup's
 * opacity reaches 1, guarded by _isStarted. The start handler fades and slides the explanation
 * popup away, hides it in the finished callback, and aborts the hand animation through the shared
 * key.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;

using AnimationHelper = WelneRel.Forms.Xaml.Animations;

namespace WelneRel.Forms.Views
{
    public partial class TrainingSession1View : Border
    {
        /// <summary>
        /// Set when the hand animation starts and never reset, so the demo starts only once per
        /// view instance.
        /// </summary>
        private bool _isStarted;
        private const string AnimationKey = "hand_gesture";

        public TrainingSession1View()
        {
            InitializeComponent();
        }

        void OnStartClicked(object sender, EventArgs e)
        {
            // Ignores further taps while the hide animation is still running.
            if (AnimationExtensions.AnimationIsRunning(_explanation, "hide_popup"))
                return;

            var animation = new Animation();
            animation.Add(0, 1, new Animation((v, x) => _explanation.Opacity = x, 1, 0, Easing.CubicOut, null));
            animation.Add(0, 1, new Animation((v, x) => _explanation.TranslationY = x, 0, 30, Easing.CubicOut, null));
            // Runs at 16 ms per frame for 500 ms, and the finished callback clears IsVisible
            // whatever its flag says.
            animation.Commit(_explanation, "hide_popup", 16, 500, null, (v, x, finished) => _explanation.IsVisible = false, null);

            AnimationExtensions.AbortAnimation(_hand, AnimationKey);
        }

        void OnPopupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.OpacityProperty.PropertyName)
            {
                var popup = sender as View;
                // Needs opacity to equal 1 within double.Epsilon, so a popup that stops just short
                // of 1 never starts the demo.
                if (_isStarted == false && Math.Abs(popup.Opacity - 1) < double.Epsilon)
                {
                    _isStarted = true;
                    AnimateHand();
                }

            }
        }

        void AnimateHand()
        {
            var initialTX = _hand.TranslationX;
            var initialTY = _hand.TranslationY;
            var finalTX = _circle1.TranslationX + _hand.WidthRequest / 2;
            var finalTY = _circle1.TranslationY + _circle1.HeightRequest / 2;
            var rangeX = finalTX - initialTX;
            var rangeY = finalTY - initialTY;

            var circles = new[] { _circle1, _circle2, _circle3 };

            // One 2500 ms cycle is split into fractions: 0–0.1 fade in, 0.1–0.5 move, 0.5–0.7
            // press, where p=0.5 gives scale 0.8, and 0.9–1 fade out. The repeat callback returns
            // true, so the cycle loops until aborted.
            _hand.Animate(AnimationKey, (hand, x) =>
            {
                AnimationHelper.RunStep(0, 0.1, x, p => _hand.Opacity = p, null);
                AnimationHelper.RunStep(0.1, 0.5, x, p => { _hand.TranslationX = initialTX + rangeX * p; _hand.TranslationY = initialTY + rangeY * p; }, null);
                AnimationHelper.RunStep(0.5, 0.7, x, p => _hand.Scale = 1 - 0.2 * Math.Sin(Math.PI * p), Easing.Linear);

                for (int i = 0; i < circles.Length; i++)
                {
                    // Circle i starts at 0.5+0.07i, giving windows 0.5–0.7, 0.57–0.77 and
                    // 0.64–0.84, so the ripples are staggered.
                    double s = 0.5 + i * 0.07, e = s + 0.2;
                    var c = circles[i];
                    AnimationHelper.RunStep(s, e, x, p => c.Scale = 0.5 + 0.5 * p, Easing.SinIn);
                    AnimationHelper.RunStep(s, e, x, p => c.Opacity = 0.5 * Math.Sin(Math.PI * p), Easing.Linear);
                }

                AnimationHelper.RunStep(0.9, 1, x, p => _hand.Opacity = 1 - p, null);
            }, 0, 1, 16, 2500, null, (hand, v, finished) =>
            {
                // Puts the hand back at its start position after each cycle, so the next repeat
                // moves from the same place.
                _hand.TranslationX = initialTX;
                _hand.TranslationY = initialTY;
            },
            _ => true);
        }
    }
}
