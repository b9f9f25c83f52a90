using System;
using System.Globalization;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Formats a duration as "2d 5h", "1:05:09" or "5:09". With IsFullDate a point in time is
	/// shown as a local long date.
	/// </summary>
	public class TimeConverter : Converter
	{
		public bool IsFullDate { get; set; }

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			value = ConvertValue(value);
			if (value == null || value is ElementExtension.NullElement)
				return string.Empty;

			if (IsFullDate)
				return value.ToDateTime().ToLocalTime().ToString("D", CultureInfo.CurrentCulture);

			var time = value.ToTimeSpan();
			if (time < TimeSpan.Zero)
				time = TimeSpan.Zero;

			if (time.TotalDays >= 1)
				return $"{time.Days}d {time.Hours}h";

			return time.ToString(time.TotalHours >= 1 ? @"h\:mm\:ss" : @"m\:ss", CultureInfo.InvariantCulture);
		}
	}
}
