/*
 * Declares the two internal fields of ChatterFragment's private nested ParentState class.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class ChatterFragment : Grid 
	{
		private sealed partial class ParentState
		{
			internal object[] parentValues;
			internal ChatterFragment root;
		}
	}
}
