using Xamarin.Forms;
namespace WelneRel.Forms.Views
{
	public partial class MailerFragment : Grid
	{
		public MailerFragment()
		{
			// Builds the child views declared in this grid's companion XAML markup.
			InitializeComponent();
		}
	}
}
