/*
 * Maps each DisplayFormat to a new value converter, so a binding can show a value in the format
 * chosen for it; three formats share NumberConverter and differ only by its flags.
 */
using WelneRel.Core;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The converter that shows values of a DisplayFormat.
	/// </summary>
	public static class DisplayFormatExtensions
	{
		public static IValueConverter ToConverter(this DisplayFormat format)
		{
			switch (format)
			{
				case DisplayFormat.Number:
					return new NumberConverter();
				case DisplayFormat.NumberCompact:
					return new NumberConverter { IsCompact = true };
				case DisplayFormat.Currency:
					return new NumberConverter { ShowAsCurrency = true };
				case DisplayFormat.Time:
					return new TimeConverter();
				case DisplayFormat.Percent:
					return new PercentConverter();
				// Any other format returns null, so the caller gets no converter for it.
				default:
					return null;
			}
		}
	}
}
