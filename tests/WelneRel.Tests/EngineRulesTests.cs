/*
 * Runs the rule engine through GameViewModel by loading JSON game definitions and reading values
 * back by dotted path. Most tests load Def, whose elements, actions and single trigger each give
 * one rule something to act on. Nested holds the cases where a run fails. Value, Int and Run
 * resolve paths and execute actions through game.Resolver. Reload writes the saved GameState to
 * JSON and reads it back into a new game over the same definition, so tests can check what
 * survives a save.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>The engine's rules (lookup, conditions, actions, setters, triggers) run through GameViewModel as the program runs them.</summary>
	public class EngineRulesTests
	{
		// Enum numbers: Operation Set 0, Add 1, Subtract 2, Multiply 3, Divide 4, Move 5, Delete 6, Run 7, Event 8, Break 9, Continue 10;
		// Comparison Equal 0, GreaterThan 2, LessThan 3, GreaterThanOrEqual 4, LessThanOrEqual 5, Contains 6, DoesNotContain 7.
		const string T = @"{""$type"":""WelneRel.Core.Models.TargetValue, WelneRel.Core"",""Target"":";

		/// <summary>
		/// T opens a TargetValue object, so a Value written as T, a quoted path and a closing brace
		/// reads that path instead of holding a literal, as Buy's clone of Shop.Sword and Scope's
		/// copy of _x do. Templates is abstract, Shop readonly, Vault lazy, and Training a queue
		/// with Limit 1. GetRich sets Rich to 1 when Cash &gt;= 500 or Gems &gt;= 10.
		/// </summary>
		const string Def = @"{""Id"":""Game"",""Elements"":[
			{""Id"":""Templates"",""IsAbstract"":true,""Elements"":[
				{""Id"":""Unit"",""Value"":5,""Elements"":[{""Id"":""Hp"",""Value"":10}],
				 ""Actions"":[{""Id"":""Heal"",""Results"":[{""Target"":""This.Hp.Value"",""Operation"":1,""Value"":1}]}]}]},
			{""Id"":""Player"",""Elements"":[
				{""Id"":""Cash"",""Value"":100},
				{""Id"":""Gems"",""Value"":3},
				{""Id"":""Name"",""Value"":""bob""},
				{""Id"":""Rich"",""Value"":0},
				{""$type"":""WelneRel.Core.Resource, WelneRel.Core"",""Id"":""Energy"",""Value"":5,""Max"":10,""OutputRate"":1,""OutputDuration"":""00:05:00"",""OutputMax"":10,""NaturalDirection"":1},
				{""Id"":""Bag"",""Elements"":[{""Id"":""Apple"",""Value"":1},{""Id"":""Pear"",""Value"":2},{""Id"":""Plum"",""Value"":3}]},
				{""Id"":""Knight"",""Inherits"":""Templates.Unit"",""Elements"":[{""Id"":""Shield"",""Value"":1}]},
				{""Id"":""Vault"",""IsLazy"":true,""Elements"":[{""Id"":""Gold"",""Value"":7}]}]},
			{""Id"":""Shop"",""IsReadonly"":true,""Elements"":[{""Id"":""Sword"",""Value"":10,""Actions"":[{""Id"":""Polish"",""Results"":[{""Target"":""This.Value"",""Operation"":1,""Value"":1}]}]}]},
			{""$type"":""WelneRel.Core.Queue, WelneRel.Core"",""Id"":""Training"",""Type"":1,""Limit"":1,""ApplyType"":2}],
		 ""Actions"":[
			{""Id"":""Buy"",""Requirements"":[{""Target"":""Player.Cash.Value"",""Value"":30}],
			 ""Restrictions"":[{""Target"":""Player.Gems.Value"",""Comparison"":4,""Value"":1,""Reason"":""NeedGems""}],
			 ""Results"":[{""Id"":""_s"",""Target"":""Player.Bag"",""Operation"":1,""Value"":" + T + @"""Shop.Sword""},""SetId"":""MySword""},
				{""Target"":""_s.Value"",""Operation"":1,""Value"":5}]},
			{""Id"":""Train"",""Requirements"":[{""Target"":""Player.Cash.Value"",""Value"":10},{""Target"":""Player.Gems.Value"",""Value"":1,""CancelAction"":1}],
			 ""Timer"":{""Target"":""Training"",""Duration"":""00:10:00""}},
			{""Id"":""Gate"",""Restrictions"":[
				{""$type"":""WelneRel.Core.Or, WelneRel.Core"",""Conditions"":[{""Target"":""Player.Name.Value"",""Value"":""alice""},{""Target"":""Player.Bag"",""Comparison"":6,""Value"":""Apple""}]},
				{""Target"":""Player.Cash.Value"",""Comparison"":2,""Value"":50,""Reason"":""TooPoor""}]},
			{""Id"":""Ops"",""Results"":[
				{""Target"":""Player.Cash.Value"",""Value"":50},
				{""Target"":""Player.Cash.Value"",""Operation"":1,""Value"":10},
				{""Target"":""Player.Cash.Value"",""Operation"":2,""Value"":20},
				{""Target"":""Player.Cash.Value"",""Operation"":3,""Value"":3},
				{""Target"":""Player.Cash.Value"",""Operation"":4,""Value"":4},
				{""Target"":""Player.Knight"",""Operation"":5,""Value"":" + T + @"""Player.Bag.Apple""},""SetId"":""Apple""},
				{""Target"":""Player.Bag.Pear"",""Operation"":6},
				{""Target"":""Player.Knight.Heal"",""Operation"":7},
				{""Id"":""Ping"",""Target"":""Player.Gems"",""Operation"":8,""Value"":5},
				{""Target"":""Shop.Sword.Value"",""Value"":99}]},
			{""Id"":""Loops"",""Results"":[
				{""Id"":""_i"",""Value"":0},
				{""$type"":""WelneRel.Core.While, WelneRel.Core"",""Restrictions"":[{""Target"":""_i"",""Comparison"":3,""Value"":10}],""Setters"":[
					{""Id"":""_i"",""Operation"":1,""Value"":1},
					{""Operation"":10,""Restrictions"":[{""Target"":""_i"",""Comparison"":5,""Value"":2}]},
					{""Target"":""Player.Gems.Value"",""Operation"":1,""Value"":10},
					{""Operation"":9,""Restrictions"":[{""Target"":""_i"",""Comparison"":4,""Value"":4}]}]},
				{""$type"":""WelneRel.Core.ForEach, WelneRel.Core"",""Target"":""Player.Bag"",""Setters"":[
					{""Operation"":10,""Restrictions"":[{""Target"":""This.Id"",""Value"":""Apple""}]},
					{""Operation"":9,""Restrictions"":[{""Target"":""This.Id"",""Value"":""Plum""}]},
					{""Target"":""This.Value"",""Operation"":3,""Value"":10}]}]},
			{""Id"":""Scope"",""Results"":[
				{""Id"":""_x"",""Value"":5},
				{""Id"":""_x"",""Operation"":1,""Value"":3},
				{""Target"":""Player.Cash.Value"",""Value"":" + T + @"""_x""}},
				{""Id"":""_n"",""Target"":""AddN"",""Operation"":7,""Value"":4}]},
			{""Id"":""AddN"",""Results"":[{""Target"":""Player.Gems.Value"",""Operation"":1,""Value"":" + T + @"""_n""}}]}],
		 ""Triggers"":[{""Id"":""GetRich"",""Restrictions"":[{""$type"":""WelneRel.Core.Or, WelneRel.Core"",""Conditions"":[
				{""Target"":""Player.Cash.Value"",""Comparison"":4,""Value"":500},{""Target"":""Player.Gems.Value"",""Comparison"":4,""Value"":10}]}],
			""Results"":[{""Target"":""Player.Rich.Value"",""Value"":1}]}]}";

		// Fault cases: nested runs, an element requirement, a trigger that holds at load.
		const string Nested = @"{""Id"":""Game"",""Elements"":[{""Id"":""Count"",""Value"":0},{""Id"":""Flag"",""Value"":0},
			{""$type"":""WelneRel.Core.Resource, WelneRel.Core"",""Id"":""Juice"",""Value"":3,""Max"":10,""NaturalDirection"":1}],
		 ""Actions"":[
			{""Id"":""Loop"",""Results"":[{""Target"":""Loop"",""Operation"":7}]},
			{""Id"":""Inner"",""Restrictions"":[{""Target"":""Flag.Value"",""Value"":5,""Reason"":""InnerNo""}]},
			{""Id"":""Outer"",""Results"":[{""Target"":""Count.Value"",""Value"":3},{""Target"":""Inner"",""Operation"":7},{""Target"":""Count.Value"",""Value"":4}]},
			{""Id"":""Drink"",""Requirements"":[{""Target"":""Juice"",""Value"":5,""Reason"":""BuyMoreJuice""}]}],
		 ""Triggers"":[{""Id"":""Init"",""Restrictions"":[{""Target"":""Flag.Value"",""Value"":0}],""Results"":[{""Target"":""Count.Value"",""Operation"":1,""Value"":1}]}]}";

		/// <summary>
		/// Fixed UTC start given to EngineTests.Load, so timer and resource durations measured
		/// against game.Update come out exact.
		/// </summary>
		static readonly DateTime Start = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Reads the value only when the path resolves to a Property; any other result or a missing
		/// path gives null.
		/// </summary>
		static object Value(GameViewModel game, string path) => (game.Resolver.Lookup(path) as Property)?.Get();

		/// <summary>
		/// Convert.ToInt32 turns null into 0, so a missing path reads as 0 instead of throwing;
		/// counts such as Bag.Elements also come through here as integers.
		/// </summary>
		static int Int(GameViewModel game, string path) => Convert.ToInt32(Value(game, path));

		/// <summary>
		/// The tests treat null as success and read a failure's UserMessage or Message from the
		/// returned Reason.
		/// </summary>
		static Task<Reason> Run(GameViewModel game, string action) => game.Resolver.Lookup<ActionViewModel>(action).Execute();

		/// <summary>Saves the state as the server sends it and loads it over the same definition in a new game.</summary>
		static GameViewModel Reload(GameViewModel game, string json)
		{
			// The state goes through text with the engine's serializer rather than being handed
			// over as the same object, so only what is written to JSON reaches the new game.
			var writer = new StringWriter();
			JsonConstants.CreateSerializer().Serialize(writer, game.State);
			// A fresh serializer reads the text back into a new GameState.
			var state = JsonConstants.CreateSerializer().Deserialize<GameState>(new JsonTextReader(new StringReader(writer.ToString())));
			var loaded = new GameViewModel("Test");
			// The new game gets the definition again plus the restored state, so the tests can
			// tell which changes the state carries.
			loaded.Load(EngineTests.Gzip(json), state);
			return loaded;
		}

		[Fact]
		public async Task SavedStateReloadsOverDefinition()
		{
			var game = EngineTests.Load(Def);
			// Buy spends 30 Cash and clones the sword as MySword with 15, Train spends 10 more
			// Cash and a Gem and queues a timer, and Pear is then deleted directly.
			Assert.Null(await Run(game, "Buy"));
			Assert.Null(await Run(game, "Train"));
			game.Resolver.Lookup<ElementViewModel>("Player.Bag.Pear").Delete();

			var loaded = Reload(game, Def);

			// 100 - 30 for Buy - 10 for Train = 60; the clone keeps its +5 while the shop original
			// stays at 10.
			Assert.Equal(60, Int(loaded, "Player.Cash.Value"));
			Assert.Equal(15, Int(loaded, "Player.Bag.MySword.Value"));
			Assert.Equal(10, Int(loaded, "Shop.Sword.Value"));
			// The deletion is part of the saved state, so Pear stays gone though the definition
			// still lists it.
			Assert.Null(loaded.Resolver.Lookup("Player.Bag.Pear"));
			Assert.Equal(1, Int(loaded, "Training.Queue"));
			// Energy was declared with a Resource $type and still resolves as a ResourceViewModel
			// after reload.
			Assert.IsType<ResourceViewModel>(loaded.Resolver.Lookup("Player.Energy"));
		}

		[Fact]
		public void LazyElementLoadsOnLookup()
		{
			var game = EngineTests.Load(Def);
			// Index 7 is Vault, after Cash, Gems, Name, Rich, Energy, Bag and Knight; IsLazy
			// leaves it unloaded at first.
			var vault = game.Resolver.Lookup<ElementViewModel>("Player").Elements[7];
			Assert.False(vault.IsLoaded);

			// Looking up a path inside Vault loads it, which IsLoaded then reports.
			Assert.Equal(7, Int(game, "Vault.Gold.Value"));
			Assert.True(vault.IsLoaded);
		}

		[Fact]
		public void UntypedObjectValueIsSkippedWhole()
		{
			// Note's Value is a JSON object with no $type; the test expects it skipped whole so
			// the parser still reaches Elements and loads Inner.
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""Note"",""Value"":{""Info"":{""A"":1}},""Elements"":[{""Id"":""Inner"",""Value"":2}]}]}");

			Assert.Equal(2, Int(game, "Note.Inner.Value"));
		}

		[Fact]
		public async Task DeletingOneOfTwoSameIdSiblingsKeepsTheOtherOnItsPath()
		{
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""Bag"",""Elements"":[]},{""Id"":""Tpl"",""Value"":1}],
			 ""Actions"":[{""Id"":""Add"",""Results"":[{""Target"":""Bag"",""Operation"":1,""Value"":" + T + @"""Tpl""},""SetId"":""Ball""}]},
				{""Id"":""Drop"",""Results"":[{""Target"":""Bag.Ball"",""Operation"":6}]}]}");

			// Each Add clones Tpl into Bag under SetId Ball, so two runs leave two children with
			// the same Id; Bag.Elements read as an integer gives their count.
			Assert.Null(await Run(game, "Add"));
			Assert.Null(await Run(game, "Add"));
			Assert.Equal(2, Int(game, "Bag.Elements"));
			// Drop deletes by the shared path; one child goes, and Bag.Ball still resolves to the
			// one left.
			Assert.Null(await Run(game, "Drop"));
			Assert.Equal(1, Int(game, "Bag.Elements"));
			Assert.NotNull(game.Resolver.Lookup("Bag.Ball"));
		}

		[Fact]
		public async Task InheritsMergesAncestor()
		{
			var game = EngineTests.Load(Def);

			// Knight takes Value 5, Hp and the Heal action from Templates.Unit and keeps its own
			// Shield.
			Assert.Equal(5, Int(game, "Knight.Value"));
			Assert.Equal(1, Int(game, "Knight.Shield.Value"));
			// Heal's This points at Knight, so its +1 lands on Knight.Hp: 10 + 1 = 11.
			Assert.Null(await Run(game, "Knight.Heal"));
			Assert.Equal(11, Int(game, "Knight.Hp.Value"));
			// Templates is abstract: it serves only as a source for Inherits and doesn't resolve.
			Assert.Null(game.Resolver.Lookup("Templates"));
		}

		[Fact]
		public async Task PathsResolveKeywordsAndProperties()
		{
			var game = EngineTests.Load(Def, Start);
			var r = game.Resolver;
			var gems = r.Lookup<ElementViewModel>("Gems");

			// A bare Id resolves anywhere in the tree, and Path gives the full dotted path from
			// the root.
			Assert.Equal("Game.Player.Gems", gems.Path);
			// The second argument is the context element that This and Parent resolve against.
			Assert.Same(gems, r.Lookup("This", gems));
			Assert.Same(r.Lookup("Player"), r.Lookup("Parent", gems));
			// Previous and Next step between siblings: Gems follows Cash (100) and is followed by
			// Name; Cash is first, so its Previous is null.
			Assert.Equal(100, Int(game, "Gems.Previous.Value"));
			Assert.Same(r.Lookup("Name"), r.Lookup("This.Next", gems));
			Assert.Null(r.Lookup("Cash.Previous"));
			// Elements.First and Elements.Last pick Bag's first and last children, Apple and Plum
			// (3).
			Assert.Same(r.Lookup("Apple"), r.Lookup("Bag.Elements.First"));
			Assert.Equal(3, Int(game, "Bag.Elements.Last.Value"));
			Assert.Equal(3, Int(game, "Bag.Elements"));
			Assert.Equal("bob", Value(game, "Name.Value"));
			// Count is how often the trigger has fired; Cash 100 and Gems 3 meet neither of
			// GetRich's conditions, so it is 0.
			Assert.Equal(0, Int(game, "GetRich.Count"));
			// Energy is 5 of Max 10 and gains 1 every 5 minutes, so filling the 5 missing units
			// takes 5 × 5 = 25 minutes.
			Assert.Equal(TimeSpan.FromMinutes(25), Value(game, "Energy.TimeRemaining"));

			// Train starts a 10-minute timer at Start; 4 minutes later it is 4/10 = 40% done with
			// 10 - 4 = 6 minutes left.
			Assert.Null(await Run(game, "Train"));
			game.Update(Start.AddMinutes(4));
			Assert.Equal(40, Int(game, "Training.PercentComplete"));
			Assert.Equal(TimeSpan.FromMinutes(6), Value(game, "Training.TimeRemaining"));
		}

		[Fact]
		public void ConditionsCombineOrAndComparisons()
		{
			var game = EngineTests.Load(Def);
			// Gate needs both restrictions: Name is alice or Bag contains Apple, and Cash > 50
			// (Comparison 2, GreaterThan).
			var gate = game.Resolver.Lookup<ActionViewModel>("Gate");
			Assert.True(gate.CanExecute);

			// 50 isn't greater than 50, so the second restriction fails and its Reason TooPoor
			// becomes the user message.
			game.Resolver.Lookup<ElementViewModel>("Cash").Value = 50;
			Assert.Equal("TooPoor", gate.GetCannotExecuteReason().UserMessage);

			// Cash 51 passes again, but with Apple deleted and Name still bob both branches of the
			// Or fail.
			game.Resolver.Lookup<ElementViewModel>("Cash").Value = 51;
			game.Resolver.Lookup<ElementViewModel>("Apple").Delete();
			Assert.False(gate.CanExecute);

			// One true branch is enough for the Or.
			game.Resolver.Lookup<ElementViewModel>("Name").Value = "alice";
			Assert.True(gate.CanExecute);
		}

		[Fact]
		public async Task ActionChecksSpendsAndRefunds()
		{
			var game = EngineTests.Load(Def);
			// With 0 Gems the >= 1 restriction fails; the 30 Cash requirement is not taken, so
			// Cash stays 100.
			game.Resolver.Lookup<ElementViewModel>("Gems").Value = 0;
			Assert.Equal("NeedGems", (await Run(game, "Buy")).UserMessage);
			Assert.Equal(100, Int(game, "Cash.Value"));

			var train = game.Resolver.Lookup<ActionViewModel>("Train");
			game.Resolver.Lookup<ElementViewModel>("Gems").Value = 3;
			// Train takes 10 Cash and 1 Gem and fills the single slot of the Training queue.
			Assert.Null(await train.Execute());
			Assert.Equal(90, Int(game, "Cash.Value"));
			Assert.Equal(2, Int(game, "Gems.Value"));
			Assert.Equal(1, Int(game, "Training.Queue"));

			// Cancel refunds the Cash requirement and empties the queue, but the Gems requirement
			// has CancelAction 1 and is not given back, so Gems stays 2.
			train.Cancel();
			Assert.Equal(100, Int(game, "Cash.Value"));
			Assert.Equal(2, Int(game, "Gems.Value"));
			Assert.Equal(0, Int(game, "Training.Queue"));
		}

		[Fact]
		public async Task SetterOperationsApply()
		{
			var game = EngineTests.Load(Def);
			EventMessage ping = null;
			// An event result publishes an EventMessage under its Id, so subscribing to Ping
			// catches the one Ops sends.
			var token = game.Messenger.Subscribe<EventMessage>("Ping", m => ping = m);

			Assert.Null(await Run(game, "Ops"));

			// Cash goes 50, +10 = 60, -20 = 40, ×3 = 120, ÷4 = 30.
			Assert.Equal(30, Int(game, "Cash.Value"));
			// Move takes Apple out of Bag and places it under Knight with SetId Apple.
			Assert.Equal(1, Int(game, "Knight.Apple.Value"));
			Assert.Null(game.Resolver.Lookup("Bag.Apple"));
			Assert.Null(game.Resolver.Lookup("Bag.Pear"));
			Assert.Equal(11, Int(game, "Knight.Hp.Value"));
			// The event's Target is the Gems element and its Value is the 5 from the result.
			Assert.Same(game.Resolver.Lookup("Gems"), ping.Target);
			Assert.Equal(5, Convert.ToInt32(ping.Value));
			// Shop is readonly: the set to 99 doesn't take, yet Ops still returned null.
			Assert.Equal(10, Int(game, "Shop.Sword.Value"));
			GC.KeepAlive(token);
		}

		[Fact]
		public async Task WhileAndForEachHonourBreakAndContinue()
		{
			var game = EngineTests.Load(Def);

			Assert.Null(await Run(game, "Loops"));

			// While: _i goes 1 and 2 (both skipped by Continue, as _i <= 2), 3 (Gems 3 + 10 = 13)
			// and 4 (Gems 23, then Break, as _i >= 4). ForEach: Continue skips Apple, Pear becomes
			// 2 × 10 = 20, and Plum hits Break before its multiply, so it stays 3.
			Assert.Equal(23, Int(game, "Gems.Value"));
			Assert.Equal(1, Int(game, "Apple.Value"));
			Assert.Equal(20, Int(game, "Pear.Value"));
			Assert.Equal(3, Int(game, "Plum.Value"));
		}

		[Fact]
		public async Task ScopedVariablesLiveForOneAction()
		{
			var game = EngineTests.Load(Def);

			Assert.Null(await Run(game, "Scope"));

			// _x is set to 5 and raised by 3, so Cash becomes 8; Run hands Value 4 to AddN as _n,
			// so Gems becomes 3 + 4 = 7.
			Assert.Equal(8, Int(game, "Cash.Value"));
			Assert.Equal(7, Int(game, "Gems.Value"));
			// The scoped variable ends with its action and no longer resolves.
			Assert.Null(game.Resolver.Lookup("_x"));
		}

		[Fact]
		public async Task AssignClonesUnderSetId()
		{
			var game = EngineTests.Load(Def);

			Assert.Null(await Run(game, "Buy"));

			// Buy takes its 30 Cash requirement: 100 - 30 = 70.
			Assert.Equal(70, Int(game, "Cash.Value"));
			// The clone is named by SetId and placed under Player.Bag; the +5 result on _s edits
			// the clone (10 + 5 = 15), not Shop.Sword.
			Assert.Equal("Game.Player.Bag.MySword", game.Resolver.Lookup<ElementViewModel>("MySword").Path);
			Assert.Equal(15, Int(game, "MySword.Value"));
			Assert.Equal(10, Int(game, "Shop.Sword.Value"));
		}

		[Fact]
		public void TriggerFiresWhenWatchedValueChanges()
		{
			var game = EngineTests.Load(Def);

			// 499 meets neither branch of GetRich's Or, so Rich stays 0.
			game.Resolver.Lookup<ElementViewModel>("Cash").Value = 499;
			Assert.Equal(0, Int(game, "Rich.Value"));
			// Gems 10 meets the >= 10 branch, and the trigger sets Rich to 1.
			game.Resolver.Lookup<ElementViewModel>("Gems").Value = 10;
			Assert.Equal(1, Int(game, "Rich.Value"));
			// Cash 500 changes a watched value while the condition still holds, so the trigger
			// fires again and Count reaches 2.
			game.Resolver.Lookup<ElementViewModel>("Cash").Value = 500;
			Assert.Equal(2, Int(game, "GetRich.Count"));
		}

		[Fact]
		public async Task UntypedPropertiesCompareAndComputeAsIntegers()
		{
			// A and B have no Value and Energy has no output settings; the test expects
			// Bag.Elements to compare as the count, 2 > 1, and Energy.Max to add as 10 + 5 = 15.
			var game = EngineTests.Load(@"{""Id"":""Game"",""Elements"":[{""Id"":""Bag"",""Elements"":[{""Id"":""A""},{""Id"":""B""}]},
				{""$type"":""WelneRel.Core.Resource, WelneRel.Core"",""Id"":""Energy"",""Value"":5,""Max"":10}],
			 ""Actions"":[{""Id"":""Grow"",""Restrictions"":[{""Target"":""Bag.Elements"",""Comparison"":2,""Value"":1}],
				""Results"":[{""Target"":""Energy.Max"",""Operation"":1,""Value"":5}]}]}", Start);

			Assert.Null(await Run(game, "Grow"));
			Assert.Equal(15, Int(game, "Energy.Max"));
		}

		[Fact]
		public async Task NestedRunFailureAbortsTheCaller()
		{
			var game = EngineTests.Load(Nested);

			// Loading Nested fires Init once (Count 1); Outer sets Count to 3, runs Inner, whose
			// restriction fails with InnerNo, and returns that failure without running its last
			// step, which would set Count to 4.
			Assert.Equal("InnerNo", (await Run(game, "Outer")).UserMessage);
			Assert.Equal(3, Int(game, "Count.Value"));
			// Loop runs itself; the recursion is expected to end in a failed Reason whose Message
			// starts with Stackoverflow.
			Assert.StartsWith("Stackoverflow", (await Run(game, "Loop")).Message);
		}

		[Fact]
		public async Task ElementRequirementReportsJuiceShortfall()
		{
			var game = EngineTests.Load(Nested);

			// The requirement targets the Juice element itself: with 3 of the needed 5 the action
			// fails with BuyMoreJuice, the shortfall 5 - 3 = 2 is stored as _JuiceShortAmount, and
			// no Juice is taken.
			Assert.Equal("BuyMoreJuice", (await Run(game, "Drink")).UserMessage);
			Assert.Equal(2, Convert.ToInt32(game.GetParameter("_JuiceShortAmount")));
			Assert.Equal(3, Int(game, "Juice.Value"));
		}

		[Fact]
		public void RestoredStateDoesNotRerunTriggers()
		{
			var game = EngineTests.Load(Nested);
			// Init holds at load because Flag is 0, so it adds 1 to Count.
			Assert.Equal(1, Int(game, "Count.Value"));

			// Reloading over the saved state leaves Count at 1, so Init did not fire a second
			// time.
			Assert.Equal(1, Int(Reload(game, Nested), "Count.Value"));
		}

		[Fact]
		public async Task ClonedActionWorksAfterReload()
		{
			var game = EngineTests.Load(Def);
			Assert.Null(await Run(game, "Buy"));

			var loaded = Reload(game, Def);

			// MySword was cloned from Shop.Sword with its Polish action; after reload that action
			// still runs with This as the clone, 15 + 1 = 16, and the original stays at 10.
			Assert.Null(await Run(loaded, "MySword.Polish"));
			Assert.Equal(16, Int(loaded, "MySword.Value"));
			Assert.Equal(10, Int(loaded, "Shop.Sword.Value"));
		}
	}
}
