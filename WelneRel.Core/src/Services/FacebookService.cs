/*
 * Base social login flow whose virtual members report no signed-in user and no friends, so Login
 * does nothing until a subclass overrides IsSignedIn, UserId and GetFriends. Initialize stores the
 * game view model and logs in if a user is already signed in. Login writes the user id into the
 * player's property and asks the server to match the friend list. It then runs the match action
 * for each matched user not yet in the friend list and sends failures to analytics.
 */
namespace WelneRel.Core.Services
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using ViewModels;
	using Models;

	public class FacebookService
	{
		protected const string Permission = "user_friends";
		const string MatchAction = "FriendLogic.MatchFriends";

		GameViewModel _gameViewModel;

		/// <summary>
		/// Must run before Login, which dereferences _gameViewModel. Being async void, it returns
		/// before Login completes.
		/// </summary>
		public virtual async void Initialize(GameViewModel gameViewModel)
		{
			_gameViewModel = gameViewModel;
			if(IsSignedIn)
				await Login();
		}

		public virtual bool IsSignedIn
		{
			get
			{
				return false;
			}
		}

		public virtual string UserId
		{
			get
			{
				return null;
			}
		}

		public virtual async Task Login()
		{
			try
			{
				if (!IsSignedIn)
					return;

				// SetSocialNetworkId is async void and not awaited, so the id update can run
				// alongside friend matching.
				SetSocialNetworkId(UserId);

				var action = _gameViewModel.Resolver.Lookup<ActionViewModel>(MatchAction);
				if (action == null)
				{
					// Thrown inside the try, so a missing action is reported to analytics and not
					// propagated.
					throw new Exception(string.Format("Action {0} not found!", MatchAction));
				}

				var friendsOfFriends = await GetFriends();

				if (friendsOfFriends != null && friendsOfFriends.Length > 0)
				{
					var friendMatch = await _gameViewModel.Server.Client.MatchFriends(new FriendsRequest
					{
						Network = SocialNetwork.Facebook,
						Friends = friendsOfFriends
					});

					if (friendMatch != null && friendMatch.Length > 0)
					{
						foreach (FriendMatch friend in friendMatch)
						{
							// Users already under Player.Friends.FriendList are skipped, so
							// repeated logins do not run the action for them again.
							if (null == _gameViewModel.Resolver.Lookup("Player.Friends.FriendList." + friend.Username))
							{
								var reason = await action.Execute(new Dictionary<string, ParameterValue>
								{
									{
										"_Username", new ParameterValue
										{
											DataType = DataType.String,
											Value = friend.Username
										}
									},
									{
										"_SocialNetworkId", new ParameterValue
										{
											DataType = DataType.String,
											Value = friend.SocialNetworkId
										}
									}
								});
								// A non-null result from Execute is treated as an error reason and
								// reported.
								if (reason != null)
									_gameViewModel.Analytics.SendError(reason);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_gameViewModel.Analytics.SendError(ex);
			}
		}

		protected async void SetSocialNetworkId(string userId)
		{
			if (string.IsNullOrEmpty(userId))
				return;

			if (_gameViewModel == null)
				return;

			var player = _gameViewModel.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Properties.FacebookId");
			// The action runs only when the stored id differs, so an unchanged id causes no write.
			if (player != null && !Equals(player.Value, userId))
			{
				var action = _gameViewModel.Resolver.Lookup<ActionViewModel>("This.Set", player);
				if (action != null)
				{
					try
					{
						await action.Execute(new Dictionary<string, ParameterValue>
						{
							{
								"_Value", new ParameterValue
								{
									DataType = DataType.String,
									Value = userId
								}
							}
						});
					}
					catch (Exception ex)
					{
						_gameViewModel.Analytics.SendError(ex);
					}
				}
			}
		}

		protected virtual Task<string[]> GetFriends()
		{
			// An empty array makes Login skip the server match call.
			return Task.FromResult(new string[0]);
		}

	}
}
