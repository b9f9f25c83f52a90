/*
 * Loads this Border subclass from XAML, then gives its `_benefits` element an item template.
 */
using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class GearUpgradeItemView : Border
    {
        public GearUpgradeItemView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which assigns the `_benefits` field from XAML.
            _benefits.ItemTemplate = CreateUpgradeItemTemplate();
        }
    }
}
