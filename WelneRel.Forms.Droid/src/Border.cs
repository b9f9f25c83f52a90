using Android.Graphics;
using Android.Graphics.Drawables;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Droid
{
    /// <summary>
    /// Builds one reusable GradientDrawable from the colors, border and corner settings below.
    /// </summary>
    public class Border
    {
        private GradientDrawable _drawable;

        public Drawable GetDrawable()
        {
            // A gradient needs both stops to have some alpha. Otherwise the background is a single
            // BackgroundColor.
            if (StartColor.A == 0 || EndColor.A == 0)
            {
                // if there is no visible gradient, the border has no width or is transparent, and the background
                // is fully transparent, then we can just have no background - there is no effect
                if (BorderWidth == 0 || BorderColor.A == 0)
                {
                    if (BackgroundColor.A == 0)
                    {
                        // The cached drawable is dropped, so the next visible result is built
                        // fresh.
                        _drawable = null;

                        return null;
                    }
                }

                // Reached whenever the border or the background is visible.
                CreateGradient();

                // set the background color of the gradient
                // this will set the base, if there is no gradient
                _drawable.SetColor(BackgroundColor);
            }
            else
            {
                CreateGradient();

                // set the gradients
                _drawable.SetColors(new int[] { StartColor, EndColor });

                // apply the gradient angle correctly
                _drawable.SetOrientation(Angle.ToOrientation());
            }

            // set the border
            // we should always set the stroke, so if there is no border needed the width etc will become reset
            _drawable.SetStroke(BorderWidth, BorderColor);

            // we need to set the radius
            // the border radius needs to be converted to correctly represent the required corner radii
            _drawable.SetCornerRadii(Corners.ToRadii(BorderRadius));

            return _drawable;
        }

        private void CreateGradient()
        {
            // The drawable is created only once and then reused across calls until it is cleared
            // above.
            if (_drawable == null)
            {
                // create the base the gradient
                _drawable = new GradientDrawable();

                // set the shape to be a rectangle
                _drawable.SetShape(ShapeType.Rectangle);

                // set as a standard gradient
                _drawable.SetGradientType(GradientType.LinearGradient);
            }
        }

        public Color BorderColor { get; set; }

        public Color BackgroundColor { get; set; }

        public Color StartColor { get; set; }

        public Color EndColor { get; set; }

        public float BorderRadius { get; set; }

        /// <summary>
        /// Passed to SetStroke as is, so the value is in pixels.
        /// </summary>
        public int BorderWidth { get; set; }

        public float Angle { get; set; }

        public Corners Corners { get; set; }
    }
}
