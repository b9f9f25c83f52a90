using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The player's fame profile over the main page; its binding context is the player element.
	/// </summary>
	public partial class FamePopup : ContentView
	{
		public FamePopup()
		{
			InitializeComponent();
		}
	}
}
