/*
 * Builds this view's contents at runtime from the XAML markup associated with its type.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class ClosetDetailsView : Border
    {
        void __InitComponentRuntime()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ClosetDetailsView));
        }
    }
}
