using Android.Content;
using Android.Widget;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// The video surface of a VideoPlayerView. VideoPlayerRenderer sizes it to the window and stops
    /// it when it is touched.
    /// </summary>
    public class AndroidVideoPlayer : VideoView
    {
        public AndroidVideoPlayer(Context context, VideoPlayerView element) : base(context)
        {
        }
    }
}
