using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Resolution without a device: the main page's height once it is laid out, else the design
	/// height, so the scale factor is 1 until a page has a size.
	/// </summary>
	public class DefaultResolution : IResolution
	{
		/// <summary>
		/// The screens are laid out for a 360 x 640 portrait screen.
		/// </summary>
		public const double DesignHeight = 640;

		public double GetHeight()
		{
			var height = Application.Current?.MainPage?.Height ?? 0;
			return height > 0 ? height : DesignHeight;
		}

		public double GetScaleFactor()
		{
			return GetHeight() / DesignHeight;
		}
	}
}
