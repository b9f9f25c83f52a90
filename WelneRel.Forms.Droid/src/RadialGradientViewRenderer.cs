/*
 * Renders the shared RadialGradientView element on Android as a native view whose background is a
 * radial GradientDrawable. The renderer creates the native view for the first element, reuses it
 * for later ones with new colours, and forwards StartColor and EndColor property changes. The
 * native view keeps the drawable's colours in step with its properties and sets the radius to half
 * its smaller side whenever its size changes.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

namespace WelneRel.Forms.Droid
{
    public class RadialGradientViewRenderer : ViewRenderer<WelneRel.Forms.Xaml.RadialGradientView, global::WelneRel.Forms.Droid.RadialGradientView>
    {
        public RadialGradientViewRenderer()
        {
            // With AutoPackage off, the base renderer does not add renderers for the element's
            // children; only the native gradient view is shown.
            AutoPackage = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WelneRel.Forms.Xaml.RadialGradientView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                // The first element creates the native view. When the renderer is reused, the
                // existing view keeps its drawable and just takes the new element's colours.
                if (Control == null)
                {
                    SetNativeControl(new WelneRel.Forms.Droid.RadialGradientView(Context, Element.StartColor.ToAndroid(), Element.EndColor.ToAndroid()));
                }
                else
                {
                    Control.UpdateColors(Element.StartColor.ToAndroid(), Element.EndColor.ToAndroid());
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Property changes can arrive before the native view exists or after the element is
            // detached, so they are ignored then.
            if (Element == null || Control == null)
            {
                return;
            }

            if (e.PropertyName == WelneRel.Forms.Xaml.RadialGradientView.StartColorProperty.PropertyName)
            {
                Control.StartColor = Element.StartColor.ToAndroid();
            }
            else if (e.PropertyName == WelneRel.Forms.Xaml.RadialGradientView.EndColorProperty.PropertyName)
            {
                Control.EndColor = Element.EndColor.ToAndroid();
            }
        }
    }

    public class RadialGradientView : AView
    {
        private Android.Graphics.Drawables.GradientDrawable _gradient;

        private Color _startColor;
        public Color StartColor
        {
            get
            {
                return _startColor;
            }
            set
            {
                // Each setter pushes the new value into the drawable straight away. Setting both
                // colours in turn therefore updates it twice, whereas UpdateColors updates it
                // once.
                _startColor = value;
                SetColors();
            }
        }

        private Color _endColor;
        public Color EndColor
        {
            get
            {
                return _endColor;
            }
            set
            {
                _endColor = value;
                SetColors();
            }
        }

        public RadialGradientView(Context context, Color startColor, Color endColor)
            : base(context)
        {
            // The fields are assigned directly because the setters call SetColors, which needs
            // _gradient, and _gradient is not created until CreateGradient runs.
            _startColor = startColor;
            _endColor = endColor;

            CreateGradient();
        }

        private void CreateGradient()
        {
            _gradient = new GradientDrawable(
                GradientDrawable.Orientation.TlBr,
                new[] { StartColor.ToArgb(), EndColor.ToArgb() }
            );
            _gradient.SetGradientType(GradientType.RadialGradient);
            Background = _gradient;
        }

        public void UpdateColors(Color startColor, Color endColor)
        {
            _startColor = startColor;
            _endColor = endColor;

            SetColors();
        }

        private void SetColors()
        {
            // GradientDrawable.SetColors exists only from API 16. Older versions rebuild the
            // drawable and set it as the background again.
            if ((int)Build.VERSION.SdkInt >= 16)
            {
                _gradient.SetColors(new[] { StartColor.ToArgb(), EndColor.ToArgb() });
            }
            else
            {
                CreateGradient();
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
            base.OnSizeChanged(w, h, oldw, oldh);

            // Integer halves of the width and height: for 300×200 the radius becomes min(150, 100)
            // = 100 px, so the circle fits the shorter side.
            int smaller = System.Math.Min(w / 2, h / 2);
            _gradient.SetGradientRadius(smaller);
		}
    }
}
