using System;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Colours a rankings tab: the tab whose type (the parameter) is the shown Type is active.
	/// </summary>
	public class RankingTabColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var active = value != null && Equals(value.ToString(), parameter?.ToString());
			return (Color)Application.Current.Resources[active ? "RankingNavActive" : "RankingNavInactive"];
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
