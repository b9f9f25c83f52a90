/*
 * Renders a FameView with the standard visual element renderer, overriding layout only to run the
 * base layout.
 */
using Android.Content;

using Xamarin.Forms.Platform.Android;

namespace WelneRel.Forms.Droid
{
    public class ProfilerRenderer : VisualElementRenderer<WelneRel.Forms.Views.FameView>
    {
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            var element = Element;
        }
    }
}
