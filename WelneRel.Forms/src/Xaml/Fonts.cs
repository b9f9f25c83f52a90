/*
 * An attached FontType property: when it changes, FontFamily is set on a Label or Button. The enum
 * maps to a style name, and that name maps to a font reference for the current platform.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	public static class Fonts
	{
		public static readonly BindableProperty FontTypeProperty = BindableProperty.CreateAttached(
			"FontType", typeof(FontType?), typeof(Fonts), null, BindingMode.OneWay, propertyChanged: OnFontTypeChanged);
		
		public static FontType? GetFontType(this BindableObject obj)
		{
			return (FontType?)obj.GetValue(FontTypeProperty);
		}

		public static void SetFontType(this BindableObject obj, FontType? value)
		{
			obj.SetValue(FontTypeProperty, value);
		}

		private static void OnFontTypeChanged(BindableObject obj, object oldValue, object newValue)
		{
			// Elements that are neither a Label nor a Button ignore the property.
			if (obj is Label l)
			{
				l.FontFamily = GetFontFamily((FontType?)newValue);
				return;
			}

			if (obj is Xamarin.Forms.Button b)
			{
				b.FontFamily = GetFontFamily((FontType?)newValue);
				return;
			}
		}

		public static string GetFontFamily(FontType? type)
		{
			// A null FontType clears FontFamily, so the platform default font applies.
			if (!type.HasValue)
			{
				return null;
			}

			// Enum members not listed below keep the regular style.
			string fontName = ToFontName("Regular");

			switch (type.Value)
			{
				case FontType.Light:
					fontName = ToFontName("Light");
					break;
				case FontType.LatoItalic:
					fontName = ToFontName("Italic");
					break;
				case FontType.Italic:
					fontName = ToFontName("BlackItalic");
					break;
				case FontType.Bold:
					fontName = ToFontName("Bold");
					break;
				case FontType.Black:
					fontName = ToFontName("Black");
					break;
			}

			return fontName;
		}

		private static string ToFontName(string name)
		{
			// For example, "Bold" on Android becomes "Lato-Bold.ttf#Lato", and on iOS "Lato-Bold".
			switch (Device.OS)
			{
				case TargetPlatform.Android:
					return $"Lato-{name}.ttf#Lato";
				case TargetPlatform.Windows:
				case TargetPlatform.WinPhone:
					return $"/Assets/Lato-{name}.ttf#Lato";
				case TargetPlatform.iOS:
				default:
					return $"Lato-{name}";
			}
		}
	}
}
