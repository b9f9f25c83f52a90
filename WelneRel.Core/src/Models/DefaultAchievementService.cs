/*
 * Base achievement service that is never signed in, has no network and completes every call at
 * once. Initialize subscribes to "Achievement" event messages and passes each non-empty string
 * value to the overridable UnlockAchievement. SetSocialNetworkId lets subclasses store the
 * signed-in user's id on the player property that matches their Network.
 */
using System.Threading.Tasks;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
	public class DefaultAchievementService : BasePropertyChanged, IAchievementService
	{
		protected GameViewModel _gameViewModel;
		object _handle;
		const string MatchAction = "FriendLogic.MatchFriends";

		public virtual bool CanSignOut
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsSignedIn
		{
			get
			{
				return false;
			}
		}

		public virtual SocialNetwork Network
		{
			get
			{
				return SocialNetwork.None;
			}
		}

		public virtual void Initialize(GameViewModel gameViewModel)
		{
			_gameViewModel = gameViewModel;
			_handle = _gameViewModel.Messenger.Subscribe<EventMessage>("Achievement", OnEventMessage);
		}

		/// <summary>
		/// Does nothing for an empty id, before Initialize has set the game, or for a network other
		/// than GameCenter, Google or Facebook. It writes only when the property's current value
		/// differs, through the property's This.Set action with the id as the _Value parameter.
		/// </summary>
		protected async void SetSocialNetworkId(string userId)
		{
			if (string.IsNullOrEmpty(userId))
			{
				return;
			}

			if (_gameViewModel == null)
			{
				return;
			}

			ElementViewModel vm = null;
			switch (Network)
			{
				case SocialNetwork.GameCenter:
					vm = _gameViewModel.Resolver.Lookup<ElementViewModel>("DalvaVan.Player.Properties.GameCenterId");
					break;
				case SocialNetwork.Google:
					vm = _gameViewModel.Resolver.Lookup<ElementViewModel>("DalvaVan.Player.Properties.GoogleId");
					break;
				case SocialNetwork.Facebook:
					vm = _gameViewModel.Resolver.Lookup<ElementViewModel>("DalvaVan.Player.Properties.FacebookId");
					break;
				default:
					return;
			}

			if (vm != null && !object.Equals(vm.Value, userId))
			{
				var setVM = _gameViewModel.Resolver.Lookup<ActionViewModel>("This.Set", vm);
				if (setVM != null)
				{
					await setVM.Execute(new System.Collections.Generic.Dictionary<string, ParameterValue>
					{
						{ "_Value", new ParameterValue { DataType = DataType.String, Value = userId } }
					});
				}
			}
		}

		/// <summary>
		/// Messages whose Value is not a string, or is an empty string, are ignored.
		/// </summary>
		private void OnEventMessage(EventMessage message)
		{
			var id = message.Value as string;
			if (!string.IsNullOrEmpty(id))
			{
				UnlockAchievement(id);
			}
		}

		public virtual void OpenAchievements()
        {
        }

		public virtual Task SignIn()
		{
			return Task.FromResult(true);
		}

		public virtual Task SignOut()
		{
			return Task.FromResult(true);
		}

		public virtual Task UnlockAchievement(string achievementId)
		{
			return Task.FromResult(true);
		}
	}
}
