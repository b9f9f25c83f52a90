using System;
using System.Globalization;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A place that can be unlocked now pulses; other states are still.
	/// </summary>
	public class PlaceAnimationConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ConvertValue(value)?.ToString() == "Unlockable" ? AnimationType.Pulse : (AnimationType?)null;
		}
	}
}
