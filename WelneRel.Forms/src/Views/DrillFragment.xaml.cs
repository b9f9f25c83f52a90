using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// One practice drill, opened from its card with the drill as context: its details and the
	/// button that starts it, back on the practice screen.
	/// </summary>
	public partial class DrillFragment : StackLayout
	{
		public DrillFragment()
		{
			InitializeComponent();
		}
	}
}
