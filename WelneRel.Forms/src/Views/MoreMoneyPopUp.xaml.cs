/*
 * Code-behind for a popup whose constructor only builds its XAML-declared controls.
 */
using WelneRel.Core;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class MoreMoneyPopUp
    {
        public MoreMoneyPopUp()
        {
            InitializeComponent();
        }
    }
}
