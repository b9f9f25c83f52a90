/*
 * Holds the fields of the UseItemTemplate row template: its parent values and the BackpackView
 * that owns it.
 */
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BackpackView : MaskedContentView
	{
		private sealed partial class UseItemTemplate
		{
			internal object[] parentValues;
			internal BackpackView root;
		}
	}
}
