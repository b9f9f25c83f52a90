/*
 * Declares parentValues for HealthRestBoostListFragment's nested activity row template.
 */
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class HealthRestBoostListFragment : MaskedContentView
	{
		private sealed partial class ActivityRowTemplate
		{
			internal object[] parentValues;
		}
	}
}
