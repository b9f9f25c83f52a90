/*
 * Border-derived popup view whose content is defined in paired XAML markup.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class PlacesUnlockPopupView : Border
    {
        public PlacesUnlockPopupView()
        {
            // Builds the XAML-declared children; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
