/*
 * Grid-based view whose constructor builds its content through InitializeComponent.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    public partial class ShopItemDetailView : Grid
    {
        public ShopItemDetailView()
        {
            InitializeComponent();
        }
    }
}
