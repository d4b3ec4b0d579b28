// Plain stand-in for Blend's drawing shapes (Microsoft.Expression.Drawing): the common part of
// Arc, BlockArrow and Callout. Written from the control library's use, not from Blend's code.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// A shape that fills the box it is laid out in (Width and Height, or the slot it is given)
    /// with the geometry a subclass builds for that box, and redraws when the box changes.
    /// </summary>
    public abstract class ShapeBase : Shape
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                // The pen is centred on the outline, so the outline is drawn half a stroke inside
                // the box.
                double inset = this.Stroke == null ? 0 : this.StrokeThickness / 2;
                Rect box = new Rect(this.RenderSize);
                if (box.Width > 2 * inset && box.Height > 2 * inset)
                {
                    box.Inflate(-inset, -inset);
                }
                return this.BuildGeometry(box);
            }
        }

        /// <summary>
        /// Builds the shape's outline inside the given box.
        /// </summary>
        protected abstract Geometry BuildGeometry(Rect box);

        protected override Size MeasureOverride(Size constraint)
        {
            return new Size(0, 0);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            return finalSize;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Pen pen = this.Stroke == null ? null : new Pen(this.Stroke, this.StrokeThickness);
            drawingContext.DrawGeometry(this.Fill, pen, this.DefiningGeometry);
        }
    }
}
