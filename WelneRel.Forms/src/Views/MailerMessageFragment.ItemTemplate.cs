using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class MailerMessageFragment : Grid
	{
		/// <summary>
		/// An item sent with the message: its icon, name and amount.
		/// </summary>
		private object LoadDataTemplate()
		{
			return CreateMessageCell();
		}
	}
}
