/*
 * A StackLayout view whose content is defined in its XAML, which is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace WelneRel.Forms.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class BuildHouseFragment : StackLayout
	{		
		public BuildHouseFragment ()
		{
			this.InitializeComponent ();
		}
	}
}
