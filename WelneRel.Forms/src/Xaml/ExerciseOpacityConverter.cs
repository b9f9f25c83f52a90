/*
 * Maps a bound value to an opacity: null, or any value whose ToInt result is 1, gives full
 * opacity, and every other value gives half.
 */
using System;
using Xamarin.Forms;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Exercise opacity converter.
	/// </summary>
	public class ExerciseOpacityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null returns the boxed int 1, not the double 1.0 returned below.
			if (value == null) {
				return 1;
			}

			var number = value.ToInt();

			return number == 1 ? 1.0 : 0.5;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
