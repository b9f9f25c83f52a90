using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Progress as a pie slice inside a ring, or as an arc alone, starting at the top and running
    /// clockwise. BorderWidth (dp) is the width of the ring or of the arc.
    /// </summary>
    public class PieProgressBar : View
    {
        private readonly Paint _paint = new Paint(PaintFlags.AntiAlias);
        private double _minimum;
        private double _maximum = 100;
        private double _value;
        private Color _barColor = Color.White;
        private bool _isArcOnly;
        private double _borderWidth;

        public PieProgressBar(Context context) : base(context)
        {
        }

        public double Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Invalidate(); }
        }

        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Invalidate(); }
        }

        public double Value
        {
            get { return _value; }
            set { _value = value; Invalidate(); }
        }

        public Color BarColor
        {
            get { return _barColor; }
            set { _barColor = value; Invalidate(); }
        }

        public bool IsArcOnly
        {
            get { return _isArcOnly; }
            set { _isArcOnly = value; Invalidate(); }
        }

        public double BorderWidth
        {
            get { return _borderWidth; }
            set { _borderWidth = value; Invalidate(); }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var share = Maximum > Minimum ? Math.Max(0, Math.Min(1, (Value - Minimum) / (Maximum - Minimum))) : 0;
            var border = BorderWidth.ToDp();
            // Strokes are centred on the oval, so it is inset by half the border.
            var inset = border / 2;
            var size = Math.Min(Width, Height);
            var oval = new RectF(inset, inset, size - inset, size - inset);

            _paint.Color = BarColor;
            _paint.StrokeWidth = border;
            _paint.SetStyle(Paint.Style.Stroke);

            if (IsArcOnly)
            {
                canvas.DrawArc(oval, 270, (float)(360 * share), false, _paint);
                return;
            }

            if (border > 0)
                canvas.DrawArc(oval, 0, 360, false, _paint);
            _paint.SetStyle(Paint.Style.Fill);
            canvas.DrawArc(oval, 270, (float)(360 * share), true, _paint);
        }
    }
}
