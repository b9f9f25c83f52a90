using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The container of a fragment: its content is clipped to its bounds, and the page reads the
	/// fragment's Theme settings from it.
	/// </summary>
	public class MaskedContentView : ContentView
	{
		public MaskedContentView()
		{
			IsClippedToBounds = true;
		}
	}
}
