/*
 * Backs a XAML-defined stack layout; its constructor loads the child views from that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HealthCoachFragment : StackLayout
    {
        public HealthCoachFragment() => InitializeComponent();
    }
}
