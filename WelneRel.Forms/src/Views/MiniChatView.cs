/*
 * Shows the last two crew chat messages in a list, picking a template for each message by its
 * sender: the local user, the "System" id, or any other crew member. The list is rebuilt when the
 * view is built and on every MessageCount change. The join crew button highlights navigation bar
 * entry 2.
 */
using System.Linq;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	public partial class MiniChatView : Grid
	{
		SafeObservableCollection<ElementViewModel> _miniChatList;

		/// <summary>
		/// Any change of MessageCount rebuilds the list; the string value itself is never read.
		/// </summary>
		public static readonly BindableProperty MessageCountProperty =
			BindableProperty.Create("MessageCount", typeof(string), typeof(MiniChatView), string.Empty, propertyChanged: (bindable, oldValue, newValue) =>
			{
				var view = (MiniChatView)bindable;
				view.SetMiniChatListView();
			});

		public string MessageCount
		{
			get { return (string)GetValue(MessageCountProperty); }
			set { SetValue(MessageCountProperty, value); }
		}

		readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

		public MiniChatView()
		{
			InitializeComponent();

			SetMiniChatListView();

			_list.ItemTemplate = new UseTemplateSelector(this);

			_joinCrewButton.Clicked += (sender, e) => 
			{
				_navigation.MainPage.HighlightNavBar(2);
			};
		}

		void SetMiniChatListView()
		{
			// Each rebuild makes a new collection and sets it as the new ItemsSource instead of
			// editing the old one.
			_miniChatList = new SafeObservableCollection<ElementViewModel>();

			var messages = _gameViewModel.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Properties.MyCrew.CrewChatRoom.Messages");

			// A null lookup or an empty message list leaves the list empty.
			if (messages != null && messages.Elements.Count > 0)
			{
				if (messages.Elements.Count == 1)
				{
					_miniChatList.Add(messages.Elements.Last());
				}
				else
				{
					// With five messages, indices 3 and then 4 are added, so the older one comes
					// first.
					_miniChatList.Add(messages.Elements[messages.Elements.Count - 2]);

					_miniChatList.Add(messages.Elements.Last());
				}
			}


			_list.ItemsSource = _miniChatList;
		}

		class UseTemplateSelector : DataTemplateSelector
		{
			const string SystemId = "System";

			readonly DataTemplate _crew;
			readonly DataTemplate _system;
			readonly DataTemplate _my;
			readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

			public UseTemplateSelector(MiniChatView view)
			{
				_my = view.Resources["myMessageTemplate"] as DataTemplate;
				_crew = view.Resources["crewMessageTemplate"] as DataTemplate;
				_system = view.Resources["systemMessageTemplate"] as DataTemplate;
			}

			protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
			{
				var viewModel = item as ElementViewModel;

				if (viewModel == null) return null;

				// The sender id is looked up as UserId relative to this message element.
				var userId = ((object)viewModel.Game.Resolver.Lookup<ElementViewModel>("This.UserId", viewModel).Value).ToString();

				// The own-username check runs first, so a user named "System" still gets the
				// own-message template.
				if (userId == _gameViewModel.Settings.Username)
				{
					return _my;
				}

				if (userId == SystemId)
				{
					return _system;
				}

				return _crew;
			}
		}
	}
}
