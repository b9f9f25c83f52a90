/*
 * Runs a reaction-time game: a marker sweeps across the screen in a loop, and each button tap
 * scores a hit or miss against the screen centre. A hit raises the reaction image's opacity, and a
 * miss lowers it.
 */
using System;

using Xamarin.Forms;

namespace WelneRel.Forms
{
    public partial class ReactionTimePage : ContentPage
    {
        double _width;
        double _minOpacity = 0.3;

        public ReactionTimePage()
        {
            InitializeComponent();

            // The sweep runs past the page width by the marker's own width, and this half-point is
            // later used as the screen centre.
            _width = Application.Current.MainPage.Width + _hitMarker.WidthRequest;

            // TranslationX goes linearly from 0 to _width over 1000 ms at 16 ms steps, and the
            // final callback resets it to 0 and returns true so the sweep repeats.
            _hitMarker.Animate("Marker", (v, p) => { v.TranslationX = p; }, 0, _width, 16, 1000, Easing.Linear, null, v => { v.TranslationX = 0; return true; });
        }

        void ButtonClicked(object sender, EventArgs e)
        {
            var phoneCenter = _width / 2;

            // A hit is any marker position within one hit-zone width of the centre: with _width
            // 400 and a zone 50 wide, TranslationX 150 to 250 counts.
            if (phoneCenter >= _hitMarker.TranslationX - _hitZone.WidthRequest && phoneCenter <= _hitMarker.TranslationX + _hitZone.WidthRequest)
            {
                _reactionImage.Opacity += 0.1;

                // Reaching full opacity wraps back to the 0.3 floor.
                if (_reactionImage.Opacity == 1)
                {
                    _reactionImage.Opacity = 0.3;
                }
            }
            else
            {
                // A miss lowers the opacity by 0.1 but never below _minOpacity: 0.35 becomes 0.25,
                // which is raised to 0.3.
                var opacity = _reactionImage.Opacity - 0.1;
                if (opacity < _minOpacity)
                {
                    _reactionImage.Opacity = _minOpacity;
                }
                else
                {
                    _reactionImage.Opacity = opacity;
                }
            }
        }
    }
}
