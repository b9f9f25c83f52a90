using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.Services;
using WelneRel.Core.ViewModels;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// Starts the game server stand-in on a free port and joins it through the engine's own client,
	/// with WELNEREL_SERVER pointing the sign-in at it, as the program does.
	/// </summary>
	public class GameServerTests : IAsyncLifetime
	{
		TestServer _server;
		string _address;

		public async Task InitializeAsync()
		{
			ServiceContainer.Clear();
			_server = await TestServer.Start();
			_address = _server.Address;
			ServiceContainer.Register(new AuthenticationClient { TenantId = "tenant", ClientId = "client", Resource = "resource" });
		}

		public async Task DisposeAsync()
		{
			await _server.DisposeAsync();
			ServiceContainer.Clear();
		}

		/// <summary>
		/// A game wired as App wires it; the settings registered first are where the credentials live.
		/// </summary>
		async Task<GameViewModel> Login()
		{
			ServiceContainer.Register<IServer>(new RemoteServer(new DebugLogger()) { Client = { Host = _address } });
			var game = new GameViewModel("MELTANIALife");
			game.Maintenance.Url = _address + "/production/status.json";
			ServiceContainer.Register(game);
			await game.LoadFromServer();
			return game;
		}

		GameClient NewClient() => new GameClient(new DebugLogger()) { Host = _address };

		static Dictionary<string, ParameterValue> Value(object value) =>
			new Dictionary<string, ParameterValue> { { "_Value", new ParameterValue { DataType = DataType.String, Value = value } } };

		static async Task CreatePlayer(GameViewModel game, string name)
		{
			game.SetParameter("_PlayerAvatar", "Avatar1");
			game.SetParameter("_PlayerPosition", "Center");
			game.SetParameter("_PlayerName", name);
			game.SetParameter("_PlayerNumber", 23);
			Assert.Null(await game.Resolver.Lookup<ActionViewModel>("Game.Systems.PlayerCreation.CreatePlayer").Execute());
			await game.Server.WaitForPendingRequests();
		}

		/// <summary>
		/// The signed-in Facebook user, as 005's AndroidFacebookService hands him to the engine.
		/// </summary>
		class FacebookUser : FacebookService
		{
			public string Id;
			public string[] Friends;
			public override bool IsSignedIn => Id != null;
			public override string UserId => Id;
			protected override Task<string[]> GetFriends() => Task.FromResult(Friends);
		}

		/// <summary>
		/// A new install (its own settings and Facebook service, registered before the game as
		/// MainActivity does) whose player names himself, then signs in to Facebook.
		/// </summary>
		async Task<GameViewModel> NewPlayer(string name, string facebookId, params string[] friends)
		{
			var facebook = new FacebookUser();
			ServiceContainer.Register<FacebookService>(facebook);
			ServiceContainer.Register<ISettings>(new DefaultSettings());
			var game = await Login();
			await CreatePlayer(game, name);
			facebook.Id = facebookId;
			facebook.Friends = friends;
			await game.Facebook.Login();
			await game.Server.WaitForPendingRequests();
			return game;
		}

		[Fact]
		public async Task WrongPasswordRefusesActionsAndLoginWithTheSignInReason()
		{
			const string refused = "The username or password is incorrect.";
			var game = await Login();
			// RemoteServer publishes the error after it lets the next request go.
			var published = new TaskCompletionSource<Reason>();
			var handle = game.Messenger.Subscribe<ErrorMessage>(m => published.TrySetResult(m.Reason));

			// The password was changed elsewhere and the token has expired.
			game.Server.Client.Password = "wrong";
			game.Server.Client.AuthToken = "stale";
			await CreatePlayer(game, "Bob");
			Assert.True(game.Server.IsFaulted);
			Assert.Equal(refused, (await published.Task.WaitAsync(TimeSpan.FromSeconds(10))).Message);

			game.Settings.Password = "wrong";
			await game.Settings.Save();
			var login = await Assert.ThrowsAsync<ReasonException>(() => Login());
			Assert.Equal(refused, login.Reason.Message);
			GC.KeepAlive(handle);
		}

		[Fact]
		public async Task OtherPlayersAreFoundByNameAndAsFacebookFriends()
		{
			var bob = await NewPlayer("Bob", "fb-1");
			var alice = await NewPlayer("Alice", "fb-2", "fb-1", "fb-9");

			await alice.Server.Client.CheckUsername("Carol");
			var taken = await Assert.ThrowsAsync<ReasonException>(() => alice.Server.Client.CheckUsername("bob"));
			Assert.Equal("That name is taken.", taken.Reason.Message);

			var search = new ApiViewModel("players/search") { Parameters = { { "text", "bo" } } };
			await search.Call();
			var found = Assert.Single(search.Results);
			Assert.Equal(bob.State.Username, found.Id);
			Assert.Equal("Bob", alice.Resolver.Lookup<ElementViewModel>("This.Properties.Name", found).Value);

			// A second sign-in adds no one twice, and the server keeps the friend.
			await alice.Facebook.Login();
			await alice.BringToForeground();
			var friend = Assert.Single(alice.Resolver.Lookup<ElementViewModel>("Player.Friends.FriendList").Elements);
			Assert.Equal(bob.State.Username, friend.Id);
			Assert.Equal("fb-1", alice.Resolver.Lookup<ElementViewModel>("This.SocialNetworkId", friend).Value);
		}

		[Fact]
		public async Task AdminActionReachesThePlayerOnItsNextState()
		{
			var game = await Login();
			var admin = NewClient();
			await admin.NewUser(new LoginRequest { Password = "secret" });

			var response = await admin.RunBulkAdminAction(game.State.Username, new[] { new ActionRequest { Path = "MELTANIALife.Player.Properties.FacebookId.Set", Parameters = Value("fb-2") } });
			Assert.True(response.Success);

			await game.BringToForeground();
			Assert.Equal("fb-2", game.Resolver.Lookup<ElementViewModel>("Player.Properties.FacebookId").Value);
		}
	}
}
