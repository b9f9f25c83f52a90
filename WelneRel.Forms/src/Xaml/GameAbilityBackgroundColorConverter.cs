using System;
using System.Globalization;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Colours the chosen ability: SelectedColor when the bound selection equals
	/// ConverterParameter (the ability's id), otherwise transparent.
	/// </summary>
	public class GameAbilityBackgroundColorConverter : IValueConverter
	{
		public Color SelectedColor { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value?.ToString() == parameter?.ToString() ? SelectedColor : Color.Transparent;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
