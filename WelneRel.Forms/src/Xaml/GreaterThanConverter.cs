using System;
using System.Globalization;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Returns whether the bound value is greater than ConverterParameter, both read as numbers.
	/// </summary>
	public class GreaterThanConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			value = ConvertValue(value);
			return value.ToDouble() > ((object)parameter).ToDouble();
		}
	}
}
