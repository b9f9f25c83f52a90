/*
 * Code-behind for a compiled XAML view derived from Xaml.Border that only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviousHouseView : Xaml.Border
    {
        public PreviousHouseView()
        {
            // Builds the elements declared in the paired XAML.
            InitializeComponent();
        }
    }
}
