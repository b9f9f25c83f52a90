using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BizTeamDetailsListFragment : MaskedContentView
	{
	}
}
