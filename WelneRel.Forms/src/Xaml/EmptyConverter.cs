using System;
using System.Collections;
using System.Globalization;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// True for no value: null, the missing-element placeholder, an empty text or an empty list.
	/// </summary>
	public class EmptyConverter : Converter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			value = ConvertValue(value);

			if (value == null || value is ElementExtension.NullElement)
				return true;

			if (value is string text)
				return text.Length == 0;

			if (value is FilteredElements<Core.ViewModels.ElementViewModel[]> wrapped)
				value = wrapped.Elements;

			return value is IEnumerable list && !list.GetEnumerator().MoveNext();
		}
	}
}
