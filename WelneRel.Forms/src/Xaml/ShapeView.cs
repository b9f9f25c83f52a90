/*
 * Declares a view whose shape, fill colour, outline colour and outline width are bindable
 * properties, so XAML, styles and bindings can set them; this class only stores the values and
 * draws nothing itself.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A shape filled with FillColor and outlined StrokeWidth wide in StrokeColor; the platform
	/// draws it.
	/// </summary>
	public class ShapeView : View
	{
		public static readonly BindableProperty ShapeProperty = BindableProperty.Create(nameof(Shape), typeof(Shape), typeof(ShapeView), Shape.Circle);
		public static readonly BindableProperty FillColorProperty = BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(ShapeView), Color.Default);
		public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(ShapeView), Color.Default);
		/// <summary>
		/// The default must be a double, as 0.0 is, because BindableProperty.Create rejects a
		/// default that is not of the declared type, so an int 0 here would throw when the class is
		/// first used.
		/// </summary>
		public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(ShapeView), 0.0);

		public Shape Shape
		{
			get { return (Shape)GetValue(ShapeProperty); }
			set { SetValue(ShapeProperty, value); }
		}

		public Color FillColor
		{
			get { return (Color)GetValue(FillColorProperty); }
			set { SetValue(FillColorProperty, value); }
		}

		public Color StrokeColor
		{
			get { return (Color)GetValue(StrokeColorProperty); }
			set { SetValue(StrokeColorProperty, value); }
		}

		public double StrokeWidth
		{
			get { return (double)GetValue(StrokeWidthProperty); }
			set { SetValue(StrokeWidthProperty, value); }
		}
	}
}
