/*
 * A Grid view whose contents are defined in its XAML markup.
 */
using Xamarin.Forms;
using WelneRel.Core.Models;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class SpotlightPlayerSearchResults : Grid
    {

        public SpotlightPlayerSearchResults()
        {
            // Builds the XAML-declared children, so named elements are null before this call.
            InitializeComponent();
        }
    }
}
