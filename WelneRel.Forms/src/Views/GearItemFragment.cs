using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    /// <summary>
    /// One closet item in a row of the inventory, shown as its closet card, which turns over to
    /// its details in place; showDetails starts it on the details side.
    /// </summary>
    public class GearItemFragment : LazyContentView
    {
        public GearItemFragment(ElementViewModel element, bool showDetails)
        {
            BindingContext = element;
            ContentType = showDetails ? typeof(ClosetDetailsView) : typeof(ClosetNormalView);
        }
    }
}
