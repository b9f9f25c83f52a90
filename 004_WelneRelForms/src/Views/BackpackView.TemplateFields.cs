using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BackpackView : MaskedContentView
	{
		private sealed partial class nx
		{
			internal object[] parentValues;
			internal BackpackView root;
		}
	}
}
