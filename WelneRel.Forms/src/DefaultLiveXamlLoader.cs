using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// No live XAML reloading: views are built once from the compiled XAML.
	/// </summary>
	public class DefaultLiveXamlLoader : ILiveXamlLoader
	{
		public void Watch(Element view)
		{
		}
	}
}
