/*
 * Turns an item into its 1-based position in the ListView passed as parameter, e.g. the third item
 * gives 3. A null value or parameter, or an item not in ItemsSource (IndexOf gives -1), gives 0.
 * ItemsSource is copied into a list on each call.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    public class IndexConverter : Converter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return 0;
            return ((ListView)parameter).ItemsSource.Cast<object>().ToList().IndexOf(value) + 1;
        }
    }
}
