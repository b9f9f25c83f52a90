using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The crew chat strip over the bottom of the main page, showing the latest crew messages.
	/// </summary>
	public class ChatChannelView : Grid
	{
		public ChatChannelView()
		{
			Children.Add(new MiniChatView());
		}
	}
}
