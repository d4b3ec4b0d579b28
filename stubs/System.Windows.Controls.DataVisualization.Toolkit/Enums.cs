// Plain stand-in for the WPF Toolkit chart (System.Windows.Controls.DataVisualization.Toolkit):
// the enumerations the program sets. Written from the program's use, not from the Toolkit's code.
namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Which edge of the plot an axis runs along: X along the bottom, Y along the left.
    /// </summary>
    public enum AxisOrientation
    {
        X,
        Y,
    }

    /// <summary>
    /// Spacing of a DateTimeAxis's labels.
    /// </summary>
    public enum DateTimeIntervalType
    {
        Hours,
        Days,
        Months,
    }
}
