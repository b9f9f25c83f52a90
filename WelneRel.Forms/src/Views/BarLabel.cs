using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The label of a booster's total output; it is a plain label whose look the platform may
	/// set apart.
	/// </summary>
	public class BarLabel : Label
	{
	}
}
