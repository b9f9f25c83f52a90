/*
 * Popup view deriving from Border, whose layout is built from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class OkayPopUp : WelneRel.Forms.Xaml.Border
    {
        public OkayPopUp()
        {
            InitializeComponent();
        }
    }
}
