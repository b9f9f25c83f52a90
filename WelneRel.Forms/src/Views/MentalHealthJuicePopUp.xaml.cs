/*
 * Code-behind for a popup view whose content is declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class MentalHealthJuicePopUp : Border
    {
        public MentalHealthJuicePopUp()
        {
            // Builds the XAML-declared content; without it the view stays empty.
            InitializeComponent();
        }
    }
}
