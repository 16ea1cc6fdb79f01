// Stand-in for the enumerations of System.Windows.Forms.DataVisualization.Charting (a stub under
// Mono), with only the members ChartFrm names.
namespace System.Windows.Forms.DataVisualization.Charting
{
    // The values are those of System.Drawing.Drawing2D.DashStyle, so a pen takes them by a cast.
    public enum ChartDashStyle { Solid = 0, Dash = 1, DashDot = 3 }

    public enum SeriesChartType { Line, StepLine }

    public enum ChartValueType { Double, Single, Int32, DateTime }

    public enum AxisType { Primary, Secondary }

    public enum Docking { Top, Bottom }

    public enum LegendStyle { Row }

    public enum ChartElementType { Nothing, DataPoint }

    public enum DateTimeIntervalType { Seconds }

    public enum TextOrientation { Horizontal }

    public enum ChartColorPalette { Bright }
}
