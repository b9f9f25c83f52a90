/*
 * Picks a progress color from the application's resources: a value above 15 or a null value maps
 * to GreenGradient, and 15 or below maps to RedGradient.
 */
using System;
using Xamarin.Forms;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Class that can convert percent to the progress color
	/// </summary>
	public class PercentColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null) {
				return (Color)Application.Current.Resources["GreenGradient"];
			}

			var percent = value.ToDouble();
			// The threshold is exclusive, so 15 gives red and 15.5 gives green.
			if (percent > 15) {
				return (Color)Application.Current.Resources["GreenGradient"];
			} else {
				return (Color)Application.Current.Resources["RedGradient"];
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
