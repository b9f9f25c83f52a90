/*
 * Extends the standard label renderer to set the native letter spacing from a KerningLabel's
 * Kerning value. The spacing is applied once the element and the native TextView both exist, and
 * again whenever the kerning or the text changes.
 */
using System.ComponentModel;
using Android.OS;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidLabel = Android.Widget.TextView;
using FormsControl = Xamarin.Forms.Label;

namespace WelneRel.Forms.Droid
{
    public class KerningLabelRenderer : LabelRenderer
    {
        public KerningLabelRenderer()
        {
            AutoPackage = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<FormsControl> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null && Control != null)
            {
                SetKerning();
            }
        }

        private void SetKerning()
        {
            // The type pattern skips any element that is not a KerningLabel, leaving it as the
            // base renderer drew it.
            if (Element is KerningLabel le && Control != null)
            {
                Control.Text = le.Text;

                // LetterSpacing exists only from API level 21, so older devices show the text
                // without the spacing.
                if ((int)Build.VERSION.SdkInt >= 21)
                {
                    // LetterSpacing is measured in ems, and Kerning is divided by 10, so a Kerning
                    // of 1 gives 0.1 em.
                    Control.LetterSpacing = (float)(le.Kerning / 10.0);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == KerningLabel.KerningProperty.PropertyName
                || e.PropertyName == FormsControl.TextProperty.PropertyName)
            {
                SetKerning();
            }
        }
    }
}
