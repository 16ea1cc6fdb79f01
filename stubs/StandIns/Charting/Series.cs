// Stand-in for the series, data points, legend and title of
// System.Windows.Forms.DataVisualization.Charting (a stub under Mono), and for the collections a
// chart keeps them in, which Add ties to the chart and a name indexes as in Series["name"].
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartNamedElement
    {
        public string Name { get; set; }

        internal Chart Chart { get; set; }
    }

    public class ChartElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart _Chart;

        internal ChartElementCollection(Chart chart)
        {
            _Chart = chart;
        }

        public T this[string name]
        {
            get { return this.First(e => e.Name == name); }
        }

        protected override void InsertItem(int index, T item)
        {
            item.Chart = _Chart;
            base.InsertItem(index, item);
            _Chart.Invalidate();
        }
    }

    public class Series : ChartNamedElement
    {
        public Series()
        {
            Enabled = true;
            IsVisibleInLegend = true;
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public bool Enabled { get; set; }
        public SeriesChartType ChartType { get; set; }
        public bool IsVisibleInLegend { get; set; }
        public AxisType XAxisType { get; set; }
        public AxisType YAxisType { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public string CustomProperties { get; set; }
        public DataPointCollection Points { get; private set; }
    }

    public class DataPoint
    {
        internal DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; private set; }
        public double[] YValues { get; private set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series _Series;

        internal DataPointCollection(Series series)
        {
            _Series = series;
        }

        // The time is kept as an OLE date, the number the X axis scales.
        public void AddXY(DateTime xValue, double yValue)
        {
            Add(new DataPoint(xValue.ToOADate(), yValue));
            if (_Series.Chart != null)
                _Series.Chart.Invalidate();
        }
    }

    // The chart draws its legend as centred rows along the bottom, where ChartFrm docks it.
    public class Legend : ChartNamedElement
    {
        public StringAlignment Alignment { get; set; }
        public Docking Docking { get; set; }
        public LegendStyle LegendStyle { get; set; }
    }

    // A title is drawn in its Position rectangle, aligned as Alignment says.
    public class Title : ChartNamedElement
    {
        public Title() : this("")
        {
        }

        public Title(string text)
        {
            Text = text;
            Position = new ElementPosition();
        }

        public string Text { get; set; }
        public Font Font { get; set; }
        public ElementPosition Position { get; private set; }
        public ContentAlignment Alignment { get; set; }
        public Docking Docking { get; set; }
    }
}
