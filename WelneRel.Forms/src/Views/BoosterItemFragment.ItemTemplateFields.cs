/*
 * Gives the ItemTemplate row template a field that holds its parent values.
 */
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BoosterItemFragment : MaskedContentView
	{
		private sealed partial class ItemTemplate
		{
			internal object[] parentValues;
		}
	}
}
