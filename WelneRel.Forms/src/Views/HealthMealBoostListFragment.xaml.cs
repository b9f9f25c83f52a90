/*
 * Code-behind whose constructor only builds the view's layout from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class HealthMealBoostListFragment : WelneRel.Forms.Xaml.MaskedContentView
	{
		public HealthMealBoostListFragment ()
		{
			InitializeComponent ();
		}
	}
}
