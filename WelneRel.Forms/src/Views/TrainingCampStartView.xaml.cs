/*
 * Loads the view's markup, then starts both go buttons glowing.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class TrainingCampStartView : Xaml.Border
	{
		public TrainingCampStartView()
		{
			InitializeComponent();

			// InitializeComponent assigns the buttons, so this must come after it.
			_buttonGo1.StartGlow();
			_buttonGo2.StartGlow();
		}
	}
}
