/*
 * Declares the parentValues and root fields of MailerFragment's nested message cell template.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class MailerFragment : Grid
	{
		private sealed partial class MessageCellTemplate
		{
			internal object[] parentValues;
			internal MailerFragment root;
		}
	}
}
