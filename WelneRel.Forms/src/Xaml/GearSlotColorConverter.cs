using System;
using System.Globalization;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Colours an equip slot's circle (or with IsTextColorConverter its number): green when the
	/// bound active slot id equals ConverterParameter (the slot's name), otherwise dim.
	/// </summary>
	public class GearSlotColorConverter : IValueConverter
	{
		public bool IsTextColorConverter { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var active = ((value as ElementViewModel)?.Value ?? value).Unwrap()?.ToString();
			if (active == parameter?.ToString())
				return Application.Current.Resources["GreenGradient"];
			return IsTextColorConverter ? Color.White : Application.Current.Resources["GearEquipCircleBorder"];
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
