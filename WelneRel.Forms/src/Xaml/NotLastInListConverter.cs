/*
 * Tells whether the bound item is not the last entry of the ListView or ItemsView given as
 * parameter. A null value or null parameter gives false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml {
    public class NotLastInListConverter : Converter 
		{
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return false;
            
            var items = new List<object>();

            if (parameter is ListView) {
                items = ((ListView)parameter).ItemsSource.Cast<object>().ToList();
            } else if (parameter is ItemsView) {
                items = ((ItemsView)parameter).ItemsSource.Cast<object>().ToList();
            }

            // Any other parameter leaves the list empty, and IndexOf's -1 then equals Count - 1,
            // giving false.
            return items.IndexOf(value) != items.Count() - 1;
        }
    }
}
