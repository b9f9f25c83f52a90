/*
 * Declares the bindable properties a platform renderer reads to draw the ring. The class itself
 * has no children, no layout and no property-changed callbacks, and it does no clamping of Value.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A ring filled clockwise to Value between Minimum and Maximum, drawn by the platform: the
	/// track in BackgroundColor, the arc from BarColor to EndBarColor, framed by BarBorderColor.
	/// </summary>
	public class RadialProgressBar : View
	{
		/// <summary>
		/// The same 0 to 100 default range as the grid ProgressBar, but nothing here computes a
		/// fraction from it, so Minimum, Maximum and Value are passed on exactly as they are set.
		/// </summary>
		public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(RadialProgressBar), 0d);
		public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(RadialProgressBar), 100d);
		public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(RadialProgressBar), 0d);
		public static readonly BindableProperty BarColorProperty = BindableProperty.Create(nameof(BarColor), typeof(Color), typeof(RadialProgressBar), Color.White);
		/// <summary>
		/// Unlike the grid ProgressBar, the end colour defaults to Transparent rather than to "same
		/// as BarColor", so the two bar colours differ unless EndBarColor is set.
		/// </summary>
		public static readonly BindableProperty EndBarColorProperty = BindableProperty.Create(nameof(EndBarColor), typeof(Color), typeof(RadialProgressBar), Color.Transparent);
		/// <summary>
		/// The frame colour defaults to Black, but BorderWidth defaults to 0, so it only matters
		/// once a width is given.
		/// </summary>
		public static readonly BindableProperty BarBorderColorProperty = BindableProperty.Create(nameof(BarBorderColor), typeof(Color), typeof(RadialProgressBar), Color.Black);
		public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(RadialProgressBar), 0d);

		public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
		public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
		public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
		public Color BarColor { get { return (Color)GetValue(BarColorProperty); } set { SetValue(BarColorProperty, value); } }
		public Color EndBarColor { get { return (Color)GetValue(EndBarColorProperty); } set { SetValue(EndBarColorProperty, value); } }
		public Color BarBorderColor { get { return (Color)GetValue(BarBorderColorProperty); } set { SetValue(BarBorderColorProperty, value); } }
		public double BorderWidth { get { return (double)GetValue(BorderWidthProperty); } set { SetValue(BorderWidthProperty, value); } }
	}
}
