/*
 * Drives a spinner in which two images circle a common centre on a repeating animation. The loop
 * starts when IsVisible turns true and is aborted when it turns false. A view detached from its
 * parent mid-spin is paused, and the flag restarts it on reattach if it is still visible. Each
 * parent change also clears the shadow border when ShowShadow is false.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
    public partial class CircleSpinnerView : Grid
    {
        private const int SpinnerAnimationLength = 4000;
        private const string SpinnerAnimationKey = "spinner_animation";
        /// <summary>
        /// True only after OnParentSet aborted a running loop because Parent became null, so a
        /// spinner that was never started is not started on reattach.
        /// </summary>
        private bool _spinnerPausedWithoutParent;

        public static readonly BindableProperty ShowShadowProperty = BindableProperty.Create("ShowShadow", typeof(bool), typeof(CircleSpinnerView), true, BindingMode.OneWay);
        public bool ShowShadow
        {
            get
            {
                return (bool)GetValue(ShowShadowProperty);
            }
            set
            {
                SetValue(ShowShadowProperty, value);
            }
        }

        public CircleSpinnerView()
        {
            InitializeComponent();
            if (Device.OS == TargetPlatform.Android)
            {
                GestureRecognizers.Add(new TapGestureRecognizer());
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The running check keeps a repeated IsVisible notification from starting a second
            // loop under the same key.
            if (propertyName == IsVisibleProperty.PropertyName && IsVisible && !this.AnimationIsRunning(SpinnerAnimationKey))
            {
                AnimateSpinner();
            }
            else if (propertyName == IsVisibleProperty.PropertyName && !IsVisible)
            {
                this.AbortAnimation(SpinnerAnimationKey);
            }
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // A loop is only paused here if it was running; a hidden spinner detached from its
            // parent stays stopped when reattached.
            if (Parent == null && this.AnimationIsRunning(SpinnerAnimationKey))
            {
                this.AbortAnimation(SpinnerAnimationKey);
                _spinnerPausedWithoutParent = true;
            }
            else if (Parent != null && _spinnerPausedWithoutParent)
            {
                _spinnerPausedWithoutParent = false;
                if (IsVisible && !this.AnimationIsRunning(SpinnerAnimationKey))
                {
                    AnimateSpinner();
                }
            }
            // This runs on detach as well as attach and only ever clears the border, so setting
            // ShowShadow back to true later does not restore it.
            if (!ShowShadow)
            {
                _shadowBorder.BackgroundColor = Color.Transparent;
                _shadowBorder.BorderColor = Color.Transparent;
                _shadowBorder.Margin = default(Thickness);
            }
        }

        /// <summary>
        /// One loop runs xy from 0 to 2π over 4000 ms and repeats until the spinner is hidden or
        /// removed from its parent. The first dot makes one turn per loop and the second makes
        /// two. The second is mirrored in X, so it starts opposite (-r, 0 against r, 0) and turns
        /// the other way.
        /// </summary>
        private void AnimateSpinner()
        {
            // The radius is read once per start, so with a WidthRequest of 100 both images move
            // within ±50 until the loop is restarted.
            double orbitRadius = _borderOrbit.WidthRequest / 2;
            this.Animate(SpinnerAnimationKey, (v, xy) =>
            {
                // At xy = π/2 the first image is at (0, r), while the second, at angle π, is at
                // (r, 0).
                v._firstPlanetImage.TranslationY = Math.Sin(xy) * orbitRadius;
                v._firstPlanetImage.TranslationX = Math.Cos(xy) * orbitRadius;
                v._secondPlanetImage.TranslationY = Math.Sin(xy * 2) * orbitRadius;
                v._secondPlanetImage.TranslationX = -Math.Cos(xy * 2) * orbitRadius;
            }, 0, Math.PI * 2, 16, SpinnerAnimationLength, null, null, _ => true);
        }
    }
}
