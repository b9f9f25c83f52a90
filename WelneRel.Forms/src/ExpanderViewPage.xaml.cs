/*
 * Code-behind page; its constructor builds the view declared in the paired XAML.
 */
using Xamarin.Forms;

namespace WelneRel.Forms
{
    public partial class ExpanderViewPage : ContentPage
    {
        public ExpanderViewPage()
        {
            InitializeComponent();
        }
    }
}
