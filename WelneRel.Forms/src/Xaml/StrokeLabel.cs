using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A label the platform draws with an outline of StrokeColor and StrokeWidth under its text.
	/// </summary>
	public class StrokeLabel : Label
	{
		public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(StrokeLabel), Color.Black);
		public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(StrokeLabel), 0d);

		public Color StrokeColor { get { return (Color)GetValue(StrokeColorProperty); } set { SetValue(StrokeColorProperty, value); } }
		public double StrokeWidth { get { return (double)GetValue(StrokeWidthProperty); } set { SetValue(StrokeWidthProperty, value); } }
	}
}
