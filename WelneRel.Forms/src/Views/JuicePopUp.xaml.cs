/*
 * Code-behind whose constructor loads this view's XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class JuicePopUp : WelneRel.Forms.Xaml.Border
	{
		public JuicePopUp()
		{
			// Builds the elements declared in the paired XAML.
			InitializeComponent();
		}
	}
}
