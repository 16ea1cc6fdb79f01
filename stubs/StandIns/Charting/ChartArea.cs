// Stand-in for the chart area of System.Windows.Forms.DataVisualization.Charting (a stub under
// Mono): its axes, cursors and position. An axis maps values to pixels through the limits and the
// plotting rectangle the chart last painted with.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis(false);
            AxisY = new Axis(true);
            AxisY2 = new Axis(true);
            CursorX = new Cursor();
            CursorY = new Cursor();
            Position = new ElementPosition();
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        public Cursor CursorY { get; private set; }
        public ElementPosition Position { get; private set; }
        public ChartDashStyle BorderDashStyle { get; set; }
    }

    public class Axis
    {
        private readonly bool _Vertical;
        private double _Min;
        private double _Max = 1;
        private RectangleF _Plot;

        internal Axis(bool vertical)
        {
            _Vertical = vertical;
            Minimum = double.NaN;
            Maximum = double.NaN;
            MajorGrid = new Grid();
            MinorGrid = new Grid();
            CustomLabels = new List<CustomLabel>();
            ScaleView = new AxisScaleView();
            LabelStyle = new LabelStyle();
        }

        // NaN, the default, takes the limit from the points.
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public Grid MajorGrid { get; private set; }
        public Grid MinorGrid { get; private set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public List<CustomLabel> CustomLabels { get; private set; }
        public AxisScaleView ScaleView { get; private set; }
        public LabelStyle LabelStyle { get; private set; }
        public string Title { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public StringAlignment TitleAlignment { get; set; }

        internal double Min { get { return _Min; } }
        internal double Max { get { return _Max; } }

        public double ValueToPixelPosition(double value)
        {
            double f = (value - _Min) / (_Max - _Min);
            return _Vertical ? _Plot.Bottom - f * _Plot.Height : _Plot.Left + f * _Plot.Width;
        }

        // Takes the plotting rectangle and the limits shown: Minimum and Maximum where set,
        // otherwise the smallest and largest X (or first Y) value of the enabled series.
        internal void Scale(RectangleF plot, IEnumerable<Series> series)
        {
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (Series s in series)
                if (s.Enabled)
                    foreach (DataPoint p in s.Points)
                    {
                        double v = _Vertical ? p.YValues[0] : p.XValue;
                        lo = Math.Min(lo, v);
                        hi = Math.Max(hi, v);
                    }
            _Plot = plot;
            _Min = !double.IsNaN(Minimum) ? Minimum : lo <= hi ? lo : 0;
            _Max = !double.IsNaN(Maximum) ? Maximum : hi;
            if (!(_Max > _Min))
                _Max = _Min + 1;
        }

        // One label per Interval from the lower to the upper limit, its text the value in the
        // invariant culture (and LabelStyle.Format), for Customize to read and rewrite.
        internal void MakeLabels()
        {
            CustomLabels.Clear();
            if (Interval > 0)
                for (int i = 0; _Min + i * Interval <= _Max + Interval / 1000; i++)
                {
                    double v = Math.Round(_Min + i * Interval, 9);
                    CustomLabels.Add(new CustomLabel { Text = v.ToString(LabelStyle.Format, CultureInfo.InvariantCulture), Value = v });
                }
        }
    }

    public class Grid
    {
        public bool Enabled { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public Color LineColor { get; set; }
    }

    // The stand-in keeps no zoom, so the full view is always the one shown.
    public class AxisScaleView
    {
        public bool Zoomable { get; set; }

        public void ZoomReset()
        {
        }
    }

    public class LabelStyle
    {
        public string Format { get; set; }
    }

    public class CustomLabel
    {
        public string Text { get; set; }

        internal double Value { get; set; }
    }

    // The stand-in draws no cursor and takes no selection: these settings are only kept.
    public class Cursor
    {
        public ChartDashStyle LineDashStyle { get; set; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public bool AutoScroll { get; set; }
        public double Interval { get; set; }
    }

    // X, Y, Width and Height in percent of the chart; they are used as set, Auto is only kept.
    public class ElementPosition
    {
        public ElementPosition()
        {
            Auto = true;
        }

        public bool Auto { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        internal RectangleF ToRectangle(Size size)
        {
            return new RectangleF(size.Width * X / 100, size.Height * Y / 100, size.Width * Width / 100, size.Height * Height / 100);
        }
    }
}
