/*
 * Constructs the fragment, a masked content view, by loading its XAML-declared layout.
 */
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamDetailsListFragment : MaskedContentView
	{
		public BizTeamDetailsListFragment ()
		{
			this.InitializeComponent ();
		}
	}
}
