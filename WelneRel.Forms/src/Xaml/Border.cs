using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A grid drawn as a rounded, bordered box. When both StartColor and EndColor are visible the
	/// background is a linear gradient at Angle degrees, else BackgroundColor. The platform draws it
	/// from these properties; while RedrawLocked is set it waits for the last change of a batch.
	/// </summary>
	public class Border : Grid
	{
		public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Border), Color.Transparent);
		public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(double), typeof(Border), 0d);
		public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(Border), 1d);
		public static readonly BindableProperty StartColorProperty = BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(Border), Color.Transparent);
		public static readonly BindableProperty EndColorProperty = BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(Border), Color.Transparent);
		public static readonly BindableProperty AngleProperty = BindableProperty.Create(nameof(Angle), typeof(double), typeof(Border), 0d);
		public static readonly BindableProperty CornersProperty = BindableProperty.Create(nameof(Corners), typeof(Corners), typeof(Border), Corners.All);

		public Border()
		{
			RowSpacing = 0;
			ColumnSpacing = 0;
		}

		public Color BorderColor
		{
			get { return (Color)GetValue(BorderColorProperty); }
			set { SetValue(BorderColorProperty, value); }
		}

		public double BorderRadius
		{
			get { return (double)GetValue(BorderRadiusProperty); }
			set { SetValue(BorderRadiusProperty, value); }
		}

		public double BorderWidth
		{
			get { return (double)GetValue(BorderWidthProperty); }
			set { SetValue(BorderWidthProperty, value); }
		}

		public Color StartColor
		{
			get { return (Color)GetValue(StartColorProperty); }
			set { SetValue(StartColorProperty, value); }
		}

		public Color EndColor
		{
			get { return (Color)GetValue(EndColorProperty); }
			set { SetValue(EndColorProperty, value); }
		}

		public double Angle
		{
			get { return (double)GetValue(AngleProperty); }
			set { SetValue(AngleProperty, value); }
		}

		public Corners Corners
		{
			get { return (Corners)GetValue(CornersProperty); }
			set { SetValue(CornersProperty, value); }
		}

		/// <summary>
		/// Set over a batch of colour changes so the platform redraws once, after the last.
		/// </summary>
		public bool RedrawLocked { get; protected set; }
	}
}
