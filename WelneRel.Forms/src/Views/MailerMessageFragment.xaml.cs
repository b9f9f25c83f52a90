/*
 * Grid-based view whose constructor only builds its layout from XAML markup.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class MailerMessageFragment : Grid
	{
		public MailerMessageFragment()
		{
			// Named XAML elements stay null until this call completes.
			InitializeComponent();
		}
	}
}
