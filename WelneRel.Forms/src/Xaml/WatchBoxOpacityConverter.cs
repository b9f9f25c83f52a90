/*
 * Gives half opacity for the value Inactive. Any other string gives 1F, and a non-string gives the
 * integer 1.
 */
using System.Globalization;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	public class WatchBoxOpacityConverter : Converter
	{

		public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
		    if (value is string)
                return (string)value  == "Inactive" ? 0.5F : 1F;
            
            return 1;
		}
	}
}
