using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The phone popup: one button per app. Each app opens full screen over the main page, in a
	/// modal MainAppPage with the app's fragment as root; the app's home button closes it again.
	/// </summary>
	public partial class PhoneView : Grid
	{
		public PhoneView()
		{
			InitializeComponent();
		}
	}
}
