/*
 * Shows device measurements over time in a Windows Forms chart window. Initialize is called first:
 * it clears the chart's series, writes the three header titles, sets the Y range for the current
 * temperature scale, turns on zoom and cursors, and adds one line series per sensor plus three
 * step series, named with localized texts and chosen by the device type. AddItem then appends one
 * point per series for each measurement, finding each series by that same localized name, so the
 * names cached by LoadStrings link Initialize, AddItem and the tooltip. The window's position is
 * restored on load and saved on every close, and a close by the user only hides it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.Collections.Generic;

using System.Windows.Forms.DataVisualization.Charting;
using System.Reflection;
using Infralution.Localization;

namespace NorvoLix
{
    public class ChartFrm :  Form
    {
        /// <summary>
        /// Gives access to CurrentDeviceInfo, whose runtime type decides which sensor series
        /// Initialize creates and AddItem fills; the constructor also subscribes to its update
        /// event.
        /// </summary>
        MainFormProxy _Parent;
        /// <summary>
        /// The temperature scale the Y limits were last set for; ChangeMeasureUnit compares it with
        /// DeviceInfo.IsCelsius to decide whether SetLimits must run again.
        /// </summary>
        Boolean _IsCelsius;
        /// <summary>
        /// Maps resource keys to localized texts, which serve both as title labels and as series
        /// names; lookups by a key missing from LoadStrings throw KeyNotFoundException.
        /// </summary>
        Dictionary<String, String> _LocalizedStrings;
        /// <summary>
        /// A single tooltip reused by every mouse move over the chart; it is cleared before each
        /// new tip is shown.
        /// </summary>
        ToolTip _ToolTip;
        Point _LastToolTipPoint;
        // One font serves the titles of every Initialize.
        Font _TitleFont                             = new Font("Lucida Console", 8.5f,  System.Drawing.FontStyle.Regular);

        private IContainer components;
        private Chart chartObject;
        private Button btPrint;
        private CultureManager cultureManager;
        private TextBox tbFilename;
        private Label lbFilename;

        public ChartFrm(MainFormProxy parent)
        {
            _Parent                                 = parent;
            _Parent.CurrentDeviceInfo.OnUpDated     +=new DeviceInfo.UpDated(OnUpdated);
            _IsCelsius                              = DeviceInfo.IsCelsius;

            // chartObject exists only after this call, so SetLimits and DefineTitles below must
            // come after it.
            InitializeComponent();
            _ToolTip                                = new ToolTip();
            _LastToolTipPoint                       = Point.Empty;

            _LocalizedStrings                       = new Dictionary<String, String>();

            // Must run before DefineTitles, which indexes the dictionary for its label texts.
            LoadStrings();

            SetLimits();
            // Empty values still give three title lines showing only the padded labels, and they
            // replace the sample titles built by InitializeComponent because DefineTitles clears
            // Titles first.
            DefineTitles("", "", "");
        }


        private void Chart_Load(Object sender, EventArgs e)
        {
            //load position
            Configuration.BoundBox boundBox         = Configuration.GetChartFrameRect();

            // With no saved rectangle the location and size from the form's resources are kept.
            if(boundBox != null)
            {
                Location                            = new Point(boundBox.pos.X, boundBox.pos.Y);
                Size                                = new Size(boundBox.dim.Width, boundBox.dim.Height);
            }
        }

        void Chart_FormClosing(Object sender, FormClosingEventArgs e)
        {
            //save position
            Configuration.SetChartFrameRect(Location, Size);

            // Closing by the user only hides the form, so the same instance and its series are
            // reused; an application exit or shutdown closes it. The position is saved on every
            // close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel                            = true;
                this.Hide();
            }
        }


        void LoadStrings()
        {
            //string object
            _LocalizedStrings.Clear();
            // The dictionary is cleared above, so a repeated call does not hit Dictionary.Add's
            // exception on duplicate keys.
            _LocalizedStrings.Add("Chart_Customer", LocalizedStrings.Get("Chart_Customer"));
            _LocalizedStrings.Add("Chart_Unit",     LocalizedStrings.Get("Chart_Unit"));
            _LocalizedStrings.Add("Chart_SerialNumber", LocalizedStrings.Get("Chart_SerialNumber"));

            //series
            _LocalizedStrings.Add("Chart_AirSensor1", LocalizedStrings.Get("Chart_AirSensor1"));
            _LocalizedStrings.Add("Chart_StandardSensor1", LocalizedStrings.Get("Chart_StandardSensor1"));
            _LocalizedStrings.Add("Chart_StandardSensor2", LocalizedStrings.Get("Chart_StandardSensor2"));
            _LocalizedStrings.Add("Chart_StandardSensor3", LocalizedStrings.Get("Chart_StandardSensor3"));
            _LocalizedStrings.Add("Chart_StandardSensor4", LocalizedStrings.Get("Chart_StandardSensor4"));
            _LocalizedStrings.Add("Chart_SitF", LocalizedStrings.Get("Chart_SitF"));
            _LocalizedStrings.Add("Chart_SitT", LocalizedStrings.Get("Chart_SitT"));
            _LocalizedStrings.Add("Chart_SitS", LocalizedStrings.Get("Chart_SitS"));
        }

        void OnUpdated(object sender, EventArgs arg)
        {
            // Invoke runs the same method again on the chart's UI thread, where InvokeRequired is
            // false, and blocks the calling thread until it ends.
            if (chartObject.InvokeRequired)
            {
                chartObject.Invoke((MethodInvoker)delegate
                {
                    OnUpdated(sender, arg);
                });
                return;
            }

            Boolean unitChanged                     = _IsCelsius != DeviceInfo.IsCelsius;
        }

        void btPrint_Click(Object sender, EventArgs e)
        {
            if (chartObject.InvokeRequired)
            {
                chartObject.Invoke((MethodInvoker)delegate
                {
                btPrint_Click(sender, e);
                });
                return;
            }

            // Passing true shows the print dialog before printing the chart.
            chartObject.Printing.Print(true);
        }


        private void chartObject_MouseMove(object sender, MouseEventArgs e)
        {
            // This first hit test only decides whether the cursor is over a data point at all;
            // other elements leave the current tip alone.
            var result = chartObject.HitTest(e.X, e.Y);

            if (result.PointIndex >= 0 && result.ChartElementType == ChartElementType.DataPoint)
            {
                _ToolTip.RemoveAll();
                // This second hit test returns every data point element under the cursor, so
                // points of several series that overlap are all checked.
                var results = chartObject.HitTest(e.X, e.Y, false, ChartElementType.DataPoint);
                foreach (var r in results)
                {
                    if (r.ChartElementType == ChartElementType.DataPoint)
                    {
                        var point = r.Object as DataPoint;
                        if (point != null)
                        {
                            double x = r.ChartArea.AxisX.ValueToPixelPosition(point.XValue);
                            double y = r.ChartArea.AxisY.ValueToPixelPosition(point.YValues[0]);
                            // The cursor must be within 2 pixels of the point on both axes: a
                            // point drawn at (100, 50) matches a cursor at (101, 51) but not one
                            // at (102, 50).
                            if (Math.Abs(e.X - x) < 2 && Math.Abs(e.Y - y) < 2)
                            {
                                // X values are stored as OLE automation dates, shown here with the
                                // general date and long time pattern of the current culture.
                                var labelXW = DateTime.FromOADate(point.XValue).ToString("G");
                                string labelYW;
                                // AddItem plots each situation series as its base level plus 5
                                // times the reading, so the tooltip turns it back into a state: a
                                // SitF point at -25 shows "1", one at -30 shows "0"; SitT and SitS
                                // use bases -40 and -50.
                                if (r.Series.Name == this._LocalizedStrings["Chart_SitF"])
                                    labelYW = point.YValues[0] > -30 ? "1" : "0";
                                else if (r.Series.Name == this._LocalizedStrings["Chart_SitT"])
                                    labelYW = point.YValues[0] > -40 ? "1" : "0";
                                else if (r.Series.Name == this._LocalizedStrings["Chart_SitS"])
                                    labelYW = point.YValues[0] > -50 ? "1" : "0";
                                else
                                    labelYW = point.YValues[0].ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);

                                // The tip is placed 10 pixels right of and 20 pixels above the
                                // cursor, in chart coordinates.
                                _ToolTip.Show(labelXW + "\n" + labelYW, this.chartObject, e.X + 10, e.Y - 20);
                            }
                        }
                    }
                }
            }
        }

        void SetLimits()
        {
            if(chartObject.InvokeRequired)
            {
                chartObject.Invoke((MethodInvoker)delegate
                {
                    SetLimits();
                });
                return;
            }

            //asse y
            if (this._IsCelsius)
            {
                this.chartObject.ChartAreas[0].AxisY.Minimum                        = -60;
                this.chartObject.ChartAreas[0].AxisY.Maximum                        = 90;
                this.chartObject.ChartAreas[0].AxisY.Interval                       = 10;
            }
            else
            {
                this.chartObject.ChartAreas[0].AxisY.Minimum                        = -60;
                this.chartObject.ChartAreas[0].AxisY.Maximum                        = 200;
                this.chartObject.ChartAreas[0].AxisY.Interval                       = 10;
            }
            this.chartObject.ChartAreas[0].AxisX.MajorGrid.Enabled                  = true;
            this.chartObject.ChartAreas[0].AxisX.MajorGrid.LineDashStyle            = ChartDashStyle.Dash;
            this.chartObject.ChartAreas[0].AxisX.MajorGrid.LineColor                = Color.LightGray;
            this.chartObject.ChartAreas[0].AxisX.MinorGrid.Enabled                  = false;
            this.chartObject.ChartAreas[0].AxisY.MajorGrid.Enabled                  = true;
            this.chartObject.ChartAreas[0].AxisY.MajorGrid.LineDashStyle            = ChartDashStyle.Dash;
            this.chartObject.ChartAreas[0].AxisY.MajorGrid.LineColor                = Color.LightGray;
            this.chartObject.ChartAreas[0].AxisY.MinorGrid.Enabled                  = false;
        }

        private void chartObject_Customize(object sender, EventArgs e)
        {
            foreach (CustomLabel cl in this.chartObject.ChartAreas[0].AxisY.CustomLabels)
            {
                var doubleVal = Convert.ToDouble(cl.Text, System.Globalization.CultureInfo.InvariantCulture);
                switch (doubleVal)
                {
                    // The base levels of the three situation series are labelled by name instead
                    // of value.
                    case -30:
                        cl.Text = "SitF";
                        break;
                    case -40:
                        cl.Text = "SitT";
                        break;
                    case -50:
                        cl.Text = "SitS";
                        break;
                    default:
                        // Any other value below -20 is blanked so the temperature scale is
                        // labelled only from -20 upward: -60 becomes empty, -10 is kept. The
                        // negated test also blanks NaN.
                        if (!(doubleVal >= -20))
                            cl.Text = "";
                        break;
                }
            }

       }

        private void chartObject_DoubleClick(object sender, EventArgs e)
        {
            //reset zoom
            this.chartObject.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            // A double-click undoes every zoom level on both axes at once.
            this.chartObject.ChartAreas[0].AxisY.ScaleView.ZoomReset();
        }

        /// <summary>
        /// Replaces all chart titles with three left-aligned lines. Each label plus colon is padded
        /// to 20 characters so that in the monospace font the values line up: "Unit:" gets 15
        /// spaces. A label of 20 characters or more is not padded, so its value follows with no
        /// gap.
        /// </summary>
        void DefineTitles(String customerName, String unitName, String serialNumber)
        {
            //reset
            this.chartObject.Titles.Clear();

            //titles
            Font chartFont                                  = _TitleFont;
            Title customer                                  = new Title((this._LocalizedStrings["Chart_Customer"] + ":").PadRight(20, ' ') + customerName);
            customer.Font                                   = chartFont;
            customer.Position.Auto                          = false;
            customer.Position.Height                        = 3.5f;
            customer.Position.Width                         = 94;
            customer.Position.X                             = 1;
            // The manual title positions are percentages of the chart, stacked at Y 0, 3 and 6
            // above the chart area, which InitializeComponent places at Y 9.
            customer.Position.Y                             = 0;
            customer.Alignment                              = ContentAlignment.MiddleLeft;
            customer.Docking                                = Docking.Top;
            this.chartObject.Titles.Add(customer);
            Title unit                                      = new Title((this._LocalizedStrings["Chart_Unit"] + ":").PadRight(20, ' ') + unitName);
            unit.Font                                       = chartFont;
            unit.Position.Auto                              = false;
            unit.Position.Height                            = 3.5f;
            unit.Position.Width                             = 94;
            unit.Position.X                                 = 1;
            unit.Position.Y                                 = 3;
            unit.Alignment                                  = ContentAlignment.MiddleLeft;
            unit.Docking                                    = Docking.Top;
            this.chartObject.Titles.Add(unit);
            Title sn                                        = new Title((this._LocalizedStrings["Chart_SerialNumber"] + ":").PadRight(20, ' ') + serialNumber);
            sn.Font                                         = chartFont;
            sn.Position.Auto                                = true;
            sn.Position.Height                              = 3.5f;
            sn.Position.Width                               = 94;
            sn.Position.X                                   = 1;
            sn.Position.Y                                   = 6;
            sn.Alignment                                    = ContentAlignment.MiddleLeft;
            sn.Docking                                      = Docking.Top;
            this.chartObject.Titles.Add(sn);
        }

        /// <summary>
        /// Digital series are drawn as step lines, so a state change shows as a vertical jump
        /// rather than a slope. All series use the primary axes, and a series name that is already
        /// in the chart makes Series.Add throw, which is why Initialize clears the series first.
        /// </summary>
        void AddSerie(String name, Boolean digital = false, Boolean enabled = true)
        {
            //series
            Series serie                                    = new Series(name);
            serie.Name                                      = name;
            serie.Enabled                                   = enabled;
            serie.ChartType                                 = digital ? SeriesChartType.StepLine : SeriesChartType.Line;
            serie.IsVisibleInLegend                         = true;
            serie.XAxisType                                 = AxisType.Primary;
            serie.YAxisType                                 = AxisType.Primary;
            serie.XValueType                                = ChartValueType.DateTime;
            serie.YValueType                                = ChartValueType.Double;
            this.chartObject.Series.Add(serie);
        }

        public void ChangeDevice()
        {
        }

        public void ChangeMeasureUnit()
        {
            // The limits are only redrawn when the chosen scale actually differs from the one the
            // chart was built with; the new scale is recorded first, as SetLimits reads it.
            if (_IsCelsius != DeviceInfo.IsCelsius)
            {
                _IsCelsius                          = DeviceInfo.IsCelsius;

                SetLimits();
            }
        }

        public void Initialize(UInt32 flags, String customerName, String unitName, String serialNumber, String fileName)
        {
            // The file name is only shown, since the text box is read-only.
            tbFilename.Text = fileName;

            //set title
            DefineTitles(customerName, unitName, serialNumber);

            //set the palette type
            this.chartObject.Palette                        = ChartColorPalette.Bright;
            //set alignment of legend
            this.chartObject.Legends[0].Alignment           = System.Drawing.StringAlignment.Center;

            // Removes the sample series built by InitializeComponent and those of any earlier
            // Initialize, so AddSerie's names do not collide.
            this.chartObject.Series.Clear();
            // The scale is taken again here, so a unit change before this call is applied by
            // SetLimits without needing ChangeMeasureUnit.
            this._IsCelsius                                 = DeviceInfo.IsCelsius; //reset change
            SetLimits();

            //enable zoom and scroll on the X axis
            this.chartObject.ChartAreas[0].AxisX.ScaleView.Zoomable         = true;

            //enable scroll cursor
            this.chartObject.ChartAreas[0].CursorX.IsUserEnabled            = true;
            this.chartObject.ChartAreas[0].CursorX.IsUserSelectionEnabled   = true;
            this.chartObject.ChartAreas[0].CursorX.AutoScroll               = true;
            // An interval of 0 lets the cursor and selection move freely instead of snapping to
            // fixed steps.
            this.chartObject.ChartAreas[0].CursorX.Interval                 = 0;

            //enable zoom and scroll on the Y axis
            this.chartObject.ChartAreas[0].AxisY.ScaleView.Zoomable         = true;
            // Integer label texts are what chartObject_Customize parses and compares against -30,
            // -40 and -50.
            this.chartObject.ChartAreas[0].AxisY.LabelStyle.Format          = "0";

            //enable scroll cursor
            this.chartObject.ChartAreas[0].CursorY.IsUserEnabled            = true;
            this.chartObject.ChartAreas[0].CursorY.IsUserSelectionEnabled   = true;
            this.chartObject.ChartAreas[0].CursorY.AutoScroll               = true;
            this.chartObject.ChartAreas[0].CursorY.Interval                 = 0;

            //labels on the date asse
            this.chartObject.ChartAreas[0].AxisX.LabelStyle.Format          = "G";
            this.chartObject.ChartAreas[0].AxisX.IntervalType               = DateTimeIntervalType.Seconds;

            // An air comfort device gets one sensor series, any other device four; both get the
            // three situation series, so the chart holds 4 or 7 series.
            if(_Parent.CurrentDeviceInfo is AirComfortInfo)
                AddSerie(this._LocalizedStrings["Chart_AirSensor1"], digital:false, enabled: true);
            else
            {
                AddSerie(this._LocalizedStrings["Chart_StandardSensor1"], digital: false, enabled: true);
                AddSerie(this._LocalizedStrings["Chart_StandardSensor2"], digital: false, enabled: true);
                AddSerie(this._LocalizedStrings["Chart_StandardSensor3"], digital: false, enabled: true);
                AddSerie(this._LocalizedStrings["Chart_StandardSensor4"], digital: false, enabled: true);
            }
            AddSerie(this._LocalizedStrings["Chart_SitF"],  digital: true,  enabled: true);
            AddSerie(this._LocalizedStrings["Chart_SitT"],  digital: true,  enabled: true);
            AddSerie(this._LocalizedStrings["Chart_SitS"],  digital: true,  enabled: true);

            // The axis title follows the unit reported by DeviceInfo, set once per Initialize.
            this.chartObject.ChartAreas[0].AxisY.Title                      = DeviceInfo.TemperatureDegreeMeasureUnit();
            this.chartObject.ChartAreas[0].AxisY.TextOrientation            = TextOrientation.Horizontal;
            this.chartObject.ChartAreas[0].AxisY.TitleAlignment             = System.Drawing.StringAlignment.Far;
        }

        /// <summary>
        /// Must follow Initialize for the same device type, because every series is found by its
        /// localized name. Sensor readings are cast to Int16 and divided by 10, so 235 plots as
        /// 23.5 and -52 as -5.2. Situation readings become base plus 5 times the reading. When SitF
        /// has just received its first point, the X axis minimum is fixed at that time, so the plot
        /// starts at the first measurement.
        /// </summary>
        public void AddItem(MeasurementItem item)
        {

            // This type test must match the one in Initialize, or the series lookups below name
            // series that do not exist.
            if(_Parent.CurrentDeviceInfo is AirComfortInfo)
            {
            //AIR_SENSOR4
            Double value                                 = ((Int16)item["AIR_SENSOR4"].Value) / 10.0;
            this.chartObject.Series[this._LocalizedStrings["Chart_AirSensor1"]].Points.AddXY(item.ItemDateTime, value);


            //AIR_SITUATION_F
            this.chartObject.Series[this._LocalizedStrings["Chart_SitF"]].Points.AddXY(item.ItemDateTime, (-30.0 + 5u * item["AIR_SITUATION_F"].Value));
            //AIR_SITUATION_T
            this.chartObject.Series[this._LocalizedStrings["Chart_SitT"]].Points.AddXY(item.ItemDateTime, (-40.0 + 5u * item["AIR_SITUATION_T"].Value));
            //AIR_SITUATION_S
            this.chartObject.Series[this._LocalizedStrings["Chart_SitS"]].Points.AddXY(item.ItemDateTime, (-50.0 + 5u * item["AIR_SITUATION_S"].Value));
            }
            else
            {
            //STD_SENSOR1
            Double value1                                = ((Int16)item["STD_SENSOR1"].Value) /10.0;
            // The four standard sensors follow the same tenths scaling, each into its own series
            // at the same time value.
            this.chartObject.Series[this._LocalizedStrings["Chart_StandardSensor1"]].Points.AddXY(item.ItemDateTime, value1);
            //STD_SENSOR2
            Double value2                                = ((Int16)item["STD_SENSOR2"].Value) / 10.0;
            this.chartObject.Series[this._LocalizedStrings["Chart_StandardSensor2"]].Points.AddXY(item.ItemDateTime, value2);
            //STD_SENSOR3
            Double value3                                = ((Int16)item["STD_SENSOR3"].Value) / 10.0;
            this.chartObject.Series[this._LocalizedStrings["Chart_StandardSensor3"]].Points.AddXY(item.ItemDateTime, value3);
            //STD_SENSOR4
            Double value4                                = ((Int16)item["STD_SENSOR4"].Value)/10.0;
            this.chartObject.Series[this._LocalizedStrings["Chart_StandardSensor4"]].Points.AddXY(item.ItemDateTime, value4);

            //STD_SITUATION_F
            this.chartObject.Series[this._LocalizedStrings["Chart_SitF"]].Points.AddXY(item.ItemDateTime, (-30.0 + 5u * item["STD_SITUATION_F"].Value));
            //STD_SITUATION_T
            this.chartObject.Series[this._LocalizedStrings["Chart_SitT"]].Points.AddXY(item.ItemDateTime, (-40.0 + 5u * item["STD_SITUATION_T"].Value));
            //STD_SITUATION_S
            this.chartObject.Series[this._LocalizedStrings["Chart_SitS"]].Points.AddXY(item.ItemDateTime, (-50.0 + 5u * item["STD_SITUATION_S"].Value));

            }
            //fix left limit only in real time (first data)
            if (this.chartObject.Series[this._LocalizedStrings["Chart_SitF"]].Points.Count == 1)
                this.chartObject.ChartAreas[0].AxisX.Minimum = item.ItemDateTime.ToOADate();
        }

        /// <summary>
        /// The components container holds the culture manager and is disposed only on an explicit
        /// Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the window's layout from the form's resources. The titles created here are
        /// cleared by DefineTitles in the constructor and the series by Series.Clear in Initialize.
        /// The chart area is fixed at Y 9 with height 82 percent, leaving room for the three titles
        /// above and the legend below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChartFrm));
            ChartArea chartArea1 = new ChartArea();
            CustomLabel customLabel1 = new CustomLabel();
            CustomLabel customLabel2 = new CustomLabel();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Series series2 = new Series();
            Series series3 = new Series();
            Series series4 = new Series();
            Series series5 = new Series();
            Series series6 = new Series();
            Series series7 = new Series();
            Title title1 = new Title();
            Title title2 = new Title();
            Title title3 = new Title();
            this.chartObject = new Chart();
            this.btPrint = new Button();
            this.tbFilename = new TextBox();
            this.lbFilename = new Label();
            this.cultureManager = new CultureManager(this.components);
            ((ISupportInitialize)(this.chartObject)).BeginInit();
            this.SuspendLayout();
            // 
            // chartObject
            // 
            resources.ApplyResources(this.chartObject, "chartObject");
            this.chartObject.BorderlineColor = Color.Maroon;
            chartArea1.AxisX.LineDashStyle = ChartDashStyle.Dash;
            chartArea1.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea1.AxisX.MinorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea1.AxisY.LineDashStyle = ChartDashStyle.Dash;
            chartArea1.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea1.AxisY.MinorGrid.LineDashStyle = ChartDashStyle.Dash;
            customLabel1.Text = "prima";
            customLabel2.Text = "seconda";
            chartArea1.AxisY2.CustomLabels.Add(customLabel1);
            chartArea1.AxisY2.CustomLabels.Add(customLabel2);
            chartArea1.BorderDashStyle = ChartDashStyle.Solid;
            chartArea1.CursorX.LineDashStyle = ChartDashStyle.Dash;
            chartArea1.CursorY.LineDashStyle = ChartDashStyle.Dash;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 82F;
            chartArea1.Position.Width = 94F;
            chartArea1.Position.X = 1F;
            chartArea1.Position.Y = 9F;
            this.chartObject.ChartAreas.Add(chartArea1);
            legend1.Alignment = StringAlignment.Center;
            legend1.Docking = Docking.Bottom;
            legend1.LegendStyle = LegendStyle.Row;
            legend1.Name = "Legend1";
            this.chartObject.Legends.Add(legend1);
            this.chartObject.Name = "chartObject";
            series1.BorderDashStyle = ChartDashStyle.DashDot;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.CustomProperties = "LabelStyle=Bottom";
            series1.Legend = "Legend1";
            series1.Name = "Ambient Temperature";
            series1.XValueType = ChartValueType.DateTime;
            series1.YValueType = ChartValueType.Single;
            series2.BorderDashStyle = ChartDashStyle.DashDot;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.Line;
            series2.Legend = "Legend1";
            series2.Name = "Condenser Temperature";
            series2.XValueType = ChartValueType.DateTime;
            series2.YValueType = ChartValueType.Single;
            series3.BorderDashStyle = ChartDashStyle.DashDot;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = SeriesChartType.Line;
            series3.Legend = "Legend1";
            series3.Name = "AntiFreeze Temperature";
            series3.XValueType = ChartValueType.DateTime;
            series3.YValueType = ChartValueType.Single;
            series4.BorderDashStyle = ChartDashStyle.DashDot;
            series4.ChartArea = "ChartArea1";
            series4.ChartType = SeriesChartType.Line;
            series4.Legend = "Legend1";
            series4.Name = "Internal Temperature";
            series4.XValueType = ChartValueType.DateTime;
            series4.YValueType = ChartValueType.Single;
            series5.BorderDashStyle = ChartDashStyle.DashDot;
            series5.ChartArea = "ChartArea1";
            series5.ChartType = SeriesChartType.Line;
            series5.Legend = "Legend1";
            series5.Name = "Sit \"F\"";
            series5.XValueType = ChartValueType.DateTime;
            series5.YAxisType = AxisType.Secondary;
            series5.YValueType = ChartValueType.Int32;
            series6.BorderDashStyle = ChartDashStyle.DashDot;
            series6.ChartArea = "ChartArea1";
            series6.ChartType = SeriesChartType.Line;
            series6.Legend = "Legend1";
            series6.Name = "Sit \"T\"";
            series6.XValueType = ChartValueType.DateTime;
            series6.YAxisType = AxisType.Secondary;
            series6.YValueType = ChartValueType.Int32;
            series7.BorderDashStyle = ChartDashStyle.DashDot;
            series7.ChartArea = "ChartArea1";
            series7.ChartType = SeriesChartType.Line;
            series7.Legend = "Legend1";
            series7.Name = "Sit \"S\"";
            series7.XValueType = ChartValueType.DateTime;
            series7.YAxisType = AxisType.Secondary;
            series7.YValueType = ChartValueType.Int32;
            this.chartObject.Series.Add(series1);
            this.chartObject.Series.Add(series2);
            this.chartObject.Series.Add(series3);
            this.chartObject.Series.Add(series4);
            this.chartObject.Series.Add(series5);
            this.chartObject.Series.Add(series6);
            this.chartObject.Series.Add(series7);
            title1.Alignment = ContentAlignment.TopLeft;
            title1.Font = new Font("Microsoft Tai Le", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            title1.Name = "Customer";
            title1.Position.Auto = false;
            title1.Position.Height = 2F;
            title1.Position.Width = 94F;
            title1.Position.X = 1F;
            title1.Position.Y = 1F;
            title1.Text = "Customer: Sample";
            title2.Alignment = ContentAlignment.MiddleLeft;
            title2.Font = new Font("Microsoft Tai Le", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            title2.Name = "Unit";
            title2.Position.Auto = false;
            title2.Position.Height = 2F;
            title2.Position.Width = 94F;
            title2.Position.X = 1F;
            title2.Position.Y = 4F;
            title2.Text = "Unit: one";
            title3.Alignment = ContentAlignment.BottomLeft;
            title3.Font = new Font("Microsoft Tai Le", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            title3.Name = "SerialNumber";
            title3.Position.Auto = false;
            title3.Position.Height = 2F;
            title3.Position.Width = 94F;
            title3.Position.X = 1F;
            title3.Position.Y = 7F;
            title3.Text = "Serial Number: 123456";
            this.chartObject.Titles.Add(title1);
            this.chartObject.Titles.Add(title2);
            this.chartObject.Titles.Add(title3);
            this.chartObject.Customize += new EventHandler(this.chartObject_Customize);
            this.chartObject.DoubleClick += new EventHandler(this.chartObject_DoubleClick);
            this.chartObject.MouseMove += new MouseEventHandler(this.chartObject_MouseMove);
            // 
            // btPrint
            // 
            resources.ApplyResources(this.btPrint, "btPrint");
            this.btPrint.Name = "btPrint";
            this.btPrint.UseVisualStyleBackColor = true;
            this.btPrint.Click += new EventHandler(this.btPrint_Click);
            // 
            // tbFilename
            // 
            resources.ApplyResources(this.tbFilename, "tbFilename");
            this.tbFilename.Name = "tbFilename";
            this.tbFilename.ReadOnly = true;
            // 
            // lbFilename
            // 
            resources.ApplyResources(this.lbFilename, "lbFilename");
            this.lbFilename.Name = "lbFilename";
            // 
            // cultureManager
            // 
            this.cultureManager.ManagedControl = this;
            // 
            // ChartFrm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lbFilename);
            this.Controls.Add(this.tbFilename);
            this.Controls.Add(this.btPrint);
            this.Controls.Add(this.chartObject);
            this.Name = "ChartFrm";
            this.FormClosing += new FormClosingEventHandler(this.Chart_FormClosing);
            this.Load += new EventHandler(this.Chart_Load);
            ((ISupportInitialize)(this.chartObject)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
