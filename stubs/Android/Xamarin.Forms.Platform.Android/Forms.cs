// Stand-in for Xamarin.Forms.Platform.Android (XF 5), written for this project: Forms.Init and ExportRendererAttribute.
using System;
using System.Collections;
using System.Reflection;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency (typeof (SystemResourcesProvider))]
[assembly: Xamarin.Forms.Dependency (typeof (Deserializer))]

namespace Xamarin.Forms
{
	public static class Forms
	{
		/// <summary>The activity given to the last <see cref="Init"/>.</summary>
		public static Context Context { get; private set; }

		public static bool IsInitialized { get; private set; }

		/// <summary>Sets the Android platform services and registers the exported renderers. The calling thread is the UI thread.</summary>
		public static void Init (Context activity, Bundle bundle)
		{
			Context = activity;
			if (IsInitialized) {
				(Ticker.Default as AndroidTicker)?.Restart ();
				// A new process starts Forms' static layout batching afresh: a relayout an ended run left queued would keep it waiting.
				typeof (Layout).GetField ("s_relayoutInProgress", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, false);
				((IList) typeof (Layout).GetField ("s_resolutionList", BindingFlags.Static | BindingFlags.NonPublic).GetValue (null)).Clear ();
				return;
			}
			if (Looper.MainLooper.Thread == null)
				Looper.PrepareMainLooper ();
			Device.PlatformServices = new AndroidPlatformServices ();
			Device.Info = new AndroidDeviceInfo (activity);
			Device.SetIdiom (TargetIdiom.Phone);
			Device.SetFlowDirection (FlowDirection.LeftToRight);
			Registrar.RegisterAll (new [] { typeof (ExportRendererAttribute), typeof (ExportFontAttribute) });
			IsInitialized = true;
		}
	}

	[AttributeUsage (AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute (Type handler, Type target) : base (handler, target) { }
		public ExportRendererAttribute (Type handler, Type target, Type[] supportedVisuals) : base (handler, target, supportedVisuals) { }
	}
}
