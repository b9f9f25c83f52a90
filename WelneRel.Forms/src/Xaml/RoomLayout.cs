/*
 * Arranges RoomView children on a staggered grid by their XValue and YValue. Columns step by half
 * a child width and rows by three quarters of a child height. OnChildAdded and OnChildRemoved keep
 * the bounds of the coordinates, and OnMeasure turns them into a total size. LayoutChildren
 * centers the block using the size OnMeasure stored, so measurement has to run before layout.
 * Every child is placed with the size measured for the first child.
 */
using System.Linq;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    public class RoomLayout : Layout<View>
    {
        private double _width;
        private double _height;
        /// <summary>
        /// Coordinate bounds start at zero and only widen, so the range always includes 0; e.g.
        /// rooms at X 2 to 4 give _minX 0 and _maxX 4.
        /// </summary>
        int _maxX;
        int _maxY;
        int _minX;
        int _minY;

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            
            var newRect = new Rectangle();
            // Space beyond the stored size is split evenly on both sides. A smaller space puts the
            // block at the top-left, with no negative offset.
            var offset_x = (width - _width) / 2;
            var offset_y = (height - _height) / 2;
            if (offset_x < 0)
                offset_x = 0;
            if (offset_y < 0)
                offset_y = 0;
            for (int n = 0; n < this.Children.Count; n++)
            {
                var child = this.Children[n] as RoomView;
                if (newRect.Width == 0 && newRect.Height == 0)
                {
                    var size = child.Measure(width, height, MeasureFlags.IncludeMargins);
                    newRect.Width = size.Request.Width;
                    newRect.Height = size.Request.Height;
                }
                // E.g. with child width 100, _minX -2 and XValue 1, X is offset + 100 * 3 / 2 =
                // 150. With height 80 and YValue - _minY = 2, Y is offset + 80 * 2 * 0.75 = 120.
                newRect.X = offset_x + newRect.Width * (child.XValue - _minX) / 2;
                newRect.Y = offset_y + newRect.Height * (child.YValue - _minY) * .75;
                LayoutChildIntoBoundingRegion(child, newRect);
            }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var first = Children.FirstOrDefault();
            if (first != null)
            {
                var size = first.Measure(widthConstraint, heightConstraint, MeasureFlags.IncludeMargins);
                // Columns step by half a width: a span of 3 gives 3/2 + 1 = 2.5 widths.
                _width = (size.Request.Width) * ((_maxX - _minX) / 2.0 + 1);
                // Rows overlap by a quarter: with height 80 and a Y span of 2, the total height is
                // 80 + 80 * 2 * 0.75 = 200.
                _height = size.Request.Height + size.Request.Height * (_maxY - _minY) * 0.75;
                  
            }
            return new SizeRequest(new Size(_width, _height));
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            var room = child as RoomView;
            if (room.XValue < _minX)
                _minX = room.XValue;
            if (room.YValue < _minY)
                _minY = room.YValue;
            if (room.XValue > _maxX)
                _maxX = room.XValue;
            if (room.YValue > _maxY)
                _maxY = room.YValue;
        }

        protected override void OnChildRemoved(Element child)
        {
            base.OnChildRemoved(child);
            // Removal can shrink the bounds, so they are reset to zero and rebuilt from the
            // remaining children.
            _minX = _minY = _maxY = _maxX = 0;
            for (int n = 0; n < this.Children.Count; n++)
            {
                var room = this.Children[n] as RoomView;
                if (room.XValue < _minX)
                    _minX = room.XValue;
                if (room.YValue < _minY)
                    _minY = room.YValue;
                if (room.XValue > _maxX)
                    _maxX = room.XValue;
                if (room.YValue > _maxY)
                    _maxY = room.YValue;
            }
        }
    }
}
