/*
 * Page set as the app's main page. Its content comes from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms
{
    public partial class DottedLinePage : ContentPage
    {
        public DottedLinePage()
        {
            InitializeComponent();
        }
    }
}
