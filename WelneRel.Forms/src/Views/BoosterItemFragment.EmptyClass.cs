using Xamarin.Forms;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// This part adds no members.
	/// </summary>
	public partial class BoosterItemFragment: MaskedContentView
	{
	}
}
