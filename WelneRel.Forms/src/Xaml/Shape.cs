using Xamarin.Forms;
namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Supported shapes.
    /// </summary>
    public enum Shape { Circle , Diamond, Rectangle};
} // WelneRel.Forms.Xaml
