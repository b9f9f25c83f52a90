using System;
using System.IO;
using System.Threading;
using AndroidHost;
using BraneVel.MediationSDK;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.Services;
using WelneRel.Forms.Droid;
using Xunit;
using Context = Android.Content.Context;

namespace WelneRel.Tests
{
	/// <summary>
	/// The SDK jobs: the app started from its icon through the Android launcher stand-in,
	/// then 005's ad and Facebook services as MainActivity registers them, through the bindings (001,
	/// 002) and the Java side of stubs/Android/Java: an ad network with nothing to show and a sign-in
	/// that nobody completes. What the services report goes to the Android log, read here.
	/// </summary>
	public class SdkTests : IDisposable
	{
		readonly string _files = Path.Combine(Path.GetTempPath(), "welnerel-" + Guid.NewGuid().ToString("N"));
		readonly string _filesRoot = Context.FilesRoot;
		readonly TestServer _server;
		readonly Launcher _launcher;

		public SdkTests()
		{
			ServiceContainer.Clear();
			_server = TestServer.Start().GetAwaiter().GetResult();
			Context.FilesRoot = _files;
			_launcher = Launcher.Start(typeof(SplashActivity));
			for (var wait = 0; !(_launcher.CurrentActivity is MainActivity); wait += 50)
			{
				Assert.True(wait < 10000 && _launcher.Error == null, "MainActivity did not start. " + _launcher.Error);
				Thread.Sleep(50);
			}
		}

		/// <summary>
		/// Runs <paramref name="action"/> on the main thread and returns what the Android log got meanwhile.
		/// </summary>
		string Logcat(System.Action action)
		{
			var error = Console.Error;
			var log = new StringWriter();
			Console.SetError(TextWriter.Synchronized(log));
			try
			{
				_launcher.Invoke(action);
			}
			finally
			{
				Console.SetError(error);
			}
			return log.ToString();
		}

		[Fact]
		public void AdsInitialiseWithNoRewardedVideoAndTheShowFails()
		{
			var log = Logcat(() => ServiceContainer.Resolve<IAdService>());
			Assert.Contains("D/WelneRel: Rewarded video available: False", log);
			Assert.False(_launcher.Invoke(() => LorvoDor.IsRewardedVideoAvailable));

			log = Logcat(() => LorvoDor.ShowRewardedVideo());
			Assert.Contains("I/WelneRel: Rewarded video failed: ", log);
		}

		[Fact]
		public void FacebookLoginEndsCancelledAndStaysLoggedOut()
		{
			var facebook = _launcher.Invoke(() => ServiceContainer.Resolve<FacebookService>());

			var log = Logcat(() => facebook.Login());

			Assert.Contains("I/WelneRel: Facebook login cancelled", log);
			Assert.False(facebook.IsSignedIn);
			Assert.Null(facebook.UserId);
		}

		public void Dispose()
		{
			_launcher.Invoke(() =>
			{
				if (ServiceContainer.TryResolve<GameLoop>(out var loop))
					loop.Stop();
			});
			_launcher.Stop();
			ServiceContainer.Clear();
			Context.FilesRoot = _filesRoot;
			_server.DisposeAsync().AsTask().GetAwaiter().GetResult();
			if (Directory.Exists(_files))
				Directory.Delete(_files, true);
		}
	}
}
