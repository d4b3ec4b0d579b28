// Plain stand-in for Blend's drawing shapes (Microsoft.Expression.Drawing): the Arc shape, with
// only the members the control library sets. Written from its use, not from Blend's code.
using System;
using System.Windows;
using System.Windows.Media;

namespace Microsoft.Expression.Shapes
{
    /// <summary>
    /// Unit of Arc.ArcThickness. Only pixels are used.
    /// </summary>
    public enum UnitType
    {
        Pixel,
    }

    /// <summary>
    /// A band ArcThickness wide along the edge of the ellipse that fills the box, from StartAngle
    /// to EndAngle. Angles are degrees, 0 at the top, growing clockwise; a sweep of 360 degrees or
    /// more draws the whole ring, and an end at or before the start draws nothing.
    /// </summary>
    public class Arc : ShapeBase
    {
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register(
            "StartAngle", typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty EndAngleProperty = DependencyProperty.Register(
            "EndAngle", typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(90d, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ArcThicknessProperty = DependencyProperty.Register(
            "ArcThickness", typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));

        public double StartAngle
        {
            get { return (double)this.GetValue(StartAngleProperty); }
            set { this.SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)this.GetValue(EndAngleProperty); }
            set { this.SetValue(EndAngleProperty, value); }
        }

        /// <summary>
        /// Width of the band, in ArcThicknessUnit.
        /// </summary>
        public double ArcThickness
        {
            get { return (double)this.GetValue(ArcThicknessProperty); }
            set { this.SetValue(ArcThicknessProperty, value); }
        }

        public UnitType ArcThicknessUnit { get; set; }

        protected override Geometry BuildGeometry(Rect box)
        {
            double sweep = this.EndAngle - this.StartAngle;
            if (box.IsEmpty || box.Width <= 0 || box.Height <= 0 || sweep <= 0)
            {
                return Geometry.Empty;
            }

            Point center = new Point(box.X + box.Width / 2, box.Y + box.Height / 2);
            double outerX = box.Width / 2;
            double outerY = box.Height / 2;
            double thickness = Math.Max(0, this.ArcThickness);
            double innerX = Math.Max(0, outerX - thickness);
            double innerY = Math.Max(0, outerY - thickness);

            if (sweep >= 360)
            {
                // The whole ring: the outer ellipse with the inner one cut out.
                GeometryGroup ring = new GeometryGroup { FillRule = FillRule.EvenOdd };
                ring.Children.Add(new EllipseGeometry(center, outerX, outerY));
                if (innerX > 0 && innerY > 0)
                {
                    ring.Children.Add(new EllipseGeometry(center, innerX, innerY));
                }
                return ring;
            }

            bool isLargeArc = sweep > 180;
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(PointAt(center, outerX, outerY, this.StartAngle), true, true);
                context.ArcTo(PointAt(center, outerX, outerY, this.EndAngle), new Size(outerX, outerY), 0,
                    isLargeArc, SweepDirection.Clockwise, true, false);
                if (innerX > 0 && innerY > 0)
                {
                    context.LineTo(PointAt(center, innerX, innerY, this.EndAngle), true, false);
                    context.ArcTo(PointAt(center, innerX, innerY, this.StartAngle), new Size(innerX, innerY), 0,
                        isLargeArc, SweepDirection.Counterclockwise, true, false);
                }
                else
                {
                    context.LineTo(center, true, false);
                }
            }
            geometry.Freeze();
            return geometry;
        }

        /// <summary>
        /// The point at the given angle (degrees, 0 at the top, clockwise) on the ellipse with the
        /// given centre and radii.
        /// </summary>
        private static Point PointAt(Point center, double radiusX, double radiusY, double angle)
        {
            double radians = angle * Math.PI / 180;
            return new Point(center.X + radiusX * Math.Sin(radians), center.Y - radiusY * Math.Cos(radians));
        }
    }
}
