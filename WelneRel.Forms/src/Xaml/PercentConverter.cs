using System;
using System.Globalization;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A number of percent as text, e.g. 42 as "42%".
	/// </summary>
	public class PercentConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Math.Round(ConvertValue(value).ToDouble()).ToString(CultureInfo.CurrentCulture) + "%";
		}
	}
}
