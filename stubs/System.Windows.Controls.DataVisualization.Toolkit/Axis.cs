// Plain stand-in for the WPF Toolkit chart (System.Windows.Controls.DataVisualization.Toolkit):
// the axes and the DateTimeAxis label. Written from the program's use, not from the Toolkit's code.
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// An axis of a Chart: draws its line, labels and title along one edge of the plot area.
    /// </summary>
    public abstract class Axis : FrameworkElement
    {
        private AxisOrientation orientation;
        private object title;

        public AxisOrientation Orientation
        {
            get { return this.orientation; }
            set { this.orientation = value; this.RefreshChart(); }
        }

        public object Title
        {
            get { return this.title; }
            set { this.title = value; this.RefreshChart(); }
        }

        /// <summary>
        /// Minimum as a plot value, or null when unset.
        /// </summary>
        internal abstract double? Low { get; }

        /// <summary>
        /// Maximum as a plot value, or null when unset.
        /// </summary>
        internal abstract double? High { get; }

        /// <summary>
        /// Positions (plot values) and texts of the labels between min and max.
        /// </summary>
        internal abstract List<KeyValuePair<double, string>> GetLabels(double min, double max);

        /// <summary>
        /// Whether lines are drawn across the plot area at the labels.
        /// </summary>
        internal virtual bool GridLines
        {
            // In this stub only DateTimeAxis can turn grid lines on, through ShowGridLines; in the
            // Toolkit, ShowGridLines is also a property of LinearAxis.
            get { return false; }
        }

        protected void RefreshChart()
        {
            Chart chart = this.Parent as Chart;
            if (chart != null)
            {
                chart.Refresh();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Chart chart = this.Parent as Chart;
            if (chart == null)
            {
                return;
            }
            Rect plot = chart.PlotArea;
            Rect range = chart.DataRange;
            Pen pen = new Pen(Brushes.Black, 1);
            Pen gridPen = new Pen(Brushes.LightGray, 1);
            bool isX = this.Orientation == AxisOrientation.X;
            double min = isX ? range.Left : range.Top;
            double max = isX ? range.Right : range.Bottom;

            if (isX)
            {
                drawingContext.DrawLine(pen, plot.BottomLeft, plot.BottomRight);
            }
            else
            {
                drawingContext.DrawLine(pen, plot.TopLeft, plot.BottomLeft);
            }

            foreach (KeyValuePair<double, string> label in this.GetLabels(min, max))
            {
                Point at = Chart.ToPlot(isX ? new Point(label.Key, range.Top) : new Point(range.Left, label.Key), plot, range);
                FormattedText text = this.Text(label.Value);
                if (isX)
                {
                    if (this.GridLines)
                    {
                        drawingContext.DrawLine(gridPen, new Point(at.X, plot.Top), new Point(at.X, plot.Bottom));
                    }
                    drawingContext.DrawLine(pen, at, new Point(at.X, at.Y + 4));
                    drawingContext.DrawText(text, new Point(at.X - text.Width / 2, at.Y + 5));
                }
                else
                {
                    if (this.GridLines)
                    {
                        drawingContext.DrawLine(gridPen, new Point(plot.Left, at.Y), new Point(plot.Right, at.Y));
                    }
                    drawingContext.DrawLine(pen, at, new Point(at.X - 4, at.Y));
                    drawingContext.DrawText(text, new Point(at.X - 6 - text.Width, at.Y - text.Height / 2));
                }
            }

            if (this.Title != null)
            {
                FormattedText text = this.Text(this.Title.ToString());
                Point at = isX
                    ? new Point(plot.Left + (plot.Width - text.Width) / 2, plot.Bottom + 25)
                    : new Point(4, plot.Top - text.Height - 8);
                drawingContext.DrawText(text, at);
            }
        }

        private FormattedText Text(string text)
        {
            // Labels and titles here always use 12-point Segoe UI in black, and the stub applies
            // no axis style or template, unlike the Toolkit, whose labels and title are controls
            // that can be styled.
            return new FormattedText(text ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 12, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }
    }

    /// <summary>
    /// A value axis; labels the range in five equal steps.
    /// </summary>
    public class LinearAxis : Axis
    {
        private double? minimum;
        private double? maximum;

        public double? Minimum
        {
            get { return this.minimum; }
            set { this.minimum = value; this.RefreshChart(); }
        }

        public double? Maximum
        {
            get { return this.maximum; }
            set { this.maximum = value; this.RefreshChart(); }
        }

        internal override double? Low
        {
            get { return this.Minimum; }
        }

        internal override double? High
        {
            get { return this.Maximum; }
        }

        internal override List<KeyValuePair<double, string>> GetLabels(double min, double max)
        {
            List<KeyValuePair<double, string>> labels = new List<KeyValuePair<double, string>>();
            // Labels fall at min plus i fifths of the span, so a range of 0 to 7 gives 0, 1.4,
            // 2.8, 4.2, 5.6 and 7; the Toolkit's LinearAxis instead picks a rounded interval or
            // uses its Interval property.
            for (int i = 0; i <= 5; i++)
            {
                double value = min + (max - min) * i / 5;
                labels.Add(new KeyValuePair<double, string>(value, value.ToString("0.##", CultureInfo.CurrentCulture)));
            }
            return labels;
        }
    }

    /// <summary>
    /// A time axis; plot values are DateTime ticks. Labels fall on whole hours, days or months
    /// (IntervalType), texts from AxisLabelStyle's format for that interval.
    /// </summary>
    public class DateTimeAxis : Axis
    {
        /// <summary>
        /// At most this many labels are drawn; a longer range labels every n-th interval.
        /// </summary>
        private const int MaxLabels = 25;

        private DateTime? minimum;
        private DateTime? maximum;
        private Style axisLabelStyle;
        private DateTimeIntervalType intervalType;
        private bool showGridLines;

        public DateTime? Minimum
        {
            get { return this.minimum; }
            set { this.minimum = value; this.RefreshChart(); }
        }

        public DateTime? Maximum
        {
            get { return this.maximum; }
            set { this.maximum = value; this.RefreshChart(); }
        }

        /// <summary>
        /// Style for DateTimeAxisLabel giving the label formats.
        /// </summary>
        public Style AxisLabelStyle
        {
            get { return this.axisLabelStyle; }
            set { this.axisLabelStyle = value; this.RefreshChart(); }
        }

        public DateTimeIntervalType IntervalType
        {
            get { return this.intervalType; }
            set { this.intervalType = value; this.RefreshChart(); }
        }

        public bool ShowGridLines
        {
            get { return this.showGridLines; }
            set { this.showGridLines = value; this.RefreshChart(); }
        }

        internal override double? Low
        {
            get { return this.Minimum.HasValue ? this.Minimum.Value.Ticks : (double?)null; }
        }

        internal override double? High
        {
            get { return this.Maximum.HasValue ? this.Maximum.Value.Ticks : (double?)null; }
        }

        internal override bool GridLines
        {
            get { return this.ShowGridLines; }
        }

        internal override List<KeyValuePair<double, string>> GetLabels(double min, double max)
        {
            List<KeyValuePair<double, string>> labels = new List<KeyValuePair<double, string>>();
            DateTime from = ToDateTime(min);
            DateTime to = ToDateTime(max);
            DateTimeAxisLabel label = new DateTimeAxisLabel { Style = this.AxisLabelStyle };
            string format;
            DateTime at;
            TimeSpan unit;
            // Only Days and Months get their own start and step in this stub, and every other
            // interval type labels whole hours, whereas the Toolkit handles its other interval
            // types and chooses one itself on Auto.
            switch (this.IntervalType)
            {
                case DateTimeIntervalType.Days:
                    format = label.DaysIntervalStringFormat;
                    at = from.Date;
                    unit = TimeSpan.FromDays(1);
                    break;
                case DateTimeIntervalType.Months:
                    format = label.MonthsIntervalStringFormat;
                    at = new DateTime(from.Year, from.Month, 1);
                    unit = TimeSpan.FromDays(30);
                    break;
                default:
                    format = label.HoursIntervalStringFormat;
                    at = new DateTime(from.Year, from.Month, from.Day, from.Hour, 0, 0);
                    unit = TimeSpan.FromHours(1);
                    break;
            }
            int step = (int)Math.Max(1, Math.Ceiling((to - from).Ticks / (double)unit.Ticks / MaxLabels));

            while (at <= to && labels.Count <= MaxLabels)
            {
                if (at >= from)
                {
                    labels.Add(new KeyValuePair<double, string>(at.Ticks, string.Format(CultureInfo.CurrentCulture, format ?? "{0}", at)));
                }
                if ((DateTime.MaxValue - at).Ticks < step * (double)unit.Ticks * 1.04)
                {
                    break;
                }
                at = this.IntervalType == DateTimeIntervalType.Months ? at.AddMonths(step)
                    : this.IntervalType == DateTimeIntervalType.Days ? at.AddDays(step)
                    : at.AddHours(step);
            }
            return labels;
        }

        private static DateTime ToDateTime(double ticks)
        {
            return new DateTime((long)Math.Max(0, Math.Min(DateTime.MaxValue.Ticks, ticks)));
        }
    }

    /// <summary>
    /// Label of a DateTimeAxis; its style gives the text format for each interval type.
    /// </summary>
    public class DateTimeAxisLabel : Control
    {
        public static readonly DependencyProperty HoursIntervalStringFormatProperty = DependencyProperty.Register(
            "HoursIntervalStringFormat", typeof(string), typeof(DateTimeAxisLabel), new PropertyMetadata("{0:t}"));

        public static readonly DependencyProperty DaysIntervalStringFormatProperty = DependencyProperty.Register(
            "DaysIntervalStringFormat", typeof(string), typeof(DateTimeAxisLabel), new PropertyMetadata("{0:d}"));

        public static readonly DependencyProperty MonthsIntervalStringFormatProperty = DependencyProperty.Register(
            "MonthsIntervalStringFormat", typeof(string), typeof(DateTimeAxisLabel), new PropertyMetadata("{0:Y}"));

        public string HoursIntervalStringFormat
        {
            get { return (string)this.GetValue(HoursIntervalStringFormatProperty); }
            set { this.SetValue(HoursIntervalStringFormatProperty, value); }
        }

        public string DaysIntervalStringFormat
        {
            get { return (string)this.GetValue(DaysIntervalStringFormatProperty); }
            set { this.SetValue(DaysIntervalStringFormatProperty, value); }
        }

        public string MonthsIntervalStringFormat
        {
            get { return (string)this.GetValue(MonthsIntervalStringFormatProperty); }
            set { this.SetValue(MonthsIntervalStringFormatProperty, value); }
        }
    }
}
