// Stand-in for Xamarin.Forms.Platform.Android (XF 5), written for this project: colour and font conversions.
using AColor = Android.Graphics.Color;
using Typeface = Android.Graphics.Typeface;

namespace Xamarin.Forms.Platform.Android
{
	public static class ColorExtensions
	{
		public static AColor ToAndroid (this Color self) => AColor.Argb ((int) (255 * self.A), (int) (255 * self.R), (int) (255 * self.G), (int) (255 * self.B));
	}

	public static class FontExtensions
	{
		public static Typeface ToTypeface (this Font self) => Typeface.Create (self.FontFamily, (global::Android.Graphics.TypefaceStyle) self.FontAttributes);
	}
}
