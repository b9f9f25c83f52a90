/*
 * Draws a circular progress ring as three arcs on one rectangle: a full border stroke, a full
 * background stroke over it, and a progress arc from the top whose sweep is 360 × Value / Maximum.
 * The paints are created once in the constructor and re-styled on every OnDraw from the current
 * property values. Most setters store the value and call Invalidate so the ring is redrawn.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Util;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Droid
{
    public class RadialProgressBar : View
    {
        private double _minimum;
        private double _maximum = 100;
        private double _value;

        /// <summary>
        /// The ring's stroke width is radius × ThicknessRatio. For a 100-pixel square and a ratio
        /// of 0.2, the radius is 50 and the stroke is 10.
        /// </summary>
        private double _thicknessRatio;

        private Color _backgroundColor = Color.Black;
        /// <summary>
        /// Transparent means a solid progress color. Any other value makes OnDraw use a vertical
        /// gradient between this color and ProgressBarColor.
        /// </summary>
        private Color _endBarColor = Color.Transparent;
        private Color _borderColor = Color.Black;
        private Color _barColor = Color.White;

        private double _borderWidth;

        private Paint _borderPaint;
        private Paint _backgroundPaint;
        private Paint _progressPaint;

        public RadialProgressBar(Context context) : base(context)
        {
            // All three paints stroke rather than fill, so each arc draws as a ring. Only the
            // progress paint gets round caps, which rounds the arc's ends.
            _borderPaint = new Paint { AntiAlias = true, Dither = true };
            _borderPaint.SetStyle(Paint.Style.Stroke);

            _backgroundPaint = new Paint { AntiAlias = true, Dither = true };
            _backgroundPaint.SetStyle(Paint.Style.Stroke);

            _progressPaint = new Paint { AntiAlias = true, Dither = true, StrokeCap = Paint.Cap.Round };
            _progressPaint.SetStyle(Paint.Style.Stroke);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            var measuredWidth = MeasureSpec.GetSize(MeasureSpec.MakeMeasureSpec(widthMeasureSpec, MeasureSpecMode.Unspecified));
            var measuredHeight = MeasureSpec.GetSize(MeasureSpec.MakeMeasureSpec(heightMeasureSpec, MeasureSpecMode.Unspecified));
            SetMeasuredDimension(measuredWidth, measuredHeight);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // The ring sits in the top-left square of the smaller dimension. minDim is an int, so
            // the halving truncates: 101 gives a radius of 50.
            var minDim = Math.Min(MeasuredWidth, MeasuredHeight);
            float xCenter = minDim / 2;

            //compute thickness
            var radiusTotal = xCenter;
            float borderRadius = (float)(radiusTotal - (radiusTotal * ThicknessRatio));
            float backgroundRadius = radiusTotal - borderRadius;

            // The border paint strokes the same path as the background, so adding twice the
            // converted border width makes it stick out by that width on each side.
            var borderWidth = backgroundRadius + ((float)ProgressBarBorderWidth).ToDp() * 2;

            _borderPaint.StrokeWidth = borderWidth;
            _borderPaint.Color = ProgressBarBorderColor;
            _backgroundPaint.StrokeWidth = backgroundRadius;
            _backgroundPaint.Color = ProgressBarBackgroundColor;
            _progressPaint.StrokeWidth = backgroundRadius;
            if (EndProgressBarColor != Color.Transparent)
            {
                // The gradient runs from y = 0 to the full view Height, going from
                // EndProgressBarColor at the top to ProgressBarColor below, and mirrors beyond
                // that range.
                var gradient = new LinearGradient(0, 0, 0, (float)Height, EndProgressBarColor, ProgressBarColor, Shader.TileMode.Mirror);
                _progressPaint.SetShader(gradient);
            }
            else
            {
                _progressPaint.Color = ProgressBarColor;
            }

            // The sweep is in degrees: Value 25 with Maximum 100 gives 90, a quarter ring.
            var rMinutes = 360 * (Value / Maximum);
            // The rectangle is inset by the stroke width. Because strokes are centred on the path,
            // with a radius of 50 and a stroke of 10 the inset is 10 and the ring's outer edge
            // lies 5 from the square's edge.
            var rect = new RectF(backgroundRadius, backgroundRadius, minDim - backgroundRadius, minDim - backgroundRadius);
            canvas.DrawArc(rect, 0, 360, false, _borderPaint);
            canvas.DrawArc(rect, 0, 360, false, _backgroundPaint);
            // On an Android canvas, 270 degrees is twelve o'clock, and a positive sweep runs
            // clockwise from there.
            canvas.DrawArc(rect, 270, (float)rMinutes, false, _progressPaint);
        }

        public double Minimum 
        {
            get
            {
                return _minimum;
            }
            set
            {
                _minimum = value;
                Invalidate();
            }
        }

        public double Maximum
        {
            get
            {
                return _maximum;
            }
            set
            {
                _maximum = value;
                Invalidate();
            }
        }

        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                Invalidate();
            }
        }

        public Color ProgressBarColor
        {
            get
            {
                return _barColor;
            }
            set
            {
                _barColor = value;
                Invalidate();
            }
        }

        public Color EndProgressBarColor
        {
            get
            {
                return _endBarColor;
            }
            set
            {
                _endBarColor = value;
                Invalidate();
            }
        }

        public Color ProgressBarBackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
                Invalidate();
            }
        }

        public Color ProgressBarBorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        public double ProgressBarBorderWidth
        {
            get
            {
                return _borderWidth;
            }
            set
            {
                _borderWidth = value;
                Invalidate();
            }
        }

        public double ThicknessRatio
        {
            get
            {
                return _thicknessRatio;
            }
            set
            {
                _thicknessRatio = value;
            }
        }
    }
}
