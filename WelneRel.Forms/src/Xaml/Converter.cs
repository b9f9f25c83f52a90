/*
 * Turns a bound value into what the target property's type needs. ConvertValue unwraps the value
 * and puts DefaultValue in place of null, or in place of the NullElement placeholder when a
 * default is set. Convert then checks for a DateTime value first and otherwise picks a helper by
 * target type. Text, image paths and color text are localized with Tag and Parent while Localize
 * is on, which it is by default. ConvertBack passes the value through unchanged.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	public class Converter : IValueConverter
	{
		private static readonly LayoutOptionsConverter _layoutOptionsConverter = new LayoutOptionsConverter();

		public ElementViewModel Parent { get; set; }
		public string Tag { get; set; }

		public bool ToUpper { get; set; }
		public bool ToLower { get; set; }

		public bool Localize { get; set; }

		public object DefaultValue { get; set; }

		public Converter()
		{
			Localize = true;
		}

		protected virtual object ConvertValue(object value)
		{
			value = value.Unwrap();

			if (value is null)
			{
				value = DefaultValue;
			}
			else if (value is ElementExtension.NullElement && DefaultValue != null)
			{
				value = DefaultValue;
			}

			return value;
		}

		private bool ConvertBool(object value)
		{
			// Numbers count as true only when they equal 1, and strings only when they are "1", so
			// 2 or "true" give false. Other types, such as bool or double, go to
			// Convert.ToBoolean.
			if (value is int)
			{
				return (int)value == 1;
			}

			if (value is long)
			{
				return (long)value == 1;
			}

			if (value is string)
			{
				return (string)value == "1";
			}

			return System.Convert.ToBoolean(value);
		}

		private ImageSource ConvertImage(object value)
		{
			if (value == null || value is ElementExtension.NullElement)
			{
				return null;
			}

			string path = value.ToString();

			if (Localize)
			{
				path = path.Localize(Tag, Parent);
			}

			// Localizing can map a path to an empty string, which means no image.
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			// For example, "icons/star" becomes "icons/star.png", while "star.PNG" stays as it is
			// because the check ignores case.
			if (!path.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
			{
				path += ".png";
			}

			return new FileImageSource { File = path };
		}

		private object ConvertLayoutOptions(object value)
		{
			if (value == null)
			{
				return default(LayoutOptions);
			}

			try
			{
				// Text the parser rejects falls back to default LayoutOptions instead of throwing
				// into the binding.
				return _layoutOptionsConverter.ConvertFromInvariantString(value.ToString());
			}
			catch
			{
				return default(LayoutOptions);
			}
		}

		private string ConvertString(object value)
		{
			if (value == null)
			{
				return null;
			}

			string result = value.ToString();

			if (Localize)
			{
				result = result.Localize(Tag, Parent);
			}

			// ToUpper wins when both flags are set.
			if (ToUpper)
			{
				return result.ToUpper();
			}

			if (ToLower)
			{
				return result.ToLower();
			}

			return result;
		}

		private Color ConvertColor(object value)
		{
			if (value == null)
			{
				return default(Color);
			}

			string color = value.ToString();

			if (Localize)
			{
				color = color.Localize(Tag, Parent);
			}

			return Color.FromHex(color);
		}

		public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			value = ConvertValue(value);

			// This check runs before the target type is looked at, so a DateTime always becomes
			// short local date-time text, even for a target that is not a string.
			if (value is DateTime)
			{
				DateTime time = value.ToDateTime();

				time = time.ToLocalTime();

				return time.ToString("g", CultureInfo.CurrentCulture);
			}
			else if (targetType == typeof(bool))
			{
				return ConvertBool(value);
			}
			else if (targetType == typeof(ImageSource) || targetType == typeof(FileImageSource))
			{
				return ConvertImage(value);
			}
			else if (targetType == typeof(LayoutOptions))
			{
				return ConvertLayoutOptions(value);
			}
			else if (targetType == typeof(string))
			{
				return ConvertString(value);
			}
			else if (targetType == typeof(Color))
			{
				return ConvertColor(value);
			}
			else if (targetType == typeof(double))
			{
				return value.ToDouble();
			}
			else if (targetType == typeof(int))
			{
				return value.ToInt();
			}
			else if (targetType.IsValueType)
			{
				if (value == null)
				{
					return Activator.CreateInstance(targetType);
				}
			}

			return value;
		}

		public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}
}
