// Stand-in for the Chart control of System.Windows.Forms.DataVisualization.Charting, which Mono
// ships only as a stub. It raises Customize, then paints the titles, the first chart area (Y
// labels every Interval, grid, time labels, each enabled series as a line or as steps) and the
// legend; it hit-tests the points through the same scaling and prints what it paints.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        // The Bright palette, the one ChartFrm picks: series take its colours in turn.
        private static readonly Color[] _Bright = { Color.Green, Color.Blue, Color.Purple, Color.Lime, Color.Fuchsia,
            Color.Teal, Color.Gold, Color.Gray, Color.Aqua, Color.Navy, Color.Maroon, Color.Red };

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            ChartAreas = new ChartElementCollection<ChartArea>(this);
            Legends = new ChartElementCollection<Legend>(this);
            Series = new ChartElementCollection<Series>(this);
            Titles = new ChartElementCollection<Title>(this);
            Printing = new PrintingManager(this);
        }

        public event EventHandler Customize;

        public ChartElementCollection<ChartArea> ChartAreas { get; private set; }
        public ChartElementCollection<Legend> Legends { get; private set; }
        public ChartElementCollection<Series> Series { get; private set; }
        public ChartElementCollection<Title> Titles { get; private set; }
        /// <summary>
        /// Palette is stored but never read. Series always take the Bright colours by their index.
        /// The real control uses the chosen palette and any colour set on a series.
        /// </summary>
        public ChartColorPalette Palette { get; set; }
        public PrintingManager Printing { get; private set; }
        public Color BorderlineColor { get; set; }

        /// <summary>
        /// BeginInit and EndInit do nothing here. The real Chart holds back its updates between the
        /// two calls.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        // The nearest point of an enabled series within 3 pixels, or PointIndex -1 and Nothing.
        public HitTestResult HitTest(int x, int y)
        {
            // Only data points are hit-tested here. The real control also reports axes, legend,
            // titles and the plotting area; here any of those gives PointIndex -1.
            HitTestResult hit = new HitTestResult { PointIndex = -1 };
            if (ChartAreas.Count == 0)
                return hit;
            ChartArea area = ChartAreas[0];
            double best = 3;
            foreach (Series s in Series)
                if (s.Enabled)
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        DataPoint p = s.Points[i];
                        double d = Math.Max(Math.Abs(area.AxisX.ValueToPixelPosition(p.XValue) - x),
                            Math.Abs(area.AxisY.ValueToPixelPosition(p.YValues[0]) - y));
                        if (d < best)
                        {
                            best = d;
                            hit = new HitTestResult { PointIndex = i, ChartElementType = ChartElementType.DataPoint, Object = p, ChartArea = area, Series = s };
                        }
                    }
            return hit;
        }

        // Nothing is transparent here, so ignoreTransparent changes nothing.
        public HitTestResult[] HitTest(int x, int y, bool ignoreTransparent, ChartElementType requestedElement)
        {
            HitTestResult hit = HitTest(x, y);
            return new[] { hit.ChartElementType == requestedElement ? hit : new HitTestResult { PointIndex = -1 } };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        internal void Draw(Graphics g)
        {
            float line = Font.Height;
            RectangleF area = RectangleF.Empty, plot = RectangleF.Empty;
            // Only the first chart area is laid out and painted. The real control draws every area
            // in ChartAreas.
            if (ChartAreas.Count > 0)
            {
                // The plot leaves a column for the Y labels, room above for the axis title and a
                // line below for the time labels.
                area = ChartAreas[0].Position.ToRectangle(ClientSize);
                float labels = g.MeasureString("-0000", Font).Width;
                plot = new RectangleF(area.X + labels, area.Y + 1.5f * line, Math.Max(1, area.Width - labels), Math.Max(1, area.Height - 2.5f * line - 4));
                ChartAreas[0].AxisX.Scale(plot, Series);
                ChartAreas[0].AxisY.Scale(plot, Series);
                ChartAreas[0].AxisY.MakeLabels();
            }
            if (Customize != null)
                Customize(this, EventArgs.Empty);

            foreach (Title t in Titles)
                using (StringFormat format = Format(t.Alignment))
                    g.DrawString(t.Text, t.Font ?? Font, Brushes.Black, t.Position.ToRectangle(ClientSize), format);
            if (ChartAreas.Count > 0)
                DrawArea(g, ChartAreas[0], area, plot, line);
            if (Legends.Count > 0)
                DrawLegend(g, line);
        }

        private void DrawArea(Graphics g, ChartArea chartArea, RectangleF area, RectangleF plot, float line)
        {
            Axis x = chartArea.AxisX, y = chartArea.AxisY;
            using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            using (Pen grid = GridPen(y.MajorGrid))
                foreach (CustomLabel l in y.CustomLabels)
                {
                    float py = (float)y.ValueToPixelPosition(l.Value);
                    if (y.MajorGrid.Enabled)
                        g.DrawLine(grid, plot.Left, py, plot.Right, py);
                    g.DrawString(l.Text, Font, Brushes.Black, new RectangleF(area.X, py - line, plot.Left - area.X - 2, 2 * line), right);
                }
            if (!string.IsNullOrEmpty(y.Title))
                g.DrawString(y.Title, Font, Brushes.Black, area.X, area.Y);

            // Time labels (the X values are OLE dates), the first starting at the left end, the
            // last ending at the right end, the others centred, spaced so that none overlap.
            if (Series.Any(s => s.Enabled && s.Points.Count > 0))
                using (Pen grid = GridPen(x.MajorGrid))
                {
                    float w = g.MeasureString(DateTime.FromOADate(x.Min).ToString(x.LabelStyle.Format), Font).Width;
                    int n = Math.Max(1, (int)(plot.Width / (1.5f * w + 10)));
                    for (int i = 0; i <= n; i++)
                    {
                        float px = plot.Left + plot.Width * i / n;
                        if (x.MajorGrid.Enabled)
                            g.DrawLine(grid, px, plot.Top, px, plot.Bottom);
                        using (StringFormat format = new StringFormat { Alignment = i == 0 ? StringAlignment.Near : i == n ? StringAlignment.Far : StringAlignment.Center })
                            g.DrawString(DateTime.FromOADate(x.Min + (x.Max - x.Min) * i / n).ToString(x.LabelStyle.Format), Font, Brushes.Black, px, plot.Bottom + 2, format);
                    }
                }

            using (Pen border = new Pen(Color.Gray) { DashStyle = (DashStyle)chartArea.BorderDashStyle })
                g.DrawRectangle(border, plot.X, plot.Y, plot.Width, plot.Height);
            using (Pen axis = new Pen(Color.Black) { DashStyle = (DashStyle)y.LineDashStyle })
                g.DrawLine(axis, plot.Left, plot.Top, plot.Left, plot.Bottom);
            using (Pen axis = new Pen(Color.Black) { DashStyle = (DashStyle)x.LineDashStyle })
                g.DrawLine(axis, plot.Left, plot.Bottom, plot.Right, plot.Bottom);

            g.SetClip(plot);
            for (int i = 0; i < Series.Count; i++)
            {
                Series s = Series[i];
                if (!s.Enabled || s.Points.Count == 0)
                    continue;
                // Every chart type other than StepLine is drawn as a plain polyline. The real
                // control draws each type in its own way, such as columns, areas or points.
                PointF[] points = new PointF[s.ChartType == SeriesChartType.StepLine ? 2 * s.Points.Count - 1 : s.Points.Count];
                for (int j = 0, k = 0; j < s.Points.Count; j++)
                {
                    PointF p = new PointF((float)x.ValueToPixelPosition(s.Points[j].XValue), (float)y.ValueToPixelPosition(s.Points[j].YValues[0]));
                    if (k > 0 && s.ChartType == SeriesChartType.StepLine)
                    {
                        points[k] = new PointF(p.X, points[k - 1].Y);
                        k++;
                    }
                    points[k++] = p;
                }
                // The pen width is fixed at 2. The real control uses each series' BorderWidth.
                using (Pen pen = new Pen(_Bright[i % _Bright.Length], 2) { DashStyle = (DashStyle)s.BorderDashStyle })
                    if (points.Length > 1)
                        g.DrawLines(pen, points);
                    else
                        g.DrawEllipse(pen, points[0].X - 1, points[0].Y - 1, 2, 2);
            }
            g.ResetClip();
        }

        // Rows of series names after a line in their colour, each row centred and as wide as the
        // chart allows, the last along the bottom edge.
        private void DrawLegend(Graphics g, float line)
        {
            List<List<Series>> rows = new List<List<Series>>();
            List<float> widths = new List<float>();
            foreach (Series s in Series.Where(s => s.Enabled && s.IsVisibleInLegend))
            {
                float w = 3 * line + g.MeasureString(s.Name, Font).Width;
                if (rows.Count == 0 || widths[rows.Count - 1] + w > ClientSize.Width)
                {
                    rows.Add(new List<Series>());
                    widths.Add(0);
                }
                rows[rows.Count - 1].Add(s);
                widths[rows.Count - 1] += w;
            }
            for (int r = 0; r < rows.Count; r++)
            {
                float x = (ClientSize.Width - widths[r]) / 2, y = ClientSize.Height - (rows.Count - r) * line - 2;
                foreach (Series s in rows[r])
                {
                    using (Pen pen = new Pen(_Bright[Series.IndexOf(s) % _Bright.Length], 2))
                        g.DrawLine(pen, x, y + line / 2, x + 1.5f * line, y + line / 2);
                    g.DrawString(s.Name, Font, Brushes.Black, x + 2 * line, y);
                    x += 3 * line + g.MeasureString(s.Name, Font).Width;
                }
            }
        }

        private static Pen GridPen(Grid grid)
        {
            return new Pen(grid.LineColor) { DashStyle = (DashStyle)grid.LineDashStyle };
        }

        // ContentAlignment has one bit per cell: Left 0x111, Center 0x222, Top below 0x10, Middle below 0x100.
        private static StringFormat Format(ContentAlignment alignment)
        {
            int a = (int)alignment;
            return new StringFormat
            {
                Alignment = (a & 0x111) != 0 ? StringAlignment.Near : (a & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far,
                LineAlignment = a < 0x10 ? StringAlignment.Near : a < 0x100 ? StringAlignment.Center : StringAlignment.Far
            };
        }
    }

    public class HitTestResult
    {
        public int PointIndex { get; internal set; }
        public ChartElementType ChartElementType { get; internal set; }
        public object Object { get; internal set; }
        public ChartArea ChartArea { get; internal set; }
        public Series Series { get; internal set; }
    }

    // Prints what the chart paints, scaled into the page margins, after a print dialog when asked.
    public class PrintingManager
    {
        private readonly Chart _Chart;

        internal PrintingManager(Chart chart)
        {
            _Chart = chart;
        }

        public void Print(bool showPrintDialog)
        {
            using (PrintDocument document = new PrintDocument())
            {
                document.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    Rectangle m = e.MarginBounds;
                    float f = Math.Min(m.Width / (float)_Chart.ClientSize.Width, m.Height / (float)_Chart.ClientSize.Height);
                    // Mono's print surface misplaces text drawn under a ScaleTransform, so the
                    // chart is drawn into a bitmap and the bitmap is scaled into the margins.
                    using (Bitmap image = new Bitmap(_Chart.ClientSize.Width, _Chart.ClientSize.Height))
                    {
                        using (Graphics g = Graphics.FromImage(image))
                            _Chart.Draw(g);
                        e.Graphics.DrawImage(image, m.X, m.Y, image.Width * f, image.Height * f);
                    }
                };
                if (showPrintDialog)
                    using (PrintDialog dialog = new PrintDialog { Document = document })
                        if (dialog.ShowDialog() != DialogResult.OK)
                            return;
                document.Print();
            }
        }
    }
}
