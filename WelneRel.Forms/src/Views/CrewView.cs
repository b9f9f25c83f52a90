using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The crew screen of a player in a crew: its sections are the crew's profile, the crew chat,
	/// the direct chats and the donations. A ChatMessage sent to "LazyContentView" switches to the
	/// chat it names.
	/// </summary>
	public partial class CrewView : Grid
	{
		private const string ChatChannel = "LazyContentView";

		private readonly NativeChatView _chat = new NativeChatView { BackgroundColor = (Color)Application.Current.Resources["ChatBackground"] };

		public CrewView()
		{
			InitializeComponent();

			MessagingCenter.Subscribe<View, ChatMessage>(this, ChatChannel, (sender, message) => ShowChat(message.CurrentChatType));
			Select(_profileTab);
		}

		protected override void OnParentSet()
		{
			base.OnParentSet();
			if (Parent == null)
				MessagingCenter.Unsubscribe<View, ChatMessage>(this, ChatChannel);
		}

		private void OnProfileClicked(object sender, EventArgs e)
		{
			_content.SetContent(_profile);
			Select(_profileTab);
		}

		private void OnChatClicked(object sender, EventArgs e)
		{
			ShowChat(ChatType.Crew);
		}

		private void OnDonationsClicked(object sender, EventArgs e)
		{
			_content.ContentType = typeof(CrewDonationsView);
			Select(_donationsTab);
		}

		/// <summary>
		/// Direct shows the list of friends and invites; Friend the messages of the friend in
		/// _FriendId; anything else the crew's chat room.
		/// </summary>
		private void ShowChat(ChatType type)
		{
			if (type == ChatType.Direct)
			{
				_content.ContentType = typeof(DirectChatView);
				Select(_directTab);
				return;
			}

			var messages = type == ChatType.Friend ? "_FriendId.Messages" : "Player.Properties.MyCrew.CrewChatRoom.Messages";
			_chat.SetBinding(NativeChatView.ItemsSourceProperty, ((IMarkupExtension<BindingBase>)new ElementExtension { Path = "Elements", Id = messages }).ProvideValue(null));
			_content.SetContent(_chat);
			Select(type == ChatType.Friend ? _directTab : _chatTab);
		}

		private void Select(Label tab)
		{
			foreach (var label in new[] { _profileTab, _chatTab, _directTab, _donationsTab })
				label.TextColor = (Color)Application.Current.Resources[label == tab ? "CrewSectionActiveNav" : "CrewSectionInactiveNav"];
		}
	}
}
