using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// The shop tab of GearView: the player's money and the gear on sale, one card per item.
    /// </summary>
    public partial class GearShopFragment : Grid
    {
        public GearShopFragment()
        {
            InitializeComponent();
        }
    }
}
