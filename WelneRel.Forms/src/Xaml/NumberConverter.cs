using System;
using System.Globalization;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Formats a number with group separators. IsCompact shortens it to K, M or B with one
	/// decimal, ShowOperators puts "+" before positives, ShowAsCurrency puts "$" before it.
	/// </summary>
	public class NumberConverter : Converter
	{
		public bool IsCompact { get; set; }
		public bool ShowOperators { get; set; }
		public bool ShowAsCurrency { get; set; }

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			value = ConvertValue(value);
			if (value == null || value is ElementExtension.NullElement)
				return string.Empty;

			var number = value.ToDouble();
			var text = IsCompact ? Compact(Math.Abs(number)) : Math.Abs(number).ToString("N0", CultureInfo.CurrentCulture);

			if (ShowAsCurrency)
				text = "$" + text;

			if (number < 0)
				return "-" + text;

			return ShowOperators && number > 0 ? "+" + text : text;
		}

		private static string Compact(double number)
		{
			if (number >= 1e9)
				return (Math.Floor(number / 1e8) / 10).ToString("0.#", CultureInfo.CurrentCulture) + "B";
			if (number >= 1e6)
				return (Math.Floor(number / 1e5) / 10).ToString("0.#", CultureInfo.CurrentCulture) + "M";
			if (number >= 1e4)
				return (Math.Floor(number / 1e2) / 10).ToString("0.#", CultureInfo.CurrentCulture) + "K";
			return number.ToString("N0", CultureInfo.CurrentCulture);
		}
	}
}
