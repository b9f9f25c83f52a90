using System;
using System.Globalization;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Picks TintColor for a set value (1 or true) and OriginalColor otherwise. With
	/// EqualConverter the test is inverted into "equals ConverterParameter gives OriginalColor".
	/// </summary>
	public class TintColorConverter : Converter
	{
		private static readonly EqualsConverter _equals = new EqualsConverter();

		public Color OriginalColor { get; set; }
		public Color TintColor { get; set; }
		public bool EqualConverter { get; set; }

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (EqualConverter)
				return (bool)_equals.Convert(value, typeof(bool), parameter, culture) ? OriginalColor : TintColor;

			return (bool)base.Convert(value, typeof(bool), parameter, culture) ? TintColor : OriginalColor;
		}
	}
}
