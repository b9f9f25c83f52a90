using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// The screen height in dp, and the scale from the design height to it.
    /// </summary>
    public class AndroidResolution : IResolution
    {
        public double GetHeight()
        {
            var metrics = Xamarin.Forms.Forms.Context.Resources.DisplayMetrics;
            return metrics.HeightPixels / metrics.Density;
        }

        public double GetScaleFactor()
        {
            return GetHeight() / DefaultResolution.DesignHeight;
        }
    }
}
