// Plain stand-in for Blend's drawing shapes (Microsoft.Expression.Drawing): the BlockArrow shape,
// with only the members the control library sets. Written from its use, not from Blend's code.
using System.Windows;
using System.Windows.Media;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// Direction a BlockArrow points. Only Down is used.
    /// </summary>
    public enum ArrowOrientation
    {
        Down,
    }

    /// <summary>
    /// A block arrow filling its box: a shaft half the box wide over the upper half, and a head
    /// the full width over the lower half, pointing down.
    /// </summary>
    public class BlockArrow : ShapeBase
    {
        public ArrowOrientation Orientation { get; set; }

        protected override Geometry BuildGeometry(Rect box)
        {
            if (box.IsEmpty || box.Width <= 0 || box.Height <= 0)
            {
                return Geometry.Empty;
            }

            double middleY = box.Top + box.Height / 2;
            double shaftLeft = box.Left + box.Width / 4;
            double shaftRight = box.Right - box.Width / 4;
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(new Point(shaftLeft, box.Top), true, true);
                context.PolyLineTo(new[]
                {
                    new Point(shaftRight, box.Top),
                    new Point(shaftRight, middleY),
                    new Point(box.Right, middleY),
                    new Point(box.Left + box.Width / 2, box.Bottom),
                    new Point(box.Left, middleY),
                    new Point(shaftLeft, middleY),
                }, true, false);
            }
            geometry.Freeze();
            return geometry;
        }
    }
}
