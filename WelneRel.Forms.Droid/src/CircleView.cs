using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// A filled circle with a stroked edge, as large as the view's smaller side.
    /// </summary>
    public class CircleView : View
    {
        private readonly Paint _paint = new Paint(PaintFlags.AntiAlias);
        private Color _strokeColor = Color.Transparent;
        private Color _fillColor = Color.Transparent;
        private int _strokeWidth;

        public CircleView(Context context) : base(context)
        {
        }

        public Color StrokeColor
        {
            get { return _strokeColor; }
            set { _strokeColor = value; Invalidate(); }
        }

        public Color FillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; Invalidate(); }
        }

        public int StrokeWidth
        {
            get { return _strokeWidth; }
            set { _strokeWidth = value; Invalidate(); }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // The stroke is centred on the circle's edge, so the radius leaves half of it inside
            // the view.
            var radius = (Math.Min(Width, Height) - StrokeWidth) / 2f;
            var x = Width / 2f;
            var y = Height / 2f;

            _paint.SetStyle(Paint.Style.Fill);
            _paint.Color = FillColor;
            canvas.DrawCircle(x, y, radius, _paint);

            if (StrokeWidth > 0)
            {
                _paint.SetStyle(Paint.Style.Stroke);
                _paint.StrokeWidth = StrokeWidth;
                _paint.Color = StrokeColor;
                canvas.DrawCircle(x, y, radius, _paint);
            }
        }
    }
}
