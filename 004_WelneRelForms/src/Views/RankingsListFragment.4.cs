using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class RankingsListFragment : MaskedContentView
	{
		private sealed partial class nn
		{
			internal object[] parentValues;
		}
	}
}
