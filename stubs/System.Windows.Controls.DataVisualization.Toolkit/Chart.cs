// Plain stand-in for the WPF Toolkit chart (System.Windows.Controls.DataVisualization.Toolkit):
// the Chart. Written from the program's use, not from the Toolkit's code. It lays its axes and
// series over each other; each draws itself plainly into the chart's plot area.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// A chart: its content is its series, Axes holds its axes. Series take their ItemsSource
    /// bindings from the chart's DataContext.
    /// </summary>
    public class Chart : Panel
    {
        private const double MarginLeft = 60;
        private const double MarginTop = 30;
        private const double MarginRight = 20;
        private const double MarginBottom = 50;

        public Chart()
        {
            ObservableCollection<Axis> axes = new ObservableCollection<Axis>();
            axes.CollectionChanged += this.Axes_CollectionChanged;
            this.Axes = axes;
        }

        /// <summary>
        /// The chart's axes; the first of each orientation is used.
        /// </summary>
        public Collection<Axis> Axes { get; }

        /// <summary>
        /// Redraws the axes and series.
        /// </summary>
        public void Refresh()
        {
            foreach (UIElement child in this.InternalChildren)
            {
                child.InvalidateVisual();
            }
        }

        /// <summary>
        /// The area inside the chart where the series are drawn.
        /// </summary>
        internal Rect PlotArea
        {
            get
            {
                return new Rect(MarginLeft, MarginTop,
                    Math.Max(0, this.RenderSize.Width - MarginLeft - MarginRight),
                    Math.Max(0, this.RenderSize.Height - MarginTop - MarginBottom));
            }
        }

        /// <summary>
        /// The values the plot area spans: X from the X axis, Y from the Y axis. A bound the axis
        /// leaves unset is taken from the series' values.
        /// </summary>
        internal Rect DataRange
        {
            get
            {
                double minX, maxX, minY, maxY;
                this.GetRange(AxisOrientation.X, out minX, out maxX);
                this.GetRange(AxisOrientation.Y, out minY, out maxY);
                return new Rect(minX, minY, maxX - minX, maxY - minY);
            }
        }

        /// <summary>
        /// Maps a value point (X, Y) into the plot area.
        /// </summary>
        internal static Point ToPlot(Point value, Rect plot, Rect range)
        {
            return new Point(plot.Left + (value.X - range.Left) / range.Width * plot.Width,
                plot.Bottom - (value.Y - range.Top) / range.Height * plot.Height);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in this.InternalChildren)
            {
                child.Measure(availableSize);
            }
            return new Size(0, 0);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in this.InternalChildren)
            {
                child.Arrange(new Rect(finalSize));
            }
            return finalSize;
        }

        private void Axes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The axes draw themselves, so they join the chart's children.
            if (e.NewItems != null)
            {
                foreach (Axis axis in e.NewItems)
                {
                    this.Children.Add(axis);
                }
            }
            this.Refresh();
        }

        private void GetRange(AxisOrientation orientation, out double min, out double max)
        {
            Axis axis = this.Axes.FirstOrDefault(a => a.Orientation == orientation);
            double? low = axis == null ? null : axis.Low;
            double? high = axis == null ? null : axis.High;
            List<double> values = this.InternalChildren.OfType<Series>()
                .SelectMany(s => s.GetPoints())
                .Select(p => orientation == AxisOrientation.X ? p.X : p.Y)
                .ToList();
            min = low ?? (values.Count > 0 ? values.Min() : 0);
            max = high ?? (values.Count > 0 ? values.Max() : min + 1);
            if (max <= min)
            {
                max = min + 1;
            }
        }
    }
}
