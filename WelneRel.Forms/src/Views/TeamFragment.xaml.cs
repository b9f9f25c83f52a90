/*
 * Code-behind view deriving from MaskedContentView, built from its XAML.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class TeamFragment : MaskedContentView
	{
		public TeamFragment()
		{
			// Builds the XAML-defined content, so named elements exist afterwards.
			InitializeComponent();
		}
	}
}
