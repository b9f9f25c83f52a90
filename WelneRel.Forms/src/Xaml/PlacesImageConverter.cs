/*
 * Builds a localized icon key from a place and a state variant. The variant comes from a string
 * value or a calculated ComputedValue. It is prefixed with a PlaceView's PlaceId or with a string
 * parameter, then passed to Localize("Icon").
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Xaml
{
	public class PlacesImageConverter : IValueConverter
	{
		#region IValueConverter implementation

		public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
	        string variant = string.Empty;
	        if (value is string)
	            variant = value as string;
	        else
	        {
	            ComputedValue computed = value as ComputedValue;
	            if (computed != null)
	            {
	                value = computed.Calculate();
	                variant = value.ToString();
	            }
	        }

            // Unlockable places use the Locked icon; e.g. parameter Bank with value Unlockable
            // gives BankLocked.
            if (variant == "Unlockable")
                variant = "Locked";
            
            // A PlaceView needs a non-empty variant. A string parameter is used even when the
            // variant is empty, giving the parameter alone. Anything else returns null.
            if (!string.IsNullOrEmpty(variant) && parameter != null && parameter is PlaceView)
	            return (((PlaceView)parameter).PlaceId + variant).Localize("Icon");
	        else if (parameter is string)
	            return (parameter + variant).Localize("Icon");

            return null;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
