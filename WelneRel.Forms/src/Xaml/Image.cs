namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The game's image; the base of its tinted, tiled and toggled images.
	/// </summary>
	public class Image : Xamarin.Forms.Image
	{
	}
}
