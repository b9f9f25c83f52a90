/*
 * Picks a color for a bound ElementViewModel: transparent when the input is not an element, white
 * for the parameter "White", and otherwise the application resource whose key is the parameter
 * text. Only the one-way conversion is supported.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
   public class BankingCardConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var element = value as ElementViewModel;
            if (element != null && parameter.ToString() != null)
            {
                // A zero value takes priority over the parameter, so even "White" gives
                // transparent.
                if (element?.Value.Unwrap()?.ToInt() == 0)
                {
                    return Color.Transparent;
                }
                else if (parameter.ToString() == "White")
                {
                    return Color.White;
                }

                
                return (Color)Application.Current.Resources[parameter.ToString()];
                
            }
            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
