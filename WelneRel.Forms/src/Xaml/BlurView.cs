using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The dimmed backdrop behind popups; it takes the taps meant for the page beneath.
	/// </summary>
	public class BlurView : ContentView
	{
		public BlurView()
		{
			BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
			GestureRecognizers.Add(new TapGestureRecognizer());
		}
	}
}
