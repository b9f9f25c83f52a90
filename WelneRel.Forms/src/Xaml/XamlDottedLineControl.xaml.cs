/*
 * A ContentView showing two XAML-defined labels, Left and Right, and a dashed horizontal line
 * painted with SkiaSharp. Bindable properties hold the texts, colors and the right label's font
 * style. InitializeLabels copies these values into the labels once after construction and again
 * after each property change. The paint-surface handler redraws the line in LeftColor.
 */
using System.Runtime.CompilerServices;

using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
    public partial class DottedLine : ContentView
	{
        public DottedLine()
        {
            InitializeComponent();
            // Left and Right are created by InitializeComponent, so this call must come after it.
            InitializeLabels();
        }

        public string LeftText
        {
            get { return (string)GetValue(LeftTextProperty); }
            set
            {
                SetValue(LeftTextProperty, value);
            }
        }
        /// <summary>
        /// The default is null, so a label shows no text until LeftText is set.
        /// </summary>
        public static readonly BindableProperty LeftTextProperty = BindableProperty.Create("LeftText", typeof(string), typeof(DottedLine), default(string));

        public string RightText
        {
            get { return (string)GetValue(RightTextProperty); }
            set
            {
                SetValue(RightTextProperty, value);
            }
        }
        public static readonly BindableProperty RightTextProperty = BindableProperty.Create("RightText", typeof(string), typeof(DottedLine), default(string));

        public Color LeftColor
        {
            get { return (Color)GetValue(LeftColorProperty); }
            set
            {
                SetValue(LeftColorProperty, value);
            }
        }
        /// <summary>
        /// LeftColor sets the left label's text color and also the color of the dashed line.
        /// </summary>
        public static readonly BindableProperty LeftColorProperty = BindableProperty.Create("LeftColor", typeof(Color), typeof(DottedLine), Color.Black);

        public Color RightColor
        {
            get { return (Color)GetValue(RightColorProperty); }
            set
            {
                SetValue(RightColorProperty, value);
            }
        }
        public static readonly BindableProperty RightColorProperty = BindableProperty.Create("RightColor", typeof(Color), typeof(DottedLine), Color.Black);

        public Color FontColor
        {
            get { return (Color)GetValue(FontColorProperty); }
            set
            {
                SetValue(FontColorProperty, value);
            }
        }
        public static readonly BindableProperty FontColorProperty = BindableProperty.Create("FontColor", typeof(Color), typeof(DottedLine), Color.Black);

        public FontType RightFontType
        {
            get { return (FontType)GetValue(RightFontTypeProperty); }
            set
            {
                SetValue(RightFontTypeProperty, value);
            }
        }
        /// <summary>
        /// The default is Regular. Only Italic changes how the right label looks.
        /// </summary>
        public static readonly BindableProperty RightFontTypeProperty = BindableProperty.Create("RightFontType", typeof(FontType), typeof(DottedLine), FontType.Regular);

        /// <summary>
        /// The base view raises property changes before InitializeComponent has created the labels,
        /// so the null check skips those calls. After that, any property change re-applies every
        /// label value.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (Left != null && Right != null)
                InitializeLabels();
        }

        private void InitializeLabels()
        {
            // Italic gives italic text. Regular or any other value clears the font attributes.
            Right.FontAttributes = RightFontType == FontType.Italic ? FontAttributes.Italic : FontAttributes.None;

            Left.Text = LeftText;
            Right.Text = RightText;
            Left.TextColor = LeftColor;
            Right.TextColor = RightColor;
        }

        private void DottedLineView_OnDrawDottedLine(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs e)
        {

            var canvas = e.Surface.Canvas;

            // Clear() with no color makes the surface transparent, so the previous frame does not
            // show under the new line.
            canvas.Clear();

            // The dash array {3, 3} means 3 units drawn, then 3 skipped. The phase of 5 starts the
            // pattern 5 units into that 6-unit cycle. The stroke is 3 units wide.
            var paint = new SkiaSharp.SKPaint
            {
                Style = SkiaSharp.SKPaintStyle.Stroke,
                Color = LeftColor.ToSKColor(),
                StrokeWidth = 3,
                PathEffect = SkiaSharp.SKPathEffect.CreateDash(new float[] { 3, 3 }, 5)
            };

            var path = new SkiaSharp.SKPath();

            var info = e.Info;


            // This is integer division in pixels. A height of 101 gives 50, so the line sits
            // within a pixel of the vertical center.
            var halfHeight = (info.Height / 2);

            path.MoveTo(0, halfHeight);
            // The line runs across the full surface width.
            path.LineTo(info.Width, halfHeight);

            canvas.DrawPath(path, paint);

        }
    }
}
