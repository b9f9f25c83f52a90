/*
 * Converts Xamarin.Forms values and units into Android equivalents for the renderers, measuring
 * sizes against the display metrics of the global Forms context. Image loading goes through one
 * ImageHandler shared by every caller. Scale types are created on first request and cached in
 * static fields, so later calls return the cached instances.
 */
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AImageView = Android.Widget.ImageView;
using Rect = Android.Graphics.Rect;
using Object = Java.Lang.Object;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Droid
{
    public static class Extensions
    {
        private static readonly ImageHandler _imageHandler = new ImageHandler();

        /// <summary>
        /// Each is null until ToScaleType first needs it.
        /// </summary>
        private static AImageView.ScaleType s_fill;
        private static AImageView.ScaleType s_aspectFill;
        private static AImageView.ScaleType s_aspectFit;

        public static float ToDp(this float value)
        {
            // Converts dp to pixels by display density, so 10 dp gives 20 px on a density of 2.0.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, value, Xamarin.Forms.Forms.Context.Resources.DisplayMetrics);
        }

        public static float ToDp(this double value)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)value, Xamarin.Forms.Forms.Context.Resources.DisplayMetrics);
        }

        public static float ToSp(this float value)
        {
            // Sp also applies the user's font scale, so the result can differ from ToDp for the
            // same value.
            return TypedValue.ApplyDimension(ComplexUnitType.Sp, value, Xamarin.Forms.Forms.Context.Resources.DisplayMetrics);
        }

        public static float ToSp(this double value)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Sp, (float)value, Xamarin.Forms.Forms.Context.Resources.DisplayMetrics);
        }

        /// <summary>
        /// Compares the four edge coordinates, so two distinct Rect objects with the same bounds
        /// count as equal.
        /// </summary>
        public static bool IsEqualTo(this Rect a, Rect b)
        {
            return a.Left == b.Left && a.Right == b.Right && a.Top == b.Top && a.Bottom == b.Bottom;
        }

        /// <summary>
        /// Builds the eight-value array used by Android's per-corner radius APIs: an x and a y
        /// radius for each corner, in the order top-left, top-right, bottom-right, bottom-left.
        /// Corners missing from the flags stay 0. With TopLeft|BottomRight, radius 4 and density 2,
        /// the result is [8,8,0,0,8,8,0,0].
        /// </summary>
        public static float[] ToRadii(this Corners corners, float borderRadius)
        {
            // borderRadius is taken in dp and stored as pixels.
            var cornerRadius = borderRadius.ToDp();
            var radii = new float[8];

            if ((corners & Corners.TopLeft) != 0)
            {
                radii[0] = radii[1] = cornerRadius;
            }

            if ((corners & Corners.TopRight) != 0)
            {
                radii[2] = radii[3] = cornerRadius;
            }

            if ((corners & Corners.BottomRight) != 0)
            {
                radii[4] = radii[5] = cornerRadius;
            }

            if ((corners & Corners.BottomLeft) != 0)
            {
                radii[6] = radii[7] = cornerRadius;
            }

            return radii;
        }

        public static Task<Bitmap> ToBitmap(this ImageSource image, Object caller)
        {
            // The passed object is forwarded as the caller, with no cancellation, using the shared
            // handler and the global Forms context.
            return _imageHandler.LoadImageAsync(image, caller, Xamarin.Forms.Forms.Context, CancellationToken.None);
        }

        /// <summary>
        /// Snaps an angle in degrees to the nearest of eight 45-degree directions, going
        /// counter-clockwise from 0 (left to right) to 90 (bottom to top). For -100: it becomes
        /// 260, 260/45 = 5.78 rounds to 6, and the result is TopBottom.
        /// </summary>
        public static GradientDrawable.Orientation ToOrientation(this float angle)
        {
            if (angle < 0.0f)
            {
                // Only one full turn is added, so an angle below -360 still gives a negative
                // section and reaches the LeftRight fallback.
                angle = 360 + angle;
            }

            // Math.Round rounds halves to even: 22.5 degrees gives 0.5 and rounds to 0, while 67.5
            // gives 1.5 and rounds to 2. From 337.5 upward the result is 8, which maps back to
            // LeftRight.
            var eightSection = (int)System.Math.Round((angle % 360) / 45.0);

            switch (eightSection)
            {
                case 0:     return GradientDrawable.Orientation.LeftRight;

                case 1:     return GradientDrawable.Orientation.BlTr;

                case 2:     return GradientDrawable.Orientation.BottomTop;

                case 3:     return GradientDrawable.Orientation.BrTl;

                case 4:     return GradientDrawable.Orientation.RightLeft;

                case 5:     return GradientDrawable.Orientation.TrBl;

                case 6:     return GradientDrawable.Orientation.TopBottom;

                case 7:     return GradientDrawable.Orientation.TlBr;

                case 8:     return GradientDrawable.Orientation.LeftRight;
            }

            return GradientDrawable.Orientation.LeftRight;
        }

        public static AImageView.ScaleType ToScaleType(this Aspect aspect)
        {
            var scaleType = s_aspectFit;

            switch (aspect)
            {
                case Aspect.Fill:
                    // The ?? operator stores the scale type on first use and returns the cached
                    // one afterwards.
                    scaleType = s_fill ?? (s_fill = AImageView.ScaleType.FitXy);
                    break;

                case Aspect.AspectFill:
                    scaleType = s_aspectFill ?? (s_aspectFill = AImageView.ScaleType.CenterCrop);
                    break;

                case Aspect.AspectFit:
                // Any aspect without its own case gets FitCenter, the same as AspectFit.
                default:
                    scaleType = s_aspectFit ?? (s_aspectFit = AImageView.ScaleType.FitCenter);
                    break;
            }

            return scaleType;
        }
    }
}
