using System;
using System.Globalization;
using WelneRel.Core.Extensions;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A game bonus as signed percent text, e.g. 15 as "+15%"; no bonus gives an empty text.
	/// </summary>
	public class GameBonusConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var bonus = ConvertValue(value).ToDouble();
			if (bonus == 0)
				return string.Empty;

			return (bonus > 0 ? "+" : string.Empty) + bonus.ToString("0.#", CultureInfo.CurrentCulture) + "%";
		}
	}
}
