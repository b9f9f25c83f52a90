/*
 * Declares the bindable range, values and images of a progress bar whose drawing happens outside
 * this class; the class only stores these values and has no layout or drawing logic of its own.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A progress bar the platform draws from three images: the background, the value and the
	/// secondary value, each clipped to its share of Minimum..Maximum.
	/// </summary>
	public class ImageProgressBar : View
	{
		/// <summary>
		/// Minimum defaults to 0 and Maximum to 100, so an unset range makes Value read as a
		/// percent; nothing here keeps Minimum below Maximum or Value inside the range, and every
		/// value is stored as given.
		/// </summary>
		public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(ImageProgressBar), 0d);
		public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(ImageProgressBar), 100d);
		/// <summary>
		/// Value and SecondaryValue both default to 0, the same as the default Minimum, so both
		/// start at the low end of the range.
		/// </summary>
		public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(ImageProgressBar), 0d);
		public static readonly BindableProperty SecondaryValueProperty = BindableProperty.Create(nameof(SecondaryValue), typeof(double), typeof(ImageProgressBar), 0d);
		/// <summary>
		/// The three images have no default value, so each is null until it is set or bound.
		/// </summary>
		public static readonly BindableProperty BackgroundImageProperty = BindableProperty.Create(nameof(BackgroundImage), typeof(ImageSource), typeof(ImageProgressBar));
		public static readonly BindableProperty ValueImageProperty = BindableProperty.Create(nameof(ValueImage), typeof(ImageSource), typeof(ImageProgressBar));
		public static readonly BindableProperty SecondaryValueImageProperty = BindableProperty.Create(nameof(SecondaryValueImage), typeof(ImageSource), typeof(ImageProgressBar));

		/// <summary>
		/// Each getter casts the stored object back to its declared type, and each setter goes
		/// through SetValue, so bindings and change notification see every assignment made from
		/// code or XAML.
		/// </summary>
		public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
		public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
		public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
		public double SecondaryValue { get { return (double)GetValue(SecondaryValueProperty); } set { SetValue(SecondaryValueProperty, value); } }
		public ImageSource BackgroundImage { get { return (ImageSource)GetValue(BackgroundImageProperty); } set { SetValue(BackgroundImageProperty, value); } }
		public ImageSource ValueImage { get { return (ImageSource)GetValue(ValueImageProperty); } set { SetValue(ValueImageProperty, value); } }
		public ImageSource SecondaryValueImage { get { return (ImageSource)GetValue(SecondaryValueImageProperty); } set { SetValue(SecondaryValueImageProperty, value); } }
	}
}
