using System;
using System.Globalization;
using WelneRel.Core.Extensions;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A player position id as its text, or with IsImage as its icon (the text tagged "Icon").
	/// </summary>
	public class PositionConverter : Converter
	{
		public bool IsImage { get; set; }

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var id = ConvertValue(value)?.ToString();
			if (string.IsNullOrEmpty(id) || value is ElementExtension.NullElement)
				return null;

			if (!IsImage)
				return id.Localize(Tag, Parent);

			var icon = id.Localize("Icon", Parent);
			return new FileImageSource { File = icon.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? icon : icon + ".png" };
		}
	}
}
