/*
 * Lays out two overlapped children in this grid. One is a fill Border whose WidthRequest is the
 * control's width times Fraction. The other is a transparent, input-transparent frame Border,
 * bound to CornerRadius, BorderWidth and BarBorderColor. Changes to Minimum, Maximum or Value, and
 * each size allocation, recompute the fill width. Changes to BarColor, EndBarColor or
 * HasVerticalGradient recompute the fill's colours.
 */
using System;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A horizontal bar filled to Value between Minimum and Maximum over the control's own
	/// BackgroundColor. The fill runs from BarColor to EndBarColor, top to bottom when
	/// HasVerticalGradient is set; a frame of BarBorderColor and BorderWidth lies on top.
	/// </summary>
	public class ProgressBar : Grid
	{
		public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(ProgressBar), 0d, propertyChanged: OnValueChanged);
		public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(ProgressBar), 100d, propertyChanged: OnValueChanged);
		public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(ProgressBar), 0d, propertyChanged: OnValueChanged);
		public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(ProgressBar), 0d);
		public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(ProgressBar), 0d);
		/// <summary>
		/// White by default. EndBarColor's default, Color.Default, is read as "same as BarColor".
		/// </summary>
		public static readonly BindableProperty BarColorProperty = BindableProperty.Create(nameof(BarColor), typeof(Color), typeof(ProgressBar), Color.White, propertyChanged: OnColorChanged);
		public static readonly BindableProperty EndBarColorProperty = BindableProperty.Create(nameof(EndBarColor), typeof(Color), typeof(ProgressBar), Color.Default, propertyChanged: OnColorChanged);
		public static readonly BindableProperty BarBorderColorProperty = BindableProperty.Create(nameof(BarBorderColor), typeof(Color), typeof(ProgressBar), Color.Transparent);
		public static readonly BindableProperty HasVerticalGradientProperty = BindableProperty.Create(nameof(HasVerticalGradient), typeof(bool), typeof(ProgressBar), false, propertyChanged: OnColorChanged);

		/// <summary>
		/// Start alignment makes the fill grow from the left edge by its WidthRequest alone; it
		/// starts at zero width.
		/// </summary>
		private readonly Border _bar = new Border { HorizontalOptions = LayoutOptions.Start, BorderWidth = 0, WidthRequest = 0 };

		public ProgressBar()
		{
			var frame = new Border { BackgroundColor = Color.Transparent, InputTransparent = true };
			_bar.SetBinding(Border.BorderRadiusProperty, new Binding(nameof(CornerRadius), source: this));
			frame.SetBinding(Border.BorderRadiusProperty, new Binding(nameof(CornerRadius), source: this));
			frame.SetBinding(Border.BorderWidthProperty, new Binding(nameof(BorderWidth), source: this));
			frame.SetBinding(Border.BorderColorProperty, new Binding(nameof(BarBorderColor), source: this));
			Children.Add(_bar);
			// Added after the bar, so the frame lies over the fill.
			Children.Add(frame);
			// Property-changed callbacks do not run for default values, so the default colours are
			// applied here once.
			UpdateColors();
		}

		public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
		public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
		public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
		public double CornerRadius { get { return (double)GetValue(CornerRadiusProperty); } set { SetValue(CornerRadiusProperty, value); } }
		public double BorderWidth { get { return (double)GetValue(BorderWidthProperty); } set { SetValue(BorderWidthProperty, value); } }
		public Color BarColor { get { return (Color)GetValue(BarColorProperty); } set { SetValue(BarColorProperty, value); } }
		public Color EndBarColor { get { return (Color)GetValue(EndBarColorProperty); } set { SetValue(EndBarColorProperty, value); } }
		public Color BarBorderColor { get { return (Color)GetValue(BarBorderColorProperty); } set { SetValue(BarBorderColorProperty, value); } }
		public bool HasVerticalGradient { get { return (bool)GetValue(HasVerticalGradientProperty); } set { SetValue(HasVerticalGradientProperty, value); } }

		/// <summary>
		/// The filled part, 0 to 1; an empty or inverted range counts as empty.
		/// </summary>
		public double Fraction
		{
			get
			{
				// E.g. with Minimum 0 and Maximum 100, Value 25 gives 0.25, Value 150 gives 1 and
				// Value -10 gives 0. Minimum equal to Maximum gives 0.
				var range = Maximum - Minimum;
				return range > 0 ? Math.Max(0, Math.Min(1, (Value - Minimum) / range)) : 0;
			}
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			// Width is only known after allocation, so a Value set earlier takes effect here.
			UpdateBar();
		}

		private void UpdateBar()
		{
			// Before the first layout, Width is not positive and the bar stays empty. E.g. a width
			// of 200 at Fraction 0.25 gives 50.
			_bar.WidthRequest = Width > 0 ? Width * Fraction : 0;
		}

		private void UpdateColors()
		{
			// With no end colour, the gradient runs from BarColor to itself, which gives a solid
			// fill.
			var end = EndBarColor == Color.Default ? BarColor : EndBarColor;
			_bar.BackgroundColor = BarColor;
			_bar.StartColor = BarColor;
			_bar.EndColor = end;
			// 90 makes the gradient run top to bottom; 0 keeps it horizontal.
			_bar.Angle = HasVerticalGradient ? 90 : 0;
		}

		private static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ProgressBar)bindable).UpdateBar();
		}

		private static void OnColorChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ProgressBar)bindable).UpdateColors();
		}
	}
}
