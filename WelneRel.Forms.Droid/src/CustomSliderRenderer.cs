/*
 * Replaces the default Slider renderer on Android and gives each new slider the app's own track
 * and thumb drawables.
 */
using Android.Content;
using WelneRel.Forms.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Slider), typeof(CustomSliderRenderer))]
namespace WelneRel.Forms.Droid
{
    public class CustomSliderRenderer : SliderRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                // Control is created inside base.OnElementChanged, so this check must come after
                // that call; if there is no native control, nothing is styled.
                if (Control != null)
                {
                    Control.ProgressDrawable = Context.GetDrawable(Resource.Drawable.progress);
                    Control.SetThumb(Context.GetDrawable(Resource.Drawable.thumb));
                }
            }
        }
    }
}
