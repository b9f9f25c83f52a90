/*
 * Replaces the default ScrollView renderer on Android so that scrollbars stay off: whenever any
 * property of the rendered element changes, it turns off the vertical scrollbar on itself and the
 * horizontal one on its first child.
 */
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WelneRel.Forms.Droid;

[assembly: ExportRenderer(typeof(ScrollView), typeof(CustomScrollViewRenderer))]

namespace WelneRel.Forms.Droid
{
    public class CustomScrollViewRenderer : ScrollViewRenderer
    {
        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            // Unhooking the old element lets the renderer be reused without the old element still
            // calling ElementPropertyChanged.
            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= ElementPropertyChanged;
            }

            if (e.NewElement != null)
            {
                e.NewElement.PropertyChanged += ElementPropertyChanged;
            }
        }

        private void ElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // remove the scrollbars!
            if (Element != null && ChildCount > 0)
            {
                // The chained assignment sets this renderer's VerticalScrollBarEnabled to false
                // and then gives that same false to the child's HorizontalScrollBarEnabled.
                GetChildAt(0).HorizontalScrollBarEnabled = VerticalScrollBarEnabled = false;
            }
        }
    }
}
