// The Android launcher stand-in written for this project: the command line. Starts the app's MainLauncher activity and feeds it standard input.
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace AndroidHost
{
	static class Program
	{
		/// <summary>Usage: Launcher [app.dll]. Without an argument the app is looked for beside the launcher (a ProjectReference puts it there).</summary>
		static int Main (string[] args)
		{
			var assemblies = args.Length > 0 ? new [] { Assembly.LoadFrom (Path.GetFullPath (args [0])) } : Launcher.LoadAppAssemblies (AppContext.BaseDirectory);
			var activity = Launcher.FindMainLauncher (assemblies);
			if (activity == null) {
				Console.Error.WriteLine ("No activity with [Activity(MainLauncher = true)] found.");
				return 2;
			}
			// On Android the app's files folder is also PCLStorage's local storage: one folder holds both.
			var storage = Environment.GetEnvironmentVariable ("WELNEREL_LOCAL_STORAGE");
			if (!string.IsNullOrEmpty (storage))
				Android.Content.Context.FilesRoot = storage;
			var launcher = Launcher.Start (activity, Console.Out);
			new Thread (() => {
				string line;
				while ((line = Console.In.ReadLine ()) != null && launcher.Command (line)) { }
				launcher.Stop ();
			}) { IsBackground = true, Name = "input" }.Start ();
			launcher.WaitEnded ();
			return launcher.Error == null ? 0 : 1;
		}
	}
}
