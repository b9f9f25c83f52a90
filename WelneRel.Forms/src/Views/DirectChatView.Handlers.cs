using System;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The direct chat list: friends (with their unread messages), and incoming and outgoing
	/// invites. Message opens the chat with that friend.
	/// </summary>
	public partial class DirectChatView : Grid
	{
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

		public DirectChatView()
		{
			InitializeComponent();
		}

		private object LoadFriendMessageTemplate()
		{
			return new FriendRowTemplate { parentValues = new object[] { this }, root = this }.LoadDataTemplate();
		}

		private object LoadIncomingInviteTemplate()
		{
			return new RequestTemplate { parentValues = new object[] { this } }.LoadDataTemplate();
		}

		private object LoadOutgoingInviteTemplate()
		{
			return new OutgoingInviteTemplate { parentValues = new object[] { this } }.LoadDataTemplate();
		}

		/// <summary>
		/// The friend becomes the _FriendId parameter, and the chat host switches to that friend's
		/// messages.
		/// </summary>
		private void OnMessageClicked(object sender, EventArgs e)
		{
			var friend = ((BindableObject)sender).BindingContext as ElementViewModel;
			if (friend == null)
				return;

			_gameViewModel.SetParameterToElement("_FriendId", friend);
			MessagingCenter.Send<View, ChatMessage>(this, "LazyContentView", new ChatMessage { CurrentChatType = ChatType.Friend });
		}

		/// <summary>
		/// A friend row's dot shows that friend's unread messages, Player.Notifications.Chat.Messages.{friend}.
		/// </summary>
		private void OnNotificationBindingContextChanged(object sender, EventArgs e)
		{
			var dot = (NotificationDotView)sender;
			var friend = dot.BindingContext as ElementViewModel;
			if (friend == null || friend.Parent?.Id != "FriendMessageList")
				return;

			dot.BindingContext = _gameViewModel.Resolver.Lookup<ElementViewModel>("Player.Notifications.Chat.Messages." + friend.Id);
		}

		private sealed partial class FriendRowTemplate
		{
			internal object[] parentValues;
			internal DirectChatView root;
		}

		private sealed partial class OutgoingInviteTemplate
		{
			internal object[] parentValues;
		}

		private sealed partial class RequestTemplate
		{
			internal object[] parentValues;
		}
	}
}
