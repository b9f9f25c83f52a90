/*
 * Drives a loaded game through its clock and checks what follows from each step: game time, the
 * background loop and its heartbeat, resources that accrue or drain, timed actions in queues,
 * computed values and action parameters. Each test builds its game from inline JSON through
 * EngineTests.Load at the fixed start T0, then moves time only by explicit Update calls or by
 * GameLoop ticks. Services swapped in with Use are registered globally in ServiceContainer, so
 * Dispose must run to put the earlier ones back before another test resolves them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// Game time, resources over time, queues, computed values and game parameters, driven through
	/// GameViewModel as the program drives them. Services these tests register are put back in Dispose.
	/// </summary>
	public class EngineTimeTests : IDisposable
	{
		static readonly DateTime T0 = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		/// <summary>
		/// JSON fragments whose $type makes the element a Resource or a Queue; they are spliced in
		/// right after an opening brace, so they carry no leading comma.
		/// </summary>
		const string Res = @"""$type"":""WelneRel.Core.Resource, WelneRel.Core""";
		const string Que = @"""$type"":""WelneRel.Core.Queue, WelneRel.Core""";
		/// <summary>
		/// Wraps a body in a $type object for a class in WelneRel.Core.Models, e.g. V("NowValue",
		/// "") gives an object holding only the $type; a body must begin with a comma.
		/// </summary>
		static string V(string type, string body) => @"{""$type"":""WelneRel.Core.Models." + type + @", WelneRel.Core""" + body + "}";

		/// <summary>
		/// Filled by Use and replayed in registration order by Dispose.
		/// </summary>
		readonly List<System.Action> _restore = new List<System.Action>();

		/// <summary>Registers a service for this test and puts back what was there before.</summary>
		void Use<T>(T service, Func<T> fallback)
		{
			// When nothing was registered before, restoring calls fallback instead, so the
			// container is never left holding this test's instance.
			T old;
			var had = ServiceContainer.TryResolve(out old);
			_restore.Add(() => ServiceContainer.Register<T>(had ? old : fallback()));
			ServiceContainer.Register<T>(service);
		}

		public void Dispose()
		{
			foreach (var restore in _restore)
				restore();
		}

		class RecordingNotifications : ILocalNotifications
		{
			/// <summary>
			/// Keyed "queueId/actionId", so queuing the same action again overwrites its time and
			/// Delete removes exactly that entry.
			/// </summary>
			public readonly Dictionary<string, TimeSpan> Queued = new Dictionary<string, TimeSpan>();
			public void Queue(string queueId, string actionId, TimeSpan time) { Queued[queueId + "/" + actionId] = time; }
			public void Delete(string queueId, string actionId) { Queued.Remove(queueId + "/" + actionId); }
		}

		class RecordingServer : IServer
		{
			public readonly List<string> Sent = new List<string>();
			public bool IsFaulted { get; set; }
			public bool IsOffline => false;
			public GameClient Client => null;
			/// <summary>
			/// Settable so a test can make the server look idle for any span.
			/// </summary>
			public DateTime? LastAction { get; set; }
			public void Initialize(GameViewModel gameViewModel) { }
			/// <summary>
			/// A null Reason is what the tests treat as success. Sent is locked because heartbeats
			/// come from the running loop while the test thread polls.
			/// </summary>
			public Task<Reason> Execute(ActionViewModel action, Dictionary<string, ParameterValue> parameters)
			{
				lock (Sent)
					Sent.Add(action.Path);
				return Task.FromResult<Reason>(null);
			}
			public Task WaitForPendingRequests(CancellationToken token = default(CancellationToken)) => Task.CompletedTask;
		}

		static int Int(GameViewModel game, string path) => game.Resolver.Lookup(path).ToInt();

		/// <summary>
		/// Polls every 10 ms for up to five seconds, then asserts once more, so a condition never
		/// reached fails the test instead of returning quietly.
		/// </summary>
		static void Until(Func<bool> condition)
		{
			var end = DateTime.UtcNow.AddSeconds(5);
			while (!condition() && DateTime.UtcNow < end)
				Thread.Sleep(10);
			Assert.True(condition());
		}

		[Fact]
		public void GameTimeAdvancesByUpdateAndLoopTicksAndHeartbeatRunsOnline()
		{
			var server = new RecordingServer();
			Use<IServer>(server, () => new DefaultServer(new DebugLogger()));
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""Beats"",""Value"":0}],
				""Actions"":[{""Id"":""Online"",""Results"":[{""Target"":""Beats.Value"",""Operation"":1,""Value"":1}]}]}", T0);
			// GameLoop is created without a game, so registering this one is what lets its ticks
			// and heartbeat reach it.
			Use(game, () => game);
			DateTime? published = null;
			var handle = game.Messenger.Subscribe<UpdateMessage>(m => published = m.Time);

			game.Update(T0.AddMinutes(1));
			Assert.Equal(T0.AddMinutes(1), game.Time);
			Assert.Equal(T0.AddMinutes(1), published);

			// Ticks add Interval to game time, far from the wall clock. No heartbeat before any
			// server traffic; once the server has been idle a minute, "Online" runs once.
			var loop = new GameLoop { Interval = TimeSpan.FromMilliseconds(50) };
			loop.Start();
			try
			{
				// Three 50 ms ticks past the last update; Beats stays 0 because LastAction is
				// still null, so no server traffic has happened yet.
				Until(() => game.Time >= T0.AddMinutes(1).AddMilliseconds(150));
				Assert.Equal(0, Int(game, "Beats.Value"));
				// Two minutes idle is over the one-minute threshold, so the next tick must run
				// "Online"; the later check that LastAction is under a minute old shows that run
				// refreshed it.
				server.LastAction = DateTime.UtcNow.AddMinutes(-2);
				var time = game.Time;
				Until(() => Int(game, "Beats.Value") == 1 && game.Time >= time.AddMilliseconds(150));
			}
			finally
			{
				loop.Stop();
			}
			// Ticks add only Interval to game time, so after a few seconds of wall clock the game
			// is still about a minute past T0.
			Assert.True(game.Time < T0.AddHours(1));
			Assert.True(DateTime.UtcNow - server.LastAction.Value < TimeSpan.FromMinutes(1));
			Assert.Equal(new[] { "Game.Online" }, server.Sent);
			Assert.Equal(1, Int(game, "Beats.Value"));
			game.Messenger.Unsubscribe(handle);

			// A run on the next update outlives a collection before it, and runs once.
			var runs = 0;
			game.Messenger.RunOnNextUpdate(m => runs++);
			// Forcing a collection before the updates checks that the registered run is held
			// strongly; two updates then prove it fires once, not on every update.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			game.Update(game.Time.AddMinutes(1));
			game.Update(game.Time.AddMinutes(1));
			Assert.Equal(1, runs);
		}

		[Fact]
		public void ResourcesAccrueAndDrainWithinBoundsCarryingFractions()
		{
			// Energy gains 1 every 5 minutes toward 10; Hunger loses 1 every minute, with
			// NaturalDirection 2 shown here as draining.
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[
				{" + Res + @",""Id"":""Energy"",""Value"":5,""Max"":10,""OutputRate"":1,""OutputDuration"":""00:05:00"",""OutputMax"":10,""NaturalDirection"":1},
				{" + Res + @",""Id"":""Hunger"",""Value"":3,""Max"":10,""OutputRate"":1,""OutputDuration"":""00:01:00"",""OutputMax"":10,""NaturalDirection"":2}]}", T0);
			var energy = game.Resolver.Lookup<ResourceViewModel>("Energy");
			var hunger = game.Resolver.Lookup<ResourceViewModel>("Hunger");

			// At 12.5 minutes Energy gains two whole units (5 to 7) with 2.5 minutes carried;
			// reaching 10 needs 15 minutes less those 2.5, hence 12.5. Hunger would fall by 12
			// from 3, so it stops at 0.
			game.Update(T0.AddMinutes(12.5));
			Assert.Equal(7, energy.ValueInt);
			Assert.Equal(TimeSpan.FromMinutes(12.5), energy.TimeRemaining);
			Assert.Equal(0, hunger.ValueInt);

			// The half period left over at 12:30 counts towards the next unit.
			game.Update(T0.AddMinutes(15));
			Assert.Equal(8, energy.ValueInt);

			// Accrual stops at Max: 10, with nothing left to wait for, and 11 can't be spent.
			game.Update(T0.AddHours(3));
			Assert.Equal(10, energy.ValueInt);
			Assert.Equal(TimeSpan.Zero, energy.TimeRemaining);
			Assert.True(energy.CanSpend(10));
			Assert.False(energy.CanSpend(11));
			Assert.False(hunger.CanSpend(11));
			// Setting past Max is clamped on assignment, not only by accrual.
			energy.Value = 50;
			Assert.Equal(10, energy.ValueInt);
		}

		/// <summary>
		/// Train needs 1 Energy and 1 Gem and queues an hour-long timer in Training, which holds at
		/// most two; QueueGame is also reused, extended, by the pause test.
		/// </summary>
		const string QueueGame = @"{""Id"":""Game"",""Elements"":[{""Id"":""Cash"",""Value"":0},{""Id"":""Energy"",""Value"":5},{""Id"":""Gems"",""Value"":5},
			{" + Que + @",""Id"":""Training"",""Type"":1,""Limit"":2,""ApplyType"":2,""NotificationType"":1}],
			""Actions"":[{""Id"":""Train"",""Requirements"":[{""Target"":""Energy.Value"",""Value"":1},{""Target"":""Gems.Value"",""Value"":1,""CancelAction"":1}],
				""Timer"":{""Target"":""Training"",""Duration"":""01:00:00"",""Results"":[{""Target"":""Cash.Value"",""Operation"":1,""Value"":10}]}}]}";

		[Fact]
		public async Task TimedActionsCompleteInLineOrAreCancelledWithNotifications()
		{
			var notifications = new RecordingNotifications();
			Use<ILocalNotifications>(notifications, () => new DefaultLocalNotifications());
			var game = EngineTests.Load(QueueGame, T0);
			var train = game.Resolver.Lookup<ActionViewModel>("Train");
			var queue = game.Resolver.Lookup<QueueViewModel>("Training");

			Assert.Null(await train.Execute());
			Assert.Null(await train.Execute());
			// The third run is refused with a Reason because Training already holds its limit of
			// two; only the two accepted runs spent Energy (5 to 3).
			Assert.NotNull(await train.Execute());
			Assert.Equal(2, queue.Queue.Count);
			Assert.Equal(3, Int(game, "Energy.Value"));
			Assert.Equal(TimeSpan.FromHours(2), queue.TotalTimeRemaining);
			// Alerts come 15 minutes early, one per queued instance; the second counts from the
			// first one's end, so it too comes 15 minutes early.
			Assert.Equal(TimeSpan.FromMinutes(45), notifications.Queued["Training/Train-1"]);
			Assert.Equal(TimeSpan.FromMinutes(105), notifications.Queued["Training/Train-2"]);

			// At 90 minutes the first instance (ended at 60) has paid its 10 Cash, and the second,
			// started at 60, is 30 of 60 minutes in, so 50 percent.
			game.Update(T0.AddMinutes(90));
			Assert.Equal(10, Int(game, "Cash.Value"));
			Assert.Single(queue.Queue);
			Assert.Equal(50, (int)queue.PercentComplete);

			// Cancel drops the waiting instance and its alert; the asserts show the Energy it took
			// comes back (3 to 4) while the Gem does not (Gems stay at 3 after two runs).
			train.Cancel();
			Assert.Empty(queue.Queue);
			Assert.False(notifications.Queued.ContainsKey("Training/Train-2"));
			Assert.Equal(4, Int(game, "Energy.Value"));
			Assert.Equal(3, Int(game, "Gems.Value"));
			game.Update(T0.AddHours(5));
			Assert.Equal(10, Int(game, "Cash.Value"));

			// Cancelling the running head starts the one waiting behind it now.
			Assert.Null(await train.Execute());
			Assert.Null(await train.Execute());
			train.Cancel();
			// Cancel at 5 h removed the head, so the second starts at 5 h and has 30 of its 60
			// minutes left at 5.5 h, with no Cash paid.
			game.Update(T0.AddHours(5.5));
			Assert.Equal(10, Int(game, "Cash.Value"));
			Assert.Equal(TimeSpan.FromMinutes(30), queue.TimeRemaining);
		}

		[Theory]
		[InlineData(0, 0, 0, 0, 2, 10)] // Parallel, unlimited: the two run side by side
		[InlineData(1, 1, 1, 1, 1, 10)] // Line, Replace when full: the running one completes now, the new one starts afresh
		[InlineData(1, 0, 1, 1, 1, 16)] // Line, Add when full: the evicted one completes now and its time left is carried over
		public async Task FullQueuesApplyTheirType(int type, int applyType, int limit, int done, int queued, int minutesLeft)
		{
			// The first start runs alone for 4 of its 10 minutes before the second arrives, so an
			// instance cut short has 6 minutes left; with Add that is carried onto the new one's
			// 10, giving 16.
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""Done"",""Value"":0},
				{" + Que + @",""Id"":""Build"",""Type"":" + type + @",""Limit"":" + limit + @",""ApplyType"":" + applyType + @"}],
				""Actions"":[{""Id"":""Start"",""Timer"":{""Target"":""Build"",""Duration"":""00:10:00"",""Results"":[{""Target"":""Done.Value"",""Operation"":1,""Value"":1}]}}]}", T0);
			var build = game.Resolver.Lookup<ActionViewModel>("Game.Start");
			var queue = game.Resolver.Lookup<QueueViewModel>("Build");

			Assert.Null(await build.Execute());
			game.Update(T0.AddMinutes(4));
			Assert.Null(await build.Execute());

			Assert.Equal(done, Int(game, "Done.Value"));
			Assert.Equal(queued, queue.Queue.Count);
			// The newest instance is last in the queue, so its time left reflects what the full
			// queue did with the older one.
			Assert.Equal(TimeSpan.FromMinutes(minutesLeft), queue.Queue[queued - 1].GetTimeRemaining(game.Time));
			// One hour is enough for every case to finish both, which all give 2 Done and an empty
			// queue.
			game.Update(T0.AddHours(1));
			Assert.Equal(2, Int(game, "Done.Value"));
			Assert.Empty(queue.Queue);
		}

		[Fact]
		public async Task ComputedValuesResolveAgainstTheGame()
		{
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""Gold"",""Value"":7},
				{""Id"":""Double"",""Value"":" + V("ExpressionValue", @",""Body"":""[Gold.Value]*2+1""") + @"},
				{""Id"":""Label"",""DataType"":2,""Value"":" + V("StringValue", @",""Format"":""{0} gold at {1:HH:mm}"",""Argument1"":" + V("TargetValue", @",""Target"":""Gold.Value""") + @",""Argument2"":" + V("NowValue", "")) + @"},
				{""Id"":""HasGold"",""Value"":" + V("ExistsValue", @",""Target"":""Gold""") + @"},{""Id"":""HasNone"",""Value"":" + V("ExistsValue", @",""Target"":""Missing""") + @"},
				{""Id"":""Roll"",""Value"":0},{""Id"":""Key"",""DataType"":2},
				{""Id"":""Hero"",""Actions"":[{""Id"":""Pick"",""Results"":[{""Target"":""_picked"",""Value"":" + V("SelfValue", "") + @"}]}]}],
				""Actions"":[{""Id"":""Draw"",""Results"":[{""Target"":""Roll.Value"",""Value"":" + V("RandomValue", @",""MinValue"":1,""MaxValue"":1000000") + @"},
					{""Target"":""Key.Value"",""Value"":" + V("GuidValue", "") + "}]}]}", T0);
			// Game time becomes 01:30 past T0, which the NowValue argument formats as HH:mm in
			// Label.
			game.Update(T0.AddHours(1.5));

			// Body reads Gold live: 7 * 2 + 1 = 15, and after Gold becomes 8, 8 * 2 + 1 = 17.
			Assert.Equal(15, Int(game, "Double.Value"));
			Assert.Equal("7 gold at 01:30", game.Resolver.Lookup("Label.Value").Unwrap());
			Assert.Equal(1, Int(game, "HasGold.Value"));
			Assert.Equal(0, Int(game, "HasNone.Value"));

			// Both follow a change of what they read.
			var changed = new List<string>();
			game.Resolver.Lookup<ElementViewModel>("Double").PropertyChanged += (s, e) => changed.Add("Double." + e.PropertyName);
			game.Resolver.Lookup<ElementViewModel>("Label").PropertyChanged += (s, e) => changed.Add("Label." + e.PropertyName);
			game.Resolver.Lookup<ElementViewModel>("Gold").Value = 8;
			Assert.Contains("Double.Value", changed);
			Assert.Contains("Label.Value", changed);
			Assert.Equal(17, Int(game, "Double.Value"));

			// The same RandomState draws the same roll and key.
			var draw = game.Resolver.Lookup<ActionViewModel>("Game.Draw");
			// Resetting RandomState to the same seed replays the same roll and key and leaves the
			// same state after; the third draw, from the advanced state, gives a different key.
			game.State.RandomState = 12345;
			Assert.Null(await draw.Execute());
			var roll = Int(game, "Roll.Value");
			var key = game.Resolver.Lookup<Property>("Key.Value").Get();
			var after = game.State.RandomState;
			game.State.RandomState = 12345;
			Assert.Null(await draw.Execute());
			Assert.Equal(roll, Int(game, "Roll.Value"));
			Assert.Equal(key, game.Resolver.Lookup<Property>("Key.Value").Get());
			Assert.Equal(after, game.State.RandomState);
			Assert.InRange(roll, 1, 1000000);
			Assert.Matches("^[0-9a-f]{32}$", (string)key);
			Assert.Null(await draw.Execute());
			Assert.NotEqual(key, game.Resolver.Lookup<Property>("Key.Value").Get());

			// SelfValue resolves to the element owning the action, so the _picked parameter holds
			// Hero itself.
			Assert.Null(await game.Resolver.Lookup<ActionViewModel>("Hero.Pick").Execute());
			Assert.Same(game.Resolver.Lookup("Hero"), game.GetParameter("_picked"));
		}

		[Fact]
		public async Task ActionsReadGameParametersByPath()
		{
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""Cash"",""Value"":100},{""Id"":""Hero"",""Value"":1}],
				""Actions"":[{""Id"":""Pay"",""Results"":[{""Target"":""_who.Value"",""Operation"":1,""Value"":" + V("TargetValue", @",""Target"":""_amount""") + "}]}]}", T0);
			var pay = game.Resolver.Lookup<ActionViewModel>("Game.Pay");

			// The action adds _amount into whatever _who points at: Cash 100 + 5 = 105.
			game.SetParameter("_amount", 5);
			game.SetParameterToElement("_who", game.Resolver.Lookup<ElementViewModel>("Cash"));
			Assert.Null(await pay.Execute());
			Assert.Equal(105, Int(game, "Cash.Value"));
			Assert.Equal(5, game.GetParameter("_amount"));

			// A parameter that points at a value follows it.
			game.SetParameterToElement("_who", game.Resolver.Lookup<ElementViewModel>("Hero"));
			// _amount now follows Hero.Value, so each run adds Hero to itself: 1 to 2, then 2 to
			// 4.
			game.SetParameter("_amount", new ParameterValue { Target = new TargetValue { Target = "Hero.Value" } });
			Assert.Null(await pay.Execute());
			Assert.Equal(2, Int(game, "Hero.Value"));
			Assert.Null(await pay.Execute());
			Assert.Equal(4, Int(game, "Hero.Value"));

			// With _who cleared the action still succeeds but reaches no target, so neither value
			// moves.
			game.ClearParameter("_who");
			Assert.Null(game.GetParameter("_who"));
			Assert.Null(await pay.Execute());
			Assert.Equal(105, Int(game, "Cash.Value"));
			Assert.Equal(4, Int(game, "Hero.Value"));
		}

		[Fact]
		public async Task ResourceWithoutRatePaysNoIdleTimeOnceARateIsSet()
		{
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[
				{" + Res + @",""Id"":""Energy"",""Value"":0,""OutputDuration"":""00:05:00"",""OutputMax"":10,""NaturalDirection"":1}],
				""Actions"":[{""Id"":""Boost"",""Results"":[{""Target"":""Energy.OutputRate"",""Value"":1}]}]}", T0);

			// Without an OutputRate the hour passes with no accrual and no carried time.
			game.Update(T0.AddHours(1));
			Assert.Null(await game.Resolver.Lookup<ActionViewModel>("Game.Boost").Execute());
			// Only the 5 minutes since Boost count: one unit (0 to 1), and 9 more units at 5
			// minutes each give 45 minutes to OutputMax 10.
			game.Update(T0.AddMinutes(65));

			Assert.Equal(1, Int(game, "Energy.Value"));
			Assert.Equal(TimeSpan.FromMinutes(45), game.Resolver.Lookup<ResourceViewModel>("Energy").TimeRemaining);
		}

		[Fact]
		public async Task PausedQueuePushesCompletionBackAndRushBringsItForward()
		{
			// The Replace pattern matches only the JSON's tail, appending Pause, Resume and Rush
			// after Train inside the same Actions array.
			var game = EngineTests.Load(QueueGame.Replace(@"}]}}]}", @"}]}},
				{""Id"":""Pause"",""Results"":[{""Target"":""Training.IsEnabled"",""Value"":false}]},
				{""Id"":""Resume"",""Results"":[{""Target"":""Training.IsEnabled"",""Value"":true}]},
				{""Id"":""Rush"",""Results"":[{""Target"":""Training"",""Operation"":2,""Value"":""00:20:00""}]}]}"), T0);
			Func<string, Task<Reason>> run = id => game.Resolver.Lookup<ActionViewModel>("Game." + id).Execute();

			Assert.Null(await run("Train"));
			game.Update(T0.AddMinutes(10));
			Assert.Null(await run("Pause"));
			game.Update(T0.AddMinutes(40));
			game.Update(T0.AddMinutes(70));
			Assert.Null(await run("Resume"));
			game.Update(T0.AddMinutes(80));
			Assert.Equal(0, Int(game, "Cash.Value"));
			// The timer ran 0 to 10 and 70 to 80 only, 20 of 60 minutes, so 40 are left and
			// nothing has been paid.
			Assert.Equal(TimeSpan.FromMinutes(40), game.Resolver.Lookup<QueueViewModel>("Training").TimeRemaining);

			// Rush takes 20 minutes off the 40, so the instance ends at 100 minutes and pays its
			// Cash.
			Assert.Null(await run("Rush"));
			game.Update(T0.AddMinutes(100));
			Assert.Equal(10, Int(game, "Cash.Value"));
		}

		[Fact]
		public async Task ExpressionThatCannotBeEvaluatedGivesZero()
		{
			// One body names an element that doesn't exist and the other is cut off
			// mid-expression; both results still succeed.
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""A"",""Value"":5},{""Id"":""B"",""Value"":5}],
				""Actions"":[{""Id"":""Calc"",""Results"":[
					{""Target"":""A.Value"",""Value"":" + V("ExpressionValue", @",""Body"":""[Missing.Value] + 1""") + @"},
					{""Target"":""B.Value"",""Value"":" + V("ExpressionValue", @",""Body"":""1 +""") + "}]}]}", T0);

			Assert.Null(await game.Resolver.Lookup<ActionViewModel>("Game.Calc").Execute());

			Assert.Equal(0, Int(game, "A.Value"));
			Assert.Equal(0, Int(game, "B.Value"));
		}
	}
}
