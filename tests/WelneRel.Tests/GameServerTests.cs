using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.GameServer;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// Starts the game server stand-in on a free port and joins it through the engine's own client,
	/// with WELNEREL_SERVER pointing the sign-in at it, as the program does.
	/// </summary>
	public class GameServerTests : IAsyncLifetime
	{
		WebApplication _server;
		string _address;

		public async Task InitializeAsync()
		{
			ServiceContainer.Clear();
			_server = Server.Create(new string[0], "http://127.0.0.1:0");
			await _server.StartAsync();
			_address = _server.Urls.First();
			Environment.SetEnvironmentVariable(Server.AddressVariable, _address);
			ServiceContainer.Register(new AuthenticationClient { TenantId = "tenant", ClientId = "client", Resource = "resource" });
		}

		public async Task DisposeAsync()
		{
			Environment.SetEnvironmentVariable(Server.AddressVariable, null);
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

		[Fact]
		public async Task NewPlayerProgressIsKeptForTheNextLogin()
		{
			var game = await Login();
			Assert.Equal("AvatarSelection", game.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Navigation.LoadScreen").Value);

			game.SetParameter("_PlayerName", "Bob");
			game.SetParameter("_PlayerNumber", 23);
			Assert.Null(await game.Resolver.Lookup<ActionViewModel>("Player.CreatePlayer").Execute());
			await game.Server.WaitForPendingRequests();
			Assert.False(game.Server.IsFaulted);

			var again = await Login();
			Assert.Equal(game.State.Username, again.State.Username);
			Assert.Equal("OpenBox", again.Resolver.Lookup<ElementViewModel>("MELTANIALife.Player.Navigation.LoadScreen").Value);
			Assert.Equal("Bob", again.Resolver.Lookup<ElementViewModel>("Player.Properties.Name").Value);
		}

		[Fact]
		public async Task SignInRefusesWrongPasswordAndGameAnswers401WithoutToken()
		{
			var client = (await Login()).Server.Client;

			var refused = await Assert.ThrowsAsync<ReasonException>(() => ServiceContainer.Resolve<AuthenticationClient>().Login(client.Username, "wrong"));
			Assert.Equal("The username or password is incorrect.", refused.Reason.Message);

			// A stale token is refused, then the client signs in again and the request goes through.
			client.AuthToken = "stale";
			var state = await client.GetState(new LoginRequest());
			Assert.Equal(client.Username, state.Username);
			Assert.NotEqual("stale", client.AuthToken);

			var anonymous = NewClient();
			await Assert.ThrowsAsync<HttpRequestException>(() => anonymous.SendAnalytics(new AnalyticsRequest()));
		}

		[Fact]
		public async Task OtherPlayersAreFoundByNameAndBySocialNetworkId()
		{
			var game = await Login();
			game.SetParameter("_PlayerName", "Bob");
			game.SetParameter("_PlayerNumber", 23);
			await game.Resolver.Lookup<ActionViewModel>("Player.CreatePlayer").Execute();
			await game.Resolver.Lookup<ActionViewModel>("This.Set", game.Resolver.Lookup<ElementViewModel>("Player.Properties.FacebookId")).Execute(Value("fb-1"));
			await game.Server.WaitForPendingRequests();

			var other = NewClient();
			await other.NewUser(new LoginRequest { Password = "secret" });
			await other.CheckUsername("Alice");
			var taken = await Assert.ThrowsAsync<ReasonException>(() => other.CheckUsername("bob"));
			Assert.Equal("That name is taken.", taken.Reason.Message);

			var friends = await other.MatchFriends(new FriendsRequest { Network = SocialNetwork.Facebook, Friends = new[] { "fb-1", "fb-9" } });
			Assert.Equal(game.State.Username, Assert.Single(friends).Username);
		}

		[Fact]
		public async Task AdminActionReachesThePlayerOnItsNextState()
		{
			var game = await Login();
			var admin = NewClient();
			await admin.NewUser(new LoginRequest { Password = "secret" });

			var response = await admin.RunBulkAdminAction(game.State.Username, new[] { new ActionRequest { Path = "MELTANIALife.Player.Properties.FacebookId.Set", Parameters = Value("fb-2") } });
			Assert.True(response.Success);

			game.UpdateState(await game.Server.Client.GetState(new LoginRequest()));
			Assert.Equal("fb-2", game.Resolver.Lookup<ElementViewModel>("Player.Properties.FacebookId").Value);
		}

		[Fact]
		public async Task ServerRefusesUnknownActionsAndUnpaidPurchases()
		{
			var client = (await Login()).Server.Client;

			var unknown = await client.RunAction(new ActionRequest { Path = "MELTANIALife.Player.Nothing" });
			Assert.False(unknown.Success);

			var purchase = await client.RunAction(new ActionRequest { Path = "MELTANIALife.Player.Properties.FacebookId.Set", Parameters = Value(new Receipt { Id = "r1", Store = "google_play" }) });
			Assert.False(purchase.Success);
			Assert.Equal("The purchase is not paid.", purchase.Reason.Message);
		}

		[Fact]
		public async Task MaintenanceStatusSaysTheGameIsUp()
		{
			var game = await Login();
			await game.Maintenance.Check();

			using (var http = new HttpClient())
				Assert.False((bool)JObject.Parse(await http.GetStringAsync(game.Maintenance.Url))["Maintenance"]);
		}
	}
}
