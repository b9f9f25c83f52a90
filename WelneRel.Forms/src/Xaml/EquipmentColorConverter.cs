using System;
using System.Globalization;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Colours a gear item by its rarity, read from its Type child (1 Popular to 6 Apex): the
	/// rarity's colour resource, or with IsEndColorConverter its "End" colour.
	/// </summary>
	public class EquipmentColorConverter : IValueConverter
	{
		private static readonly string[] Rarities = { "Popular", "Unique", "Rare", "Superior", "Heroic", "Apex" };

		public bool IsEndColorConverter { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var type = (value as ElementViewModel)?.LookupChildAsInt("Type") ?? 0;
			if (type < 1 || type > Rarities.Length)
				return Color.Transparent;

			object color;
			var key = Rarities[type - 1] + (IsEndColorConverter ? "End" : "");
			return Application.Current.Resources.TryGetValue(key, out color) ? color : Color.Transparent;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
