/*
 * Loads a small gzip-compressed game definition through GameViewModel.Load, runs an action, and
 * reads the changed element back by its dotted path.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using Xunit;

// The engine registers its services in the global ServiceContainer, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelneRel.Tests
{
	/// <summary>Loads small game definitions through GameViewModel.Load, as the program does.</summary>
	public class EngineTests
	{
		internal static MemoryStream Gzip(string json)
		{
			var stream = new MemoryStream();
			// Passing true keeps the MemoryStream open after the GZipStream is disposed, and that
			// disposal writes the gzip ending.
			using (var gz = new GZipStream(stream, CompressionLevel.Fastest, true))
			{
				var bytes = Encoding.UTF8.GetBytes(json);
				gz.Write(bytes, 0, bytes.Length);
			}
			// Rewound so Load reads from the first byte.
			stream.Position = 0;
			return stream;
		}

		internal static GameViewModel Load(string json, DateTime? time = null)
		{
			var game = new GameViewModel("Test");
			// When no time is given, a fixed UTC time is used, so the run doesn't depend on the
			// clock.
			game.Load(Gzip(json), null, time ?? new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc));
			return game;
		}

		[Fact]
		public async System.Threading.Tasks.Task ActionChangesValueReadBackByPath()
		{
			var game = Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""Player"",""Elements"":[{""Id"":""Cash"",""Value"":100}]}],
				""Actions"":[{""Id"":""Earn"",""Results"":[{""Target"":""Player.Cash.Value"",""Operation"":1,""Value"":10}]}]}");

			var reason = await game.Resolver.Lookup<ActionViewModel>("Earn").Execute();

			Assert.Null(reason);
			// Expects 110, the starting 100 plus the result's Value of 10; Value is an object, so
			// it is converted first.
			Assert.Equal(110, Convert.ToInt32(game.Resolver.Lookup<ElementViewModel>("Player.Cash").Value));
		}
	}
}
