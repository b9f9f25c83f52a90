using Xamarin.Forms;
using WelneRel.Core.Models.PlayerData.Fitting;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// Adds no members; all behavior is inherited from MaskedContentView.
	/// </summary>
	public class BoosterItemFragment: MaskedContentView
	{
	}
}
