/*
 * Shows a schedule as up to two line series, one per circuit, on a fixed hour axis, with localized
 * texts and a print button. Callers hand the data over through SetDataContext and may restyle a
 * series with SetLineColor. When the window loads, circuit 2 is shown only if the controller's
 * dimming output mode is individual. If no data context was set before loading, series visibility
 * keeps its markup defaults.
 */
using NORDERIX.MILCOSComm;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Xml.Serialization;

namespace EvbeVik
{
    /// <summary>
    /// ScheduleChartWindow.xaml の相互作用ロジック
    /// </summary>
    partial class ScheduleChartWindow : Window
    {

        public enum LineColor { RED = 0, MAGENDA = 1, BLUE = 2 }

        /// <summary>
        /// Looked up once in the constructor; each is null if its resource is missing or is not a
        /// Style.
        /// </summary>
        private Style RedLineStyle;
        private Style BlueLineStyle;
        private Style MagentaLineStyle;

        public ScheduleChartWindow()
        {
            
            InitializeComponent();
            this.SetText();
            this.xAxis.Minimum = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN;
            this.xAxis.Maximum = CommonDef.SCHEDULE_PATTERN_DT_LAST;

            // A z-index of 99 draws circuit 1 above circuit 2 where the lines overlap.
            this.lSeriesCircuit1.SetValue(Panel.ZIndexProperty, 99);

            // Starts as null so that Window_Loaded can tell whether a caller supplied data.
            this.chartSchedule.DataContext = null;

            this.RedLineStyle = this.Resources["redLineStyle"] as Style;
            this.BlueLineStyle = this.Resources["blueLineStyle"] as Style;
            this.MagentaLineStyle = this.Resources["magentaLineStyle"] as Style;

        }

        /// <summary>
        /// An unlisted color returns with no change, and a circuit number other than 1 or 2 is
        /// ignored; for example, (BLUE, 2) gives circuit 2 the blue style.
        /// </summary>
        public void SetLineColor(LineColor lineColor, byte circuitNo = 1)
        {
            Style targetStyle = null;

            switch (lineColor)
            {
                case LineColor.RED:
                    targetStyle = this.RedLineStyle;
                    break;
                case LineColor.BLUE:
                    targetStyle = this.BlueLineStyle;
                    break;
                case LineColor.MAGENDA:
                    targetStyle = this.MagentaLineStyle;
                    break;
                default:
                    return;
            }

            switch (circuitNo)
            {
                case 1:
                    this.lSeriesCircuit1.DataPointStyle = targetStyle;
                    break;
                case 2:
                    this.lSeriesCircuit2.DataPointStyle = targetStyle;
                    break;
                default:
                    break;
            }

        }

        private void SetText()
        {
            this.Title = Properties.Resources.SCHEDULE_CHART_TEXT;
            this.xAxis.Title = Properties.Resources.HOUR_TEXT;
            this.yAxis.Title = Properties.Resources.DIMMING_RATE_TITLE_TEXT;
            this.lSeriesCircuit1.Title = Properties.Resources.CIRCUIT_TEXT + "1";
            this.lSeriesCircuit2.Title = Properties.Resources.CIRCUIT_TEXT + "2";
            this.btnPrint.Content = Properties.Resources.PRINT_TEXT;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Visibility is only decided when data was set before loading.
            if (this.chartSchedule.DataContext == null)
            {
                return;
            }

            // Controller settings are read at load time, so later mode changes are not reflected.
            OperationInfo info = CGI.GetControllerInfo().OperationInfo;

            // C1表示
            this.lSeriesCircuit1.Visibility = Visibility.Visible;
            // C2出力非表示
            this.lSeriesCircuit2.Visibility = Visibility.Collapsed;

            LightingControl.DIMMER_OUTPUT_MODE dimmingOutputMode = info.DimmingOutputMode;

            if (dimmingOutputMode == LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL)
            {
                // 個別出力表示
                this.lSeriesCircuit2.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// Call this before the window loads, or the circuit visibility step is skipped.
        /// </summary>
        public void SetDataContext(object dataContext)
        {
            this.chartSchedule.DataContext = dataContext;
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // The window title is passed along with the chart, which is printed as a visual.
            Utility.PrintVisual(this.chartSchedule, this.Title);
        }
    }
}
