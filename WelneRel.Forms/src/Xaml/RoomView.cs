using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// One room of the house, a tappable tile that RoomLayout places by its grid position.
	/// </summary>
	public class RoomView : Button
	{
		public int XValue { get; set; }
		public int YValue { get; set; }

		public RoomView()
		{
			BackgroundColor = Color.Transparent;
			WidthRequest = ResolutionExtensions.Scale(100);
			HeightRequest = ResolutionExtensions.Scale(100);
		}
	}
}
