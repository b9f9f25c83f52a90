using System;
using System.Globalization;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The application style named after a status value plus "Style", e.g. "Active" gives the
	/// resource "ActiveStyle"; null when there is none.
	/// </summary>
	public class StatusStyleConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var status = ConvertValue(value)?.ToString();
			return status != null && Application.Current.Resources.TryGetValue(status + "Style", out var style) ? style : null;
		}
	}
}
