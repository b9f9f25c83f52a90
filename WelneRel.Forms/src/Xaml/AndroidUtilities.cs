/*
 * Turns a pinch point into a scroll offset by clamping each axis to the range the scroll view can
 * move once its content is scaled.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    public static class AndroidUtilities
    {
        public static Point GetScrollPosition(double scale, Point pinchPoint, Size scrollViewSize, Size contentSize)
        {
            // This is the largest offset on each axis: content 500 wide at scale 2 in a 600-wide
            // view gives 400, so an X of 450 becomes 400.
            var overlap = contentSize * scale - scrollViewSize;

            double xOffset = pinchPoint.X;
            if (xOffset < 0) xOffset = 0;
            else if (xOffset > overlap.Width) xOffset = overlap.Width;

            double yOffset = pinchPoint.Y;
            if (yOffset < 0) yOffset = 0;
            else if (yOffset > overlap.Height) yOffset = overlap.Height;

            return new Point(xOffset, yOffset);
        }
    }
}
