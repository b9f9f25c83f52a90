/*
 * Drives the engine's services through GameViewModel and the static ServiceContainer, with small
 * subclasses that record what the services are asked to do. Def gives each test its data: a Player
 * with string, resource and aggregator-linked elements, a Crews aggregator, a Training queue, and
 * actions that raise analytics and achievement events, set tracking rules or fail.
 * ServiceContainer and the storage environment variable are process-wide. The constructor clears
 * the container and points storage at a new temp folder, and Dispose restores both and deletes
 * that folder. ImageServer and Sender set up a local HTTP server and an in-memory assembly for the
 * image cache and offline tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using System.Runtime.Loader;
using System.Text;
using System.Threading.Tasks;
using PCLStorage;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The engine's services (analytics, language, settings, offline mode, image cache, achievements,
	/// push tags, aggregators) as the program calls them. Each test starts from an empty
	/// ServiceContainer and its own local storage folder.
	/// </summary>
	public class EngineServicesTests : IDisposable
	{
		/// <summary>
		/// Crew has AggregatorId Crews and Value c1, so external changes for instance c1 land under
		/// Crews. Quiet and Loud set Tracking 2 and 1, while Inner and Broke leave it unset and are
		/// run only from Outer and Outer2. Earn raises one event with Id Achievement and one with
		/// Id Analytics.
		/// </summary>
		const string Def = @"{""Id"":""Game"",""Elements"":[
			{""Id"":""Player"",""Elements"":[{""Id"":""Name"",""DataType"":2,""Value"":""Bob""},{""Id"":""Rank"",""DataType"":2,""Value"":""Gold""},
				{""$type"":""WelneRel.Core.Resource, WelneRel.Core"",""Id"":""Energy"",""Value"":5,""Max"":10,""OutputRate"":1,""OutputDuration"":""00:05:00"",""OutputMax"":10,""NaturalDirection"":1},
				{""Id"":""Cash"",""Value"":100},{""Id"":""Logins"",""Value"":0},{""Id"":""Tags""},{""Id"":""Crew"",""DataType"":2,""AggregatorId"":""Crews"",""Value"":""c1""}]},
			{""Id"":""Templates"",""Elements"":[{""Id"":""Tag"",""Value"":1}]},
			{""Id"":""Gems"",""Elements"":[{""Id"":""PricingTier"",""Value"":5}],""Actions"":[{""Id"":""Buy"",""Parameters"":[{""Id"":""_Receipt"",""IsInAppPurchase"":true}]}]},
			{""Id"":""Crews"",""IsAggregator"":true},{""$type"":""WelneRel.Core.Queue, WelneRel.Core"",""Id"":""Training"",""Type"":1,""Limit"":1,""ApplyType"":2}],
			""Actions"":[{""Id"":""Online"",""Results"":[{""Target"":""Player.Logins.Value"",""Operation"":1,""Value"":1}]},
			{""Id"":""Earn"",""Results"":[{""Target"":""Player.Cash.Value"",""Operation"":1,""Value"":10},
				{""Id"":""Achievement"",""Operation"":8,""Value"":""FirstCash""},{""Id"":""Analytics"",""Operation"":8,""Value"":""Earned""}]},
			{""Id"":""AddTag"",""Results"":[{""Target"":""Player.Tags"",""Operation"":1,""Value"":{""$type"":""WelneRel.Core.Models.TargetValue, WelneRel.Core"",""Target"":""Templates.Tag""},""SetId"":""Sport""}]},
			{""Id"":""Train"",""Requirements"":[{""Target"":""Player.Energy.Value"",""Value"":2}],
				""Timer"":{""Target"":""Training"",""Duration"":""00:10:00"",""Results"":[{""Target"":""Player.Cash.Value"",""Operation"":1,""Value"":10}]}},
			{""Id"":""Quiet"",""Tracking"":2},{""Id"":""Inner""},{""Id"":""Loud"",""Tracking"":1},
			{""Id"":""Outer"",""Results"":[{""Target"":""Inner"",""Operation"":7},{""Target"":""Loud"",""Operation"":7}]},
			{""Id"":""Broke"",""Requirements"":[{""Target"":""Player.Cash.Value"",""Value"":1000}]},
			{""Id"":""Outer2"",""Results"":[{""Target"":""Broke"",""Operation"":7}]}]}";

		/// <summary>
		/// A unique folder for each test instance, so no test sees files another wrote.
		/// </summary>
		readonly string _storage = Path.Combine(Path.GetTempPath(), "welnerel-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Kept so Dispose can put the process-wide variable back.
		/// </summary>
		readonly string _previousStorage = Environment.GetEnvironmentVariable(FileSystem.LocalStorageVariable);

		public EngineServicesTests()
		{
			// ServiceContainer is shared; clearing it drops registrations a previous test left.
			ServiceContainer.Clear();
			// Local storage goes into this test's folder, which the file and image assertions read
			// directly.
			Environment.SetEnvironmentVariable(FileSystem.LocalStorageVariable, _storage);
		}

		public void Dispose()
		{
			ServiceContainer.Clear();
			Environment.SetEnvironmentVariable(FileSystem.LocalStorageVariable, _previousStorage);
			// The folder exists only if a test wrote to it.
			if (Directory.Exists(_storage))
				Directory.Delete(_storage, true);
		}

		static GameViewModel Load(IRemoteNotifications notifications = null)
		{
			// A test can supply its own remote-notification object through notifications.
			var game = new GameViewModel("Test", null, notifications);
			// No saved state, and a fixed UTC start time.
			game.Load(EngineTests.Gzip(Def), null, new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc));
			return game;
		}

		static Task<Reason> Run(GameViewModel game, string action) => game.Resolver.Lookup<ActionViewModel>(action).Execute();

		/// <summary>
		/// Null when the path doesn't resolve to an element.
		/// </summary>
		static object Value(GameViewModel game, string path) => game.Resolver.Lookup<ElementViewModel>(path)?.Value;

		/// <summary>
		/// An event with no Name shows as its Type followed by a bare colon.
		/// </summary>
		static string[] Names(List<AnalyticsEvent> events) => events.Select(e => e.Type + ":" + e.Name).ToArray();

		class Achievements : DefaultAchievementService
		{
			public readonly List<string> Unlocked = new List<string>();
			/// <summary>
			/// Records the id instead of calling the base service.
			/// </summary>
			public override Task UnlockAchievement(string achievementId) { Unlocked.Add(achievementId); return Task.CompletedTask; }
		}

		class PushTags : DefaultRemoteNotifications
		{
			public readonly List<string> Registrations = new List<string>();
			protected override Task UpdateRegistration()
			{
				// Records the current token and the Ids of the watched element's children each
				// time the registration is refreshed.
				Registrations.Add(_token + ":" + string.Join(",", _element.Elements.Select(e => e.Id)));
				return Task.CompletedTask;
			}
		}

		class Attribution : IAttributionService
		{
			public readonly List<string> Tracked = new List<string>();
			public void TrackPurchase(Receipt receipt, double amount) { Tracked.Add(receipt.Id + "@" + amount); }
		}

		[Fact]
		public async Task AnalyticsQueuesSessionScreensActionsAndErrors()
		{
			var game = Load();
			var analytics = game.Analytics;
			// Maps the user detail Name to Player.Name; the UpdateSession event later carries its
			// value, Bob.
			analytics.Segments["Name"] = "Player.Name";

			analytics.StartSession();
			analytics.SendScreen("Home");
			analytics.SendScreen("Shop");
			// Back returns the screen shown before Shop.
			Assert.Equal("Home", analytics.Back());
			await Run(game, "Earn");
			analytics.SendError(new InvalidOperationException("boom"));
			analytics.SendError(new ReasonException(new Reason("full", "BagFull")));
			analytics.UpdateSession();
			analytics.EndSession();
			var events = analytics.DequeueAll();

			// Thirteen events: the three screen calls log five Screen events, Earn logs its
			// Analytics event Earned before the tracked action Earn, and its Achievement event
			// adds none. The plain exception becomes a Crash and the ReasonException an
			// ExpectedError, and Home is logged once more before EndSession.
			Assert.Equal(new[] { "StartSession:", "Screen:Home", "Screen:Home", "Screen:Shop", "Screen:Shop", "Screen:Home",
				"Event:Earned", "Event:Earn", "Crash:", "Event:ExpectedError", "UpdateSession:", "Screen:Home", "EndSession:" }, Names(events));
			// Index 7 is the tracked Earn action, with its path and outcome as segments.
			Assert.Equal("Game.Earn", events[7].Segments["Path"]);
			Assert.Equal("True", events[7].Segments["Success"]);
			Assert.Equal("boom", events[8].Message);
			Assert.Equal("BagFull", events[9].Segments["Reason"]);
			Assert.Equal("Bob", events[10].UserDetails["Name"]);
			// The EndSession event carries no user details.
			Assert.Null(events[12].UserDetails);
			// Once drained, the queue gives null, not an empty list.
			Assert.Null(analytics.DequeueAll());
		}

		[Fact]
		public async Task ActionTrackingFollowsTrackingRulesAndPricesPurchases()
		{
			var attribution = new Attribution();
			// The purchase below is reported to this service.
			ServiceContainer.Register<IAttributionService>(attribution);
			var game = Load();

			// Quiet has Tracking 2 and is expected to log nothing.
			await Run(game, "Quiet");
			// Outer runs Inner and Loud; of the nested runs only Loud, with Tracking 1, is logged,
			// and it comes before Outer.
			await Run(game, "Outer");
			// Broke's 1000 Cash requirement fails against 100, and both Broke and Outer2 are
			// logged with Success False.
			Assert.NotNull(await Run(game, "Outer2"));
			// Buy declares _Receipt as its in-app purchase parameter; the receipt is supplied
			// through the game's parameters before it runs.
			game.SetParameter("_Receipt", new Receipt { Id = "r1", Store = "Play" });
			await game.Resolver.Lookup<ActionViewModel>("Gems.Buy").Execute();
			var events = game.Analytics.DequeueAll();

			Assert.Equal(new[] { "Game.Loud:True", "Game.Outer:True", "Game.Broke:False", "Game.Outer2:False", "Game.Gems.Buy:True" },
				events.Select(e => e.Segments["Path"] + ":" + e.Segments["Success"]));
			// The purchase event carries the price 4.99 and the receipt's store, and the same
			// receipt and price reach the attribution service.
			Assert.Equal(4.99, events[4].Amount);
			Assert.Equal("Play", events[4].Segments["Store"]);
			Assert.Equal(new[] { "r1@4.99" }, attribution.Tracked);
		}

		[Fact]
		public void LanguageLooksUpKeysWithParametersAndBuiltIns()
		{
			var game = Load();
			game.Language.Load(new Language
			{
				Keys = new List<Key>
				{
					new Key { Id = "Greeting", Value = "Hi {0}, {1} cash, {2}", Parameters = new List<KeyParameter>
					{
						new KeyParameter { Path = "Player.Name.Value" },
						new KeyParameter { Path = "This.Cash.Value" },
						new KeyParameter { Path = "Player.Rank.Value", Localize = true, Tag = "Rank" },
					} },
					new Key { Id = "Gold", Tag = "Rank", Value = "Gold league" },
					new Key { Id = "Gold", Value = "Gold coin" },
				}
			});

			// Parameters fill {0} to {2} in order: Name gives Bob, and This.Cash resolves against
			// the Player element passed in to give 100. Rank's value Gold is itself looked up as a
			// key with Tag Rank, giving Gold league rather than Gold coin.
			Assert.Equal("Hi Bob, 100 cash, Gold league", game.Language.Lookup("Greeting", null, game.Resolver.Lookup<ElementViewModel>("Player")));
			// Without a tag, the untagged Gold entry applies.
			Assert.Equal("Gold coin", game.Language.Lookup("Gold"));
			// UhOh isn't among the loaded keys; its text comes from the built-in keys.
			Assert.Equal("Uh-Oh!", game.Language.Lookup("UhOh"));
		}

		[Fact]
		public void LanguageKeepsFirstEntryAndFallsBackOnMissingOrBrokenTexts()
		{
			var game = Load();
			game.Language.Load(new Language
			{
				Keys = new List<Key>
				{
					new Key { Id = "OK", Value = "Okay" },
					new Key { Id = "Dup", Tag = "", Value = "first" },
					new Key { Id = "Dup", Value = "second" },
					new Key { Id = "Braces", Value = "{x}" },
					new Key { Id = "Broken", Value = "{1}", Parameters = new List<KeyParameter> { new KeyParameter { Path = "Player.Name.Value" } } },
				}
			});

			// The test expects OK rather than the loaded Okay: an OK entry already present is kept
			// over a later one with the same Id.
			Assert.Equal("OK", game.Language.Lookup("OK"));
			// An empty Tag and no Tag count as the same key here, and the first of the two wins.
			Assert.Equal("first", game.Language.Lookup("Dup", ""));
			// Text that isn't a valid format string comes back unchanged.
			Assert.Equal("{x}", game.Language.Lookup("Braces"));
			// {1} with only one parameter can't be formatted, so the raw text comes back.
			Assert.Equal("{1}", game.Language.Lookup("Broken"));
			// A missing key falls back to its own Id.
			Assert.Equal("Missing", game.Language.Lookup("Missing", "Icon"));
		}

		[Fact]
		public async Task SettingsRoundTripThroughLocalFilesAndMemory()
		{
			// File-backed settings, written under the storage folder.
			ServiceContainer.Register<ISettings>(new PCLStorageSettings());
			var settings = new SettingsViewModel { Username = "a-rather-long-user-name", Password = "secret" };
			await settings.Save();
			settings.Username = "bob";
			// Saving the shorter name over the longer one must read back exactly bob, with nothing
			// of the first save left over.
			await settings.Save();
			var loaded = new SettingsViewModel();
			await loaded.Load();
			Assert.Equal(new[] { "bob", "secret" }, new[] { loaded.Username, loaded.Password });
			// The file sits in the Documents folder of local storage and is named after
			// Platform.Environment.
			Assert.True(File.Exists(Path.Combine(_storage, "Documents", "Settings-" + Platform.Environment)));

			// DefaultSettings keeps settings in memory; a new SettingsViewModel loads what the
			// game's settings saved.
			ServiceContainer.Register<ISettings>(new DefaultSettings());
			var game = Load();
			game.Settings.Username = "ann";
			await game.Settings.Save();
			var again = new SettingsViewModel();
			await again.Load();
			Assert.Equal("ann", again.Username);
		}

		/// <summary>
		/// OfflineViewModel reads its resources from the sender's assembly; this one is made here with
		/// the three resources and a Sender type.
		/// </summary>
		static object Sender(params (string Name, string Json)[] resources)
		{
			// A persisted dynamic assembly can be written out as a real PE image with embedded
			// resources; the random name keeps each built assembly distinct.
			var builder = new PersistedAssemblyBuilder(new AssemblyName("OfflineSender" + Guid.NewGuid().ToString("N")), typeof(object).Assembly);
			// Sender is an empty public type, needed only so an instance from this assembly can be
			// handed over.
			builder.DefineDynamicModule("OfflineSender").DefineType("Sender", TypeAttributes.Public).CreateType();
			var metadata = builder.GenerateMetadata(out var il, out var fieldData);
			var blob = new BlobBuilder();
			foreach (var resource in resources)
			{
				var bytes = Encoding.UTF8.GetBytes(resource.Json);
				// Each resource is named WelneRel.Forms.Framework.<Name>.json and points at the
				// blob's current offset; as ECMA-335 lays out managed resources, each entry is a
				// 4-byte length followed by the bytes.
				metadata.AddManifestResource(ManifestResourceAttributes.Public, metadata.GetOrAddString("WelneRel.Forms.Framework." + resource.Name + ".json"), default(EntityHandle), (uint)blob.Count);
				blob.WriteInt32(bytes.Length);
				blob.WriteBytes(bytes);
			}
			var image = new BlobBuilder();
			// Metadata, IL, field data and the resource blob are written into a library PE image.
			new ManagedPEBuilder(PEHeaderBuilder.CreateLibraryHeader(), new MetadataRootBuilder(metadata), il, fieldData, blob).Serialize(image);
			// The image is loaded into a new collectible AssemblyLoadContext, so its manifest
			// resources can be read like those of any loaded assembly.
			var assembly = new AssemblyLoadContext(null, true).LoadFromStream(new MemoryStream(image.ToArray()));
			return Activator.CreateInstance(assembly.GetType("Sender"));
		}

		[Fact]
		public async Task OfflineLoginLoadsBundledGameAndSaveResumesIt()
		{
			// The bundled resources are the language keys, an empty image list, and Def as the
			// game definition.
			var sender = Sender(("Language", @"{""Keys"":[{""Id"":""Hello"",""Value"":""Hello offline""}]}"), ("Images", "[]"), ("NBALife", Def));
			ServiceContainer.Register<ISettings>(new DefaultSettings());
			var first = new GameViewModel("Test");
			// The username goes into in-memory settings first; the offline save below is named
			// after it.
			first.Settings.Username = "bob";
			await first.Settings.Save();

			// Login loads the bundled definition into the first game, where Energy starts at 5.
			await new OfflineViewModel(first).Login(sender);
			Assert.Equal(5, Convert.ToInt32(Value(first, "Player.Energy")));
			// Earn adds 10 Cash (110), and Train takes 2 Energy (3) and queues its 10-minute
			// timer.
			await Run(first, "Earn");
			await Run(first, "Train");
			// Save writes the game's state to bob.save in Documents.
			await new OfflineViewModel(first).Save();
			var second = new GameViewModel("Test");
			// A second game logging in resumes from that save instead of starting fresh from Def.
			await new OfflineViewModel(second).Login(sender);

			Assert.True(File.Exists(Path.Combine(_storage, "Documents", "bob.save")));
			Assert.Equal(3, Convert.ToInt32(Value(second, "Player.Energy")));
			Assert.Single(second.Resolver.Lookup<QueueViewModel>("Training").Queue);
			// 11 minutes passes the 10-minute timer, whose result adds 10 Cash: 110 + 10 = 120.
			second.Update(second.Time.AddMinutes(11));
			Assert.Equal(120, Convert.ToInt32(Value(second, "Player.Cash")));
			// Logins is expected at 2, one for each of the two logins.
			Assert.Equal(2, Convert.ToInt32(Value(second, "Player.Logins")));
			Assert.Equal("Hello offline", second.Language.Lookup("Hello"));
			// The server client's Username comes from the saved settings.
			Assert.Equal("bob", second.Server.Client.Username);
		}

		/// <summary>Serves "{path}#{n}" for every request, counting them; "/missing" answers 404.</summary>
		sealed class ImageServer : IDisposable
		{
			readonly HttpListener _listener = new HttpListener();
			public readonly List<string> Requests = new List<string>();
			public readonly string Url;

			public ImageServer()
			{
				// Binding to port 0 lets the OS pick a free port; the probe is stopped so
				// HttpListener can take that port.
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
				probe.Stop();
				_listener.Prefixes.Add(Url);
				_listener.Start();
				// Requests are served on a background task until the listener closes.
				Task.Run(async () =>
				{
					while (_listener.IsListening)
					{
						HttpListenerContext context;
						// GetContextAsync throws once Dispose closes the listener, which ends the
						// loop.
						try { context = await _listener.GetContextAsync(); } catch { return; }
						var path = context.Request.Url.AbsolutePath;
						int n;
						// Requests is shared with the test thread; n is this request's number,
						// counted from 1.
						lock (Requests) { Requests.Add(path); n = Requests.Count; }
						// Paths starting with /missing answer 404, still with a body.
						if (path.StartsWith("/missing"))
							context.Response.StatusCode = 404;
						// The body names the path and the request number, so a file's content
						// shows which download it came from.
						var bytes = Encoding.UTF8.GetBytes(path + "#" + n);
						context.Response.OutputStream.Write(bytes, 0, bytes.Length);
						context.Response.Close();
					}
				});
			}

			public void Dispose() => _listener.Close();
		}

		[Fact]
		public async Task ImageCacheDownloadsRequiredImagesAndRefreshesOnNewRevision()
		{
			using (var server = new ImageServer())
			{
				var cache = new GameViewModel("Test").Cache;
				var reports = new List<string>();
				ImageAsset Ball(string revision) => new ImageAsset { Id = "Ball", Url = server.Url + "{0}@{1}.png", Revision = revision, Required = true };
				var hat = new ImageAsset { Id = "Hat", Url = server.Url + "{0}.png", Revision = "1" };

				// Progress counts only required images: a start report with an empty name at 0/1,
				// then Ball.png at 1/1; Ball is fetched here (request 1).
				await cache.LoadUrls(new[] { Ball("1"), hat }, (file, count, total) => reports.Add(Path.GetFileName(file) + " " + count + "/" + total));
				var ball = await cache.GetFile("Ball");
				// Hat wasn't preloaded, so asking for it downloads it now (request 2).
				await cache.GetFile("Hat");
				// Same revision, so nothing is fetched.
				await cache.LoadUrls(new[] { Ball("1"), hat });
				// Revision 2 downloads Ball again (request 3) into the same file and writes 2 to
				// Ball.rev.
				await cache.LoadUrls(new[] { Ball("2"), hat });

				Assert.Equal(new[] { " 0/1", "Ball.png 1/1" }, reports);
				Assert.Equal(new[] { "/Ball@100.png", "/Hat.png", "/Ball@100.png" }, server.Requests);
				// The path returned earlier now holds the third response.
				Assert.Equal("/Ball@100.png#3", File.ReadAllText(ball));
				Assert.Equal("2", File.ReadAllText(Path.Combine(_storage, "Images", "Ball.rev")));
			}
		}

		[Fact]
		public async Task ImageCacheReportsFailedDownloadsAndRejectsUnknownImages()
		{
			using (var server = new ImageServer())
			{
				var cache = new GameViewModel("Test").Cache;
				var reports = new List<string>();
				var missing = new ImageAsset { Id = "Gone", Url = server.Url + "missing/{0}.png", Revision = "1", Required = true };

				// The 404 download reports a null file both at the start and at the end of the
				// count.
				await cache.LoadUrls(new[] { missing }, (file, count, total) => reports.Add((file ?? "null") + " " + count + "/" + total));

				Assert.Equal(new[] { "null 0/1", "null 1/1" }, reports);
				// An Id never loaded through LoadUrls raises ArgumentException.
				await Assert.ThrowsAsync<ArgumentException>(() => cache.GetFile("Unknown"));
			}
		}

		[Fact]
		public async Task AchievementEventFromActionUnlocksThroughRegisteredService()
		{
			var achievements = new Achievements();
			ServiceContainer.Register<IAchievementService>(achievements);
			var game = Load();

			// Earn's event with Id Achievement carries FirstCash, which reaches the registered
			// service's UnlockAchievement.
			await Run(game, "Earn");

			Assert.Equal(new[] { "FirstCash" }, achievements.Unlocked);
		}

		[Fact]
		public async Task RemoteNotificationTagsRefreshWhenTagElementsChange()
		{
			// Watches Game.Player.Tags, and each registration is recorded as token:children.
			var push = new PushTags { ElementPath = "Game.Player.Tags" };
			var game = Load(push);

			await push.RegisterToken("tok");
			await Run(game, "AddTag");

			// Three registrations: at load with no token and no tags, after the token arrives, and
			// after AddTag clones Templates.Tag as Sport.
			Assert.Equal(new[] { ":", "tok:", "tok:Sport" }, push.Registrations);
		}

		[Fact]
		public async Task WatcherChangesOfSubtreeApplyToLinkedAggregator()
		{
			var source = Load();
			// After its full state is taken, the watcher records changes to the source's Player
			// subtree.
			var watcher = new ElementWatcher(source.Resolver.Lookup<ElementViewModel>("Player"));
			watcher.GetFullState();
			// Earn raises Cash to 110, and AddTag adds Sport under Tags.
			await Run(source, "Earn");
			await Run(source, "AddTag");
			watcher.Dispose();
			var client = Load();

			// The client's Player.Crew is c1 with AggregatorId Crews, so the change for instance
			// c1 is applied under Crews.
			client.External.Update(new Dictionary<string, Change> { { "c1", watcher.Change } });

			// HasChanges stays true after Dispose, and Change keeps what was recorded.
			Assert.True(watcher.HasChanges);
			Assert.Equal(110, Convert.ToInt32(Value(client, "Crews.Cash")));
			Assert.Equal(1, Convert.ToInt32(Value(client, "Crews.Tags.Sport")));
			// Energy arrives as a resource with its Max of 10, and the string Name arrives as Bob.
			Assert.Equal(10, client.Resolver.Lookup<ResourceViewModel>("Crews.Energy").Max);
			Assert.Equal("Bob", Value(client, "Crews.Name"));
		}

		[Fact]
		public void ExternalChangesFollowFullStateDeletesAndInstanceRelinks()
		{
			var game = Load();
			// Builds a member change whose Value child sets the value; the type defaults to a
			// plain change.
			Change Child(string id, object value = null, ChangeType type = ChangeType.Change) =>
				new Change { Id = id, Type = type, Values = new List<Change> { new Change { Id = "Value", Value = value } } };
			string Members() => string.Join(",", game.Resolver.Lookup<ElementViewModel>("Crews").Elements.Select(e => e.Id + "=" + e.Value));
			void Apply(string instance, Change change) => game.External.Update(new Dictionary<string, Change> { { instance, change } });

			// A partial change adds Ann and Ben.
			Apply("c1", new Change { Elements = new List<Change> { Child("Ann", 1L), Child("Ben", 2L) } });
			Assert.Equal("Ann=1,Ben=2", Members());
			// IsFullState replaces the member set: Ann, absent from it, is removed, and Ben is
			// updated to 3.
			Apply("c1", new Change { IsFullState = true, Elements = new List<Change> { Child("Ben", 3L) } });
			Assert.Equal("Ben=3", Members());
			// A Delete change removes Ben, leaving no members.
			Apply("c1", new Change { Elements = new List<Change> { Child("Ben", null, ChangeType.Delete) } });
			Assert.Equal("", Members());

			// Relinking Crew to c2 makes Crews follow instance c2: the c1 change adding Cat is
			// ignored and c2's Dan is applied.
			game.Resolver.Lookup<ElementViewModel>("Player.Crew").Value = "c2";
			Apply("c1", new Change { Elements = new List<Change> { Child("Cat", 1L) } });
			Apply("c2", new Change { Elements = new List<Change> { Child("Dan", 4L) } });
			Assert.Equal("Dan=4", Members());
		}
	}
}
