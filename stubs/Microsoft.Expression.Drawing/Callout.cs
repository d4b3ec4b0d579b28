// Plain stand-in for Blend's drawing shapes (Microsoft.Expression.Drawing): the Callout shape,
// with only the members the control library sets. Written from its use, not from Blend's code.
using System.Windows;
using System.Windows.Media;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// Outline of a Callout's bubble. Only Oval is used.
    /// </summary>
    public enum CalloutStyle
    {
        Oval,
    }

    /// <summary>
    /// A speech bubble filling its box: an oval over the upper four fifths with a tail down to
    /// the lower left corner.
    /// </summary>
    public class Callout : ShapeBase
    {
        public CalloutStyle CalloutStyle { get; set; }

        protected override Geometry BuildGeometry(Rect box)
        {
            if (box.IsEmpty || box.Width <= 0 || box.Height <= 0)
            {
                return Geometry.Empty;
            }

            Rect oval = new Rect(box.X, box.Y, box.Width, box.Height * 0.8);
            EllipseGeometry bubble = new EllipseGeometry(oval);
            StreamGeometry tail = new StreamGeometry();
            using (StreamGeometryContext context = tail.Open())
            {
                context.BeginFigure(new Point(oval.Left + oval.Width * 0.2, oval.Bottom - oval.Height * 0.2), true, true);
                context.LineTo(new Point(box.Left, box.Bottom), true, false);
                context.LineTo(new Point(oval.Left + oval.Width * 0.4, oval.Bottom - oval.Height * 0.05), true, false);
            }
            return new CombinedGeometry(GeometryCombineMode.Union, bubble, tail);
        }
    }
}
