/*
 * Runs a popup's reveal sequence: when the box animation finishes the box opens, then the image,
 * name and count appear. A tap before the reveal finishes skips it by stopping animations and
 * forcing final values. A tap afterwards hides the popup, and a flag ignores repeat taps while
 * hiding is awaited.
 */
using System;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Forms.Xaml;
using Animations = WelneRel.Forms.Xaml.Animations;

namespace WelneRel.Forms.Views
{
    public partial class UseBoxView
    {
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
        /// <summary>
        /// Set when the reveal finishes or is skipped, so the appear animations run at most once.
        /// </summary>
        private bool _animationComplete;
        private bool _popUpHiding;

        public UseBoxView()
        {
            InitializeComponent();
        }

        private void OnShoeBoxAnimationComplete(object sender, EventArgs e)
        {
            if (!_animationComplete)
            {
                _shoeBoxView.Open(ShowItem);
            }
        }

        private void ShowItem()
        {
            if (!_animationComplete)
            {
                Animations.SetAnimation(_image, AnimationType.Appear);
                Animations.SetAnimation(_name, AnimationType.Appear);
                Animations.SetAnimation(_count, AnimationType.Appear);

                _animationComplete = true;
            }
        }

        private async void OnTapped(object sender, EventArgs e)
        {
            if (!_animationComplete)
            {
                _animationComplete = true;
                ResetControlsState();
            }
            else
            {
                if (_popUpHiding)
                {
                    return;
                }

                _popUpHiding = true;

                try
                {
                    // Stops further taps from reaching this handler while the popup hides.
                    GestureRecognizers.Remove(_tapRecognizer);
                    await _navigation.HidePopup();
                }
                finally
                {
                    // Runs even if hiding throws, clearing the guard and the backpack's Running
                    // flag.
                    BackpackView.Running = _popUpHiding = false;
                }
            }
        }

        private void ResetControlsState()
        {
            // Aborts animations first so running ones cannot overwrite the values set below.
            Animations.AbortAnimations(_shoeBoxView);
            _shoeBoxView.Scale = 1;
            _shoeBoxView.Opacity = 1;
            _shoeBoxView.TranslationY = 0;
            _shoeBoxView.OpenWithoutAnimation();

            _image.Opacity = 1;
            _name.Opacity = 1;
            _count.Opacity = 1;
            _count.Scale = 1;
        }
    }
}
