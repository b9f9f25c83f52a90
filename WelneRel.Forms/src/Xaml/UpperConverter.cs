using System;
using System.Globalization;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The value as (localized) text in upper case.
	/// </summary>
	public class UpperConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return base.Convert(value, typeof(string), parameter, culture)?.ToString().ToUpper();
		}
	}
}
