/*
 * Draws an image with a shine sweeping across it. A white band fades in from alpha 0 to 192 and
 * back out, and it is clipped to the image's own pixels. Setting Shift moves the band and redraws
 * the view.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace WelneRel.Forms.Droid
{
    public sealed class FlashView : ImageView
    {
        private static readonly int[] _colors = {
            Color.Argb (0, 255, 255, 255).ToArgb (),
            Color.Argb (192, 255, 255, 255).ToArgb (),
            Color.Argb (0, 255, 255, 255).ToArgb ()
        };
        private readonly Paint _paint;

        private float _shift;

        public float Shift
        {
            get { return _shift; }
            set
            {
                _shift = value;
                Invalidate();
            }
        }

        private readonly PorterDuffXfermode _mode = new PorterDuffXfermode(PorterDuff.Mode.SrcIn);

        public FlashView(Context context)
            : base(context)
        {
            _paint = new Paint(PaintFlags.AntiAlias);
            // A hardware layer gives the view its own surface, so SrcIn below blends only against
            // the bitmap drawn into it.
            SetLayerType(Android.Views.LayerType.Hardware, _paint);
        }

        public override void Draw(Canvas canvas)
        {
            var bitmapDrawable = Drawable as Android.Graphics.Drawables.BitmapDrawable;
            // Non-bitmap drawables and empty bitmaps draw nothing at all, not even the image.
            if (bitmapDrawable == null)
            {
                return;
            }

            var bitmap = bitmapDrawable.Bitmap;
            if (bitmap == null)
            {
                return;
            }

            // The band is one view-width wide. With Width 200: Shift 0 gives start -200, just off
            // the left edge. Shift 0.5 gives start 0, covering the view. Shift 1 gives start 200,
            // just off the right edge.
            var start = -Width + Width * 2 * _shift;

            var shader = new LinearGradient(
                start, 0.0f, start + Width, 0.0f, _colors, null, Shader.TileMode.Repeat);

            _paint.SetShader(shader);

            canvas.DrawBitmap(
                bitmap, new Rect(0, 0, bitmap.Width, bitmap.Height),
                new Rect(0, 0, Width, Height), _paint);

            // SrcIn paints the band only where the bitmap already has pixels. Clearing the mode
            // afterwards keeps the next Draw's bitmap from being clipped.
            _paint.SetXfermode(_mode);
            canvas.DrawRect(start, 0.0f, start + Width, Height, _paint);
            _paint.SetXfermode(null);
        }
    }
}
