/*
 * Formats a number, a numeric string or a ComputedValue through a NumberConverter, then appends a
 * slash and the localized word Hour in upper case. Any other value gives an empty string.
 */
using System;
using System.Globalization;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;

namespace WelneRel.Forms.Xaml
{
    public class PerHourConverter : Converter
    {
        /// <summary>
        /// This is static, so every PerHourConverter shares one NumberConverter. Each Convert call
        /// writes its own three flags to it first, so settings from another instance don't carry
        /// over.
        /// </summary>
        static readonly NumberConverter _converter = new NumberConverter();
        public bool IsCompact { get; set; }
        public bool ShowOperators { get; set; }
        public bool ShowCurrency { get; set; }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            _converter.IsCompact = IsCompact;
            _converter.ShowOperators = ShowOperators;
            _converter.ShowAsCurrency = ShowCurrency;

            var value1 = value as string;
            if (value1 != null || value is int || value is double || value is long)
            {
                value = _converter.Convert(value, targetType, parameter, culture);
                // E.g. if the number formats as 12 and Hour localizes to Hour, the result is
                // 12/HOUR.
                return value + "/" + "Hour".Localize().ToUpper();
            }

            ComputedValue computed = value as ComputedValue;
            if (computed != null)
            {
                value = computed.Calculate();
                value = _converter.Convert(value, targetType, parameter, culture);
                return value + "/" + "Hour".Localize().ToUpper();
            }

            return string.Empty;
        }
    }
}
