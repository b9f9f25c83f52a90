using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsFragment : MaskedContentView
	{
		private sealed partial class pu
		{
			internal object[] parentValues;
		}

		private sealed partial class pv
		{
			internal object[] parentValues;
		}
	}
}
