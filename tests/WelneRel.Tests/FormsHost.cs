using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using AndroidHost;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace WelneRel.Tests
{
	/// <summary>
	/// The app as on a device: the game server stand-in in-process, a fresh local storage, and the
	/// Android launcher stand-in starting an activity that does for the Forms app what 005's
	/// MainActivity does (the settings, Forms.Init, LoadApplication(new App())). The launcher runs the
	/// main thread and its queue, and reads and taps the screen.
	/// </summary>
	public sealed class FormsHost : IDisposable
	{
		readonly TestServer _server;
		readonly string _storage = Path.Combine(Path.GetTempPath(), "welnerel-" + Guid.NewGuid().ToString("N"));
		readonly ServerEnvironment _environment = Core.Platform.Environment;
		readonly Type _activity;
		readonly TextWriter _output;
		Launcher _launcher;

		/// <summary>
		/// The environment the build sets at start: Production, or Development in a dev build.
		/// </summary>
		static ServerEnvironment _build;

		/// <summary>
		/// The build's start, as MainActivity sets it up, with the server from the setting.
		/// </summary>
		class HostActivity : FormsAppCompatActivity
		{
			protected override void OnCreate(Bundle bundle)
			{
				base.OnCreate(bundle);
				Core.Platform.Environment = _build;
				App.ServerAddress = System.Environment.GetEnvironmentVariable("WELNEREL_SERVER");
				ServiceContainer.Register(() => new AuthenticationClient { Resource = "resource", ClientId = "client", TenantId = "tenant" });
				Xamarin.Forms.Forms.Init(this, bundle);
				LoadApplication(new App());
			}
		}

		/// <summary>
		/// Starts <paramref name="activity"/> (by default the stand-in for MainActivity above), printing
		/// the screens to <paramref name="output"/> if given. The app's files folder is the local
		/// storage, as on Android.
		/// </summary>
		public FormsHost(ServerEnvironment build = ServerEnvironment.Production, Type activity = null, TextWriter output = null)
		{
			_build = build;
			ServiceContainer.Clear();
			_server = TestServer.Start().GetAwaiter().GetResult();
			Environment.SetEnvironmentVariable(PCLStorage.FileSystem.LocalStorageVariable, _storage);
			Android.Content.Context.FilesRoot = _storage;
			_activity = activity ?? typeof(HostActivity);
			_output = output;
			_launcher = Launcher.Start(_activity, _output);
		}

		public Launcher Launcher => _launcher;

		public string ServerAddress => _server.Address;

		public GameViewModel Game => Invoke(() => ServiceContainer.Resolve<GameViewModel>());

		NavigationService Navigation => ServiceContainer.Resolve<NavigationService>();

		/// <summary>
		/// The page whose slots are shown: the topmost modal page, else the main page.
		/// </summary>
		public BasePage Page => Invoke(() => Navigation.BasePage);

		public View Fragment => Invoke(() => Navigation.CurrentFragment);

		public View Popup => Invoke(() => Navigation.CurrentPopup);

		/// <summary>
		/// The views of type T on the shown page, for what the screen draws rather than writes.
		/// </summary>
		public List<T> Find<T>() => Invoke(() => Descendants(Page).OfType<T>().ToList());

		internal static IEnumerable<Xamarin.Forms.Element> Descendants(Xamarin.Forms.Element element) =>
			((IElementController)element).LogicalChildren.SelectMany(child => new[] { child }.Concat(Descendants(child)));

		/// <summary>
		/// Runs <paramref name="func"/> on the main thread, where the app's views and game live.
		/// </summary>
		public T Invoke<T>(Func<T> func) => _launcher.Invoke(func);

		public void Invoke(System.Action action) => _launcher.Invoke(action);

		/// <summary>
		/// Lets the app run until <paramref name="condition"/>, read on the main thread, holds. A
		/// timeout or a crash throws, with what the screen shows.
		/// </summary>
		public void RunUntil(Func<bool> condition, int timeoutMs = 20000)
		{
			var deadline = Environment.TickCount64 + timeoutMs;
			while (true)
			{
				_launcher.WaitIdle();
				if (_launcher.Error != null)
					throw new InvalidOperationException("The app crashed.", _launcher.Error);
				if (_launcher.Invoke(condition))
					return;
				if (Environment.TickCount64 > deadline)
					throw new TimeoutException("Not reached. The screen shows:\n" + Describe());
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// What the screen shows: the page, and its labels, buttons, fields, fragments and popups.
		/// </summary>
		public string Describe() => _launcher.Describe();

		/// <summary>
		/// Taps the shown button named by its text, x:Name or image, as a finger would, and lets the
		/// app run on while the button springs back (its handler runs after that 100 ms animation).
		/// </summary>
		public void Tap(string query)
		{
			if (!_launcher.Tap(query))
				throw new InvalidOperationException($"No enabled button \"{query}\". The screen shows:\n{Describe()}");
			_launcher.RunFor(200);
		}

		public void TypeText(string field, string text)
		{
			if (!_launcher.TypeText(field, text))
				throw new InvalidOperationException($"No text field \"{field}\". The screen shows:\n{Describe()}");
			_launcher.WaitIdle();
		}

		/// <summary>
		/// A finished player (Ann, #7 point guard), with what the given server actions gave them,
		/// whose game opens on the given load screen; returns once <paramref name="shown"/> holds.
		/// </summary>
		public static FormsHost FinishedPlayer(string loadScreen, Func<FormsHost, bool> shown, params string[] serverActions)
		{
			var host = new FormsHost();
			host.RunUntil(() => host.Page is DraftDayPage);
			host.FinishPlayer(loadScreen, serverActions);
			host.RunUntil(() => host.Page is MainPage && shown(host));
			return host;
		}

		/// <summary>
		/// The new player is finished as Ann on another device, and the app is started again.
		/// </summary>
		public void FinishPlayer(string loadScreen, params string[] serverActions)
		{
			RunOnServer("MELTANIALife.Game.Systems.PlayerCreation.CreatePlayer",
				("_PlayerAvatar", "Avatar2"), ("_PlayerPosition", "PointGuard"), ("_PlayerName", "Ann"), ("_PlayerNumber", 7));
			RunOnServer("MELTANIALife.Player.Navigation.LoadScreen.Set", ("_Value", loadScreen));
			foreach (var action in serverActions)
				RunOnServer(action);
			Restart();
		}

		/// <summary>A finished player on the Places map.</summary>
		public static FormsHost OnPlaces(params string[] serverActions) =>
			FinishedPlayer("Places", h => h.Fragment is PlacesFragment, serverActions);

		/// <summary>The value of the element at the path, unwrapped.</summary>
		public object Value(string path) =>
			Invoke(() => Game.Resolver.Lookup<ElementViewModel>(path)?.Value.Unwrap());

		/// <summary>
		/// Runs an action on the player's state that the server keeps, as another device or the
		/// game's staff would (through the admin endpoint); the app sees it on its next login.
		/// </summary>
		public void RunOnServer(string path, params (string Id, object Value)[] parameters) =>
			RunOnServerFor(Invoke(() => Game.State.Username), path, parameters);

		/// <summary>Makes another player on the server, as another device's first start would; returns its username.</summary>
		public string NewPlayerOnServer() => Task.Run(async () =>
			(await new GameClient(new DebugLogger()) { Host = ServerAddress }.NewUser(new LoginRequest { Password = "other" })).State.Username).GetAwaiter().GetResult();

		/// <summary>Runs an action on the kept state of the given player, as RunOnServer does for the app's own.</summary>
		public void RunOnServerFor(string username, string path, params (string Id, object Value)[] parameters)
		{
			var request = new ActionRequest
			{
				Path = path,
				Parameters = parameters.ToDictionary(p => p.Id, p => new ParameterValue { DataType = p.Value is string ? DataType.String : DataType.Integer, Value = p.Value })
			};
			var response = Task.Run(async () =>
			{
				var admin = new GameClient(new DebugLogger()) { Host = ServerAddress };
				await admin.NewUser(new LoginRequest { Password = "admin" });
				return await admin.RunBulkAdminAction(username, new[] { request });
			}).GetAwaiter().GetResult();
			if (!response.Success)
				throw new InvalidOperationException($"The server refused {path}: {response.Reason?.Message}");
		}

		/// <summary>
		/// The process goes and the app is started again from its icon, with the same local storage
		/// and server.
		/// </summary>
		public void Restart()
		{
			Stop();
			ServiceContainer.Clear();
			_launcher = Launcher.Start(_activity, _output);
		}

		void Stop()
		{
			// The game loop ticks on a timer of its own, which outlives the stopped activity here.
			_launcher.Invoke(() =>
			{
				if (ServiceContainer.TryResolve<GameLoop>(out var loop))
					loop.Stop();
			});
			_launcher.Stop();
		}

		public void Dispose()
		{
			Stop();
			ServiceContainer.Clear();
			Core.Platform.Environment = _environment;
			Environment.SetEnvironmentVariable(PCLStorage.FileSystem.LocalStorageVariable, null);
			_server.DisposeAsync().AsTask().GetAwaiter().GetResult();
			if (Directory.Exists(_storage))
				Directory.Delete(_storage, true);
		}
	}
}
