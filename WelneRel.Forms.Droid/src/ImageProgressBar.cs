using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Progress drawn from images stretched over the view: the background whole, then the secondary
    /// value and the value images cut at their share of the range, from the left.
    /// </summary>
    public class ImageProgressBar : View
    {
        private readonly Paint _paint = new Paint(PaintFlags.AntiAlias);
        private double _minimum;
        private double _maximum = 100;
        private double _value;
        private double _secondaryValue;
        private Bitmap _backgroundImage;
        private Bitmap _valueImage;
        private Bitmap _secondaryValueImage;

        public ImageProgressBar(Context context) : base(context)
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

        public double SecondaryValue
        {
            get { return _secondaryValue; }
            set { _secondaryValue = value; Invalidate(); }
        }

        public Bitmap BackgroundImage
        {
            get { return _backgroundImage; }
            set { _backgroundImage = value; Invalidate(); }
        }

        public Bitmap ValueImage
        {
            get { return _valueImage; }
            set { _valueImage = value; Invalidate(); }
        }

        public Bitmap SecondaryValueImage
        {
            get { return _secondaryValueImage; }
            set { _secondaryValueImage = value; Invalidate(); }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            DrawImage(canvas, BackgroundImage, 1);
            DrawImage(canvas, SecondaryValueImage, GetShare(SecondaryValue));
            DrawImage(canvas, ValueImage, GetShare(Value));
        }

        /// <summary>
        /// The value's share of the range, held between 0 and 1; an empty range gives 0.
        /// </summary>
        private double GetShare(double value)
        {
            if (Maximum <= Minimum)
                return 0;
            return Math.Max(0, Math.Min(1, (value - Minimum) / (Maximum - Minimum)));
        }

        private void DrawImage(Canvas canvas, Bitmap image, double share)
        {
            // A recycled bitmap can no longer be drawn.
            if (image == null || image.IsRecycled || share <= 0)
                return;

            var source = new Rect(0, 0, (int)(image.Width * share), image.Height);
            var target = new Rect(0, 0, (int)(Width * share), Height);
            canvas.DrawBitmap(image, source, target, _paint);
        }
    }
}
