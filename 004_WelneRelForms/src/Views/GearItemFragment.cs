using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// One closet item in a row of the inventory, shown as its gear tile; a disabled tile takes
    /// no taps.
    /// </summary>
    public class GearItemFragment : GearItemButtonView
    {
        public GearItemFragment(ElementViewModel element, bool isEnabled)
        {
            BindingContext = element;
            IsEnabled = isEnabled;
        }
    }
}
