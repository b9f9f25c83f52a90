/*
 * StackLayout view whose children come from its paired XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelneRel.Forms.Xaml;
using static WelneRel.Forms.Xaml.Theme;

namespace WelneRel.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class YouLostView : StackLayout
    {
        public YouLostView()
        {
            // Builds the XAML-declared children, which do not exist before this call.
            InitializeComponent();
        }
    }
}
