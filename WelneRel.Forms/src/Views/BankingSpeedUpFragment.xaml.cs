/*
 * Code-behind for a MaskedContentView whose content is declared in its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class BankingSpeedUpFragment : MaskedContentView
    {
        public BankingSpeedUpFragment()
        {
            // Creates the XAML-declared content; without this call the view has none.
            InitializeComponent();
        }
    }
}
