/*
 * XAML-compiled view, based on Xaml.MaskedContentView, whose constructor just loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpotlightCrewFragment : Xaml.MaskedContentView
    {
        public SpotlightCrewFragment()
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
