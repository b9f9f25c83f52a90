using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Reaches the native renderer the platform attached to a view, e.g. to read a list's scroll
	/// offset; null before the view is rendered or without a platform.
	/// </summary>
	public static class Renderers
	{
		private const string PlatformType = "Xamarin.Forms.Platform.Android.Platform";
		private static BindableProperty _rendererProperty;

		public static object GetRenderer(VisualElement element)
		{
			var property = _rendererProperty ?? (_rendererProperty = FindRendererProperty());
			return property == null ? null : element.GetValue(property);
		}

		private static BindableProperty FindRendererProperty()
		{
			var platform = Device.PlatformServices?.GetAssemblies().Select(a => a.GetType(PlatformType)).FirstOrDefault(t => t != null);
			return platform?.GetField("RendererProperty", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(null) as BindableProperty;
		}
	}
}
