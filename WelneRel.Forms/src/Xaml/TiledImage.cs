namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// An image that the platform repeats over its whole area instead of stretching it.
	/// </summary>
	public class TiledImage : Image
	{
	}
}
