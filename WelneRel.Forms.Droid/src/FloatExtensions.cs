using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Scales design units by the registered resolution's scale factor, as ResolutionExtensions does
    /// for double and int, e.g. 2f.Scale().
    /// </summary>
    public static class FloatExtensions
    {
        public static float Scale(this float value)
        {
            return (float)((double)value).Scale();
        }
    }
}
