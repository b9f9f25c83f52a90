/*
 * Code-behind for a StackLayout whose contents InitializeComponent builds from XAML markup.
 */
using Xamarin.Forms;


namespace WelneRel.Forms.Views
{
    public partial class GearDeliveriesFragment : StackLayout
    {
        public GearDeliveriesFragment () 
        {
            InitializeComponent();
        }
    }
}
