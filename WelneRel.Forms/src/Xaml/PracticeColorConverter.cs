using System;
using System.Globalization;
using WelneRel.Core.Extensions;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Gives the colour of a drill's practice type: the application colour named by the value,
	/// or the practice colour when no such resource exists.
	/// </summary>
	public class PracticeColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var key = value.Unwrap()?.ToString();
			if (key != null && Application.Current.Resources.TryGetValue(key, out var color) && color is Color)
				return color;
			return Application.Current.Resources["PracticeEndColor"];
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
