/*
 * A layout that places every child in the same rectangle, the panel's whole bounds, so children
 * overlap like layers. Its measured size is the largest child request, raised to WidthRequest or
 * HeightRequest where those are positive. Its minimum size is the largest child minimum.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	public class Panel : Layout<View>
	{
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var newRect = new Rectangle(x, y, width, height);
            for (int n = 0; n < this.Children.Count; n++)
            {
                LayoutChildIntoBoundingRegion(this.Children[n], newRect);
            }
        }

        /// <summary>
        /// Width and height start from the panel's own requests only when positive, since unset
        /// requests are -1. Each child can then only raise them; e.g. a request 100 wide with
        /// children 80 and 120 wide measures 120.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            Size request = new Size();
            Size minimum = new Size();
            var width = WidthRequest;
            if (width > 0)
                request.Width = width;
            var height = HeightRequest;
            if (height > 0)
                request.Height = height;
            for (int n = 0; n < this.Children.Count; n++)
            {
                var size = this.Children[n].Measure(widthConstraint, heightConstraint, MeasureFlags.IncludeMargins);
                if (size.Request.Width > request.Width)
                    request.Width = size.Request.Width;
                if (size.Request.Height > request.Height)
                    request.Height = size.Request.Height;

                if (size.Minimum.Width > minimum.Width)
                    minimum.Width = size.Minimum.Width;
                if (size.Minimum.Height > minimum.Height)
                    minimum.Height = size.Minimum.Height;
            }
            return new SizeRequest(request, minimum);
        }
	}
}
