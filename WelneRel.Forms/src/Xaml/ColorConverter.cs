/*
 * Turns a color name, or a ComputedValue that calculates to one, into a Color by looking it up in
 * the application's resource dictionary, and falls back to white.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Xaml
{
	public class ColorConverter : IValueConverter
	{
		#region IValueConverter implementation

	    public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
	    {
	        ComputedValue computed = value as ComputedValue;
            if (computed != null)
                value = computed.Calculate();

	        // The resource found under the key is cast to Color, so the key must name a Color
	        // resource. Non-strings and unknown keys give white.
	        if (value is string && Application.Current.Resources.ContainsKey(value.ToString()))
                return (Color)Application.Current.Resources[value.ToString()];
	        return Color.White;
	    }

	    /// <summary>
	    /// Conversion is one-way only: converting back throws.
	    /// </summary>
	    public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
	    {
	        throw new NotImplementedException();
	    }

	    #endregion
	}
}
