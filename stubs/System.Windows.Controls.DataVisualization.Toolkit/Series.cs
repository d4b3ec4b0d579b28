// Plain stand-in for the WPF Toolkit chart (System.Windows.Controls.DataVisualization.Toolkit):
// the series and their data points. Written from the program's use, not from the Toolkit's code.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// A series of a Chart: the items of ItemsSource, each read as a point from its
    /// IndependentValuePath (X) and DependentValuePath (Y) properties, DateTime or number.
    /// Drawn in the colour DataPointStyle gives the data point's Background.
    /// </summary>
    public abstract class Series : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(Series),
            new PropertyMetadata(null, OnItemsSourceChanged));

        private Style dataPointStyle;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public string IndependentValuePath { get; set; }

        public string DependentValuePath { get; set; }

        public Style DataPointStyle
        {
            get { return this.dataPointStyle; }
            set { this.dataPointStyle = value; this.InvalidateVisual(); }
        }

        public object Title { get; set; }

        /// <summary>
        /// The items as points (X, Y), DateTimes as their ticks.
        /// </summary>
        internal List<Point> GetPoints()
        {
            List<Point> points = new List<Point>();
            if (this.ItemsSource == null || this.IndependentValuePath == null || this.DependentValuePath == null)
            {
                return points;
            }
            foreach (object item in this.ItemsSource)
            {
                if (item == null)
                {
                    continue;
                }
                points.Add(new Point(ToDouble(item, this.IndependentValuePath), ToDouble(item, this.DependentValuePath)));
            }
            return points;
        }

        /// <summary>
        /// Draws the points inside the chart's plot area, in the colour the data point, styled
        /// with DataPointStyle, has as its Background.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Chart chart = this.Parent as Chart;
            List<Point> points = this.GetPoints();
            if (chart == null || points.Count == 0)
            {
                return;
            }
            Control dataPoint = this.CreateDataPoint();
            dataPoint.Style = this.DataPointStyle;
            Brush brush = dataPoint.Background ?? Brushes.Black;

            Rect plot = chart.PlotArea;
            drawingContext.PushClip(new RectangleGeometry(plot));
            this.DrawPoints(drawingContext, points, plot, chart.DataRange, brush);
            drawingContext.Pop();
        }

        /// <summary>
        /// The data point whose styled Background colours the series.
        /// </summary>
        protected abstract Control CreateDataPoint();

        /// <summary>
        /// Draws the points, already clipped to the plot area.
        /// </summary>
        protected abstract void DrawPoints(DrawingContext drawingContext, List<Point> points, Rect plot, Rect range, Brush brush);

        private static double ToDouble(object item, string path)
        {
            object value = item.GetType().GetProperty(path).GetValue(item, null);
            if (value is DateTime)
            {
                return ((DateTime)value).Ticks;
            }
            return Convert.ToDouble(value, Globalization.CultureInfo.InvariantCulture);
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Series series = (Series)d;
            INotifyCollectionChanged oldItems = e.OldValue as INotifyCollectionChanged;
            if (oldItems != null)
            {
                CollectionChangedEventManager.RemoveHandler(oldItems, series.Items_CollectionChanged);
            }
            INotifyCollectionChanged newItems = e.NewValue as INotifyCollectionChanged;
            if (newItems != null)
            {
                CollectionChangedEventManager.AddHandler(newItems, series.Items_CollectionChanged);
            }
            series.RefreshChart();
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RefreshChart();
        }

        /// <summary>
        /// Redraws the whole chart, since a range an axis leaves open follows the data.
        /// </summary>
        private void RefreshChart()
        {
            Chart chart = this.Parent as Chart;
            if (chart != null)
            {
                chart.Refresh();
            }
            else
            {
                this.InvalidateVisual();
            }
        }
    }

    /// <summary>
    /// Draws its points joined by a line, with a dot on each.
    /// </summary>
    public class LineSeries : Series
    {
        protected override Control CreateDataPoint()
        {
            return new LineDataPoint();
        }

        protected override void DrawPoints(DrawingContext drawingContext, List<Point> points, Rect plot, Rect range, Brush brush)
        {
            Pen pen = new Pen(brush, 2);
            Point? previous = null;
            foreach (Point value in points)
            {
                Point at = Chart.ToPlot(value, plot, range);
                if (previous.HasValue)
                {
                    drawingContext.DrawLine(pen, previous.Value, at);
                }
                drawingContext.DrawEllipse(brush, null, at, 3, 3);
                previous = at;
            }
        }
    }

    /// <summary>
    /// Draws a bar from zero to each point.
    /// </summary>
    public class ColumnSeries : Series
    {
        protected override Control CreateDataPoint()
        {
            return new ColumnDataPoint();
        }

        protected override void DrawPoints(DrawingContext drawingContext, List<Point> points, Rect plot, Rect range, Brush brush)
        {
            double width = plot.Width / points.Count * 0.6;
            foreach (Point value in points)
            {
                Point top = Chart.ToPlot(value, plot, range);
                Point bottom = Chart.ToPlot(new Point(value.X, 0), plot, range);
                double y = Math.Max(plot.Top, Math.Min(top.Y, bottom.Y));
                double height = Math.Min(plot.Bottom, Math.Max(top.Y, bottom.Y)) - y;
                if (height > 0)
                {
                    drawingContext.DrawRectangle(brush, null, new Rect(top.X - width / 2, y, width, height));
                }
            }
        }
    }

    /// <summary>
    /// A point of a LineSeries; its Background, set through the series' DataPointStyle, is the
    /// line's colour.
    /// </summary>
    public class LineDataPoint : Control
    {
    }

    /// <summary>
    /// A bar of a ColumnSeries; its Background, set through the series' DataPointStyle, is the
    /// bar's colour.
    /// </summary>
    public class ColumnDataPoint : Control
    {
    }
}
