/*
 * Returns a bool telling whether the bound value equals the converter parameter, compared by the
 * value's type; any other type gives false. A null parameter instead tests whether the raw value
 * is missing, before any default applies.
 */
using System;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	public class EqualsConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (parameter == null)
			{
				return value == null || value is ElementExtension.NullElement;
			}

			value = ConvertValue(value);

			if (value is bool)
			{
				return (bool)value == parameter.ToBool();
			}
			else if (value is int)
			{
				return (int)value == ((object)parameter).ToInt();
			}
			else if (value is long)
			{
				return (long)value == ((object)parameter).ToInt();
			}
			else if (value is string)
			{
				return parameter.ToString() == (string)value;
			}
			else if (value is TimeSpan ts)
			{
				// Only the parameter's time of day is compared, so "14:30" matches a TimeSpan of
				// 14:30.
				if (DateTime.TryParse(((object)parameter).ToString(), out DateTime time))
				{
					return ts == time.TimeOfDay;
				}

				return false;
			}

			return false;
		}
	}
}
