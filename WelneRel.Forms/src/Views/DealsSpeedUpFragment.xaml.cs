/*
 * Code-behind for a XAML-defined view, deriving from MaskedContentView, that only loads its
 * markup.
 */
using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class DealsSpeedUpFragment : MaskedContentView
    {
        public DealsSpeedUpFragment()
        {
            // Builds the child elements declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
