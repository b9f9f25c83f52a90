using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// One gear item on sale: its rarity, benefits and price, and the button that buys it.
    /// </summary>
    public partial class GearShopItemDetailView : MaskedContentView
    {
        public GearShopItemDetailView()
        {
            InitializeComponent();
        }
    }
}
