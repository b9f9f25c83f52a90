/*
 * Code-behind for a XAML view built on MaskedContentView.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class DealsFragment : WelneRel.Forms.Xaml.MaskedContentView
    {
        public DealsFragment()
        {
            // Loads the paired XAML markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
