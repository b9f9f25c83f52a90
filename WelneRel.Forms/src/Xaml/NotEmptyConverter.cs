/*
 * Negates the boolean EmptyConverter returns, so it yields true for any non-empty text or list.
 */
using System;
using System.Globalization;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The opposite of EmptyConverter.
	/// </summary>
	public class NotEmptyConverter : EmptyConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return !(bool)base.Convert(value, targetType, parameter, culture);
		}
	}
}
