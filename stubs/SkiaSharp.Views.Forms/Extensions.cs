// Replacement of SkiaSharp.Views.Forms (not served here): the colour conversion DottedLine calls.
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
	public static class Extensions
	{
		public static SKColor ToSKColor(this Color color)
		{
			return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
		}
	}
}
