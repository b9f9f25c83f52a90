/*
 * Code-behind page; its constructor loads the layout from the paired XAML.
 */
using Xamarin.Forms;

namespace WelneRel.Forms
{
    public partial class BonusLabelPage : ContentPage
    {
        public BonusLabelPage()
        {
            InitializeComponent();
        }
    }
}
