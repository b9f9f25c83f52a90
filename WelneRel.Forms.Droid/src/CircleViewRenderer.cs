/*
 * Connects a cross-platform ShapeView to a native CircleView on Android. When an element is
 * attached, the renderer creates the native view if there is none yet and copies the stroke
 * colour, stroke width and fill colour to it. After that it copies only the property that changed.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;

using Xamarin.Forms.Platform.Android;

namespace WelneRel.Forms.Droid
{
    public class CircleViewRenderer : ViewRenderer<Xaml.ShapeView, CircleView>
    {
        public CircleViewRenderer()
        {
            AutoPackage = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xaml.ShapeView> e)
        {
            base.OnElementChanged(e);

            // Element is null when the renderer is being detached, and nothing is copied then.
            if (Element != null)
            {
                // Control survives element changes, so the native view is created on the first
                // attach only and later attaches just refresh its values.
                if (Control == null)
                {
                    SetNativeControl(new CircleView(Xamarin.Forms.Forms.Context));
                }

                SetBackgroundColor(Xamarin.Forms.Color.Transparent.ToAndroid());
                Control.StrokeColor = Element.StrokeColor.ToAndroid();
                // The cast truncates toward zero, so a stroke width of 2.9 becomes 2.
                Control.StrokeWidth = (int)Element.StrokeWidth;
                Control.FillColor = Element.FillColor.ToAndroid();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Changes can arrive before the native view exists or after detaching, and both are
            // ignored.
            if (Control == null || Element == null)
            {
                return;
            }

            if (e.PropertyName == Xaml.ShapeView.StrokeWidthProperty.PropertyName)
            {
                Control.StrokeWidth = (int)Element.StrokeWidth;
            }
            else if (e.PropertyName == Xaml.ShapeView.StrokeColorProperty.PropertyName)
            {
                Control.StrokeColor = Element.StrokeColor.ToAndroid();
            }
            else if (e.PropertyName == Xaml.ShapeView.FillColorProperty.PropertyName)
            {
                Control.FillColor = Element.FillColor.ToAndroid();
            }
        }
    }
}
