/*
 * Builds this view's content at runtime by parsing the XAML associated with its type onto this
 * instance.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class HealthRestBoostListFragment : Xaml.MaskedContentView
    {
        void __InitComponentRuntime()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(HealthRestBoostListFragment));
        }
    }
}
