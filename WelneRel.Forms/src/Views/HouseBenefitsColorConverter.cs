using System;
using System.Globalization;
using WelneRel.Core.Extensions;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// Highlights the room level the house is at: a Current value of 1 gives the selected colour,
	/// anything else no background.
	/// </summary>
	public class HouseBenefitsColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value.Unwrap().ToInt() == 1 ? Application.Current.Resources["HouseBenefitsSelected"] : Color.Transparent;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
