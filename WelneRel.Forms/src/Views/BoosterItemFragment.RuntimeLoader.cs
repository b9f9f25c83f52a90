/*
 * Builds this partial view's content at runtime from the XAML markup associated with its type.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class BoosterItemFragment : WelneRel.Forms.Xaml.MaskedContentView
    {
        void __InitComponentRuntime()
        {
            // Applies the XAML tied to BoosterItemFragment to this instance.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(BoosterItemFragment));
        }
    }
}
