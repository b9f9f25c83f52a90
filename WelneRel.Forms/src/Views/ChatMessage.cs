namespace WelneRel.Forms.Views
{
	/// <summary>
	/// Sent through MessagingCenter to the "LazyContentView" subscribers to switch the chat shown
	/// to CurrentChatType.
	/// </summary>
	public class ChatMessage
	{
		public ChatType CurrentChatType { get; set; }
	}
}
