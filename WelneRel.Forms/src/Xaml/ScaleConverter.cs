using System;
using System.Globalization;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A number in design units times the scale factor.
	/// </summary>
	public class ScaleConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ResolutionExtensions.Scale(ConvertValue(value).ToDouble());
		}
	}
}
