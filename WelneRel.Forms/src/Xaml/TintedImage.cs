using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// An image whose opaque pixels the platform paints in TintColor.
	/// </summary>
	public class TintedImage : Image
	{
		public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(TintedImage), Color.Default);

		public Color TintColor
		{
			get { return (Color)GetValue(TintColorProperty); }
			set { SetValue(TintColorProperty, value); }
		}
	}
}
