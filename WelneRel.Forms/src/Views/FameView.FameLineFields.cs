/*
 * Declares parentValues for FameView's nested fame line template.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class FameView : StackLayout
	{
		private sealed partial class FameLineTemplate
		{
			internal object[] parentValues;
		}
	}
}
