/*
 * Code-behind for a StackLayout view whose content comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class PublicistFragment : StackLayout
    {
		public PublicistFragment ()
		{
			// Builds the XAML-declared children, so it must run before anything uses them.
			InitializeComponent();
		}
    }
}
