using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using WelneRel.GameServer;

namespace WelneRel.Tests
{
	/// <summary>
	/// The game server stand-in in-process on a free 127.0.0.1 port, with WELNEREL_SERVER pointing the
	/// program at it.
	/// </summary>
	sealed class TestServer : IAsyncDisposable
	{
		readonly WebApplication _server = Server.Create(new string[0], "http://127.0.0.1:0");

		public string Address { get; private set; }

		public static async Task<TestServer> Start()
		{
			var server = new TestServer();
			await server._server.StartAsync();
			server.Address = server._server.Urls.First();
			Environment.SetEnvironmentVariable(Server.AddressVariable, server.Address);
			return server;
		}

		public async ValueTask DisposeAsync()
		{
			Environment.SetEnvironmentVariable(Server.AddressVariable, null);
			await _server.DisposeAsync();
		}
	}
}
