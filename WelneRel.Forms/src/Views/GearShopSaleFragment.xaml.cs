/*
 * Code-behind for a MaskedContentView subclass whose content is declared in its paired XAML file.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core.Models;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class GearShopSaleFragment : MaskedContentView
    {
        public GearShopSaleFragment()
        {
            // Loads the XAML-declared elements; they stay unset until this call runs.
            InitializeComponent();
        }
    }
}
