/*
 * Drives the main window through its MainFormProxy against the unit that the
 * DeviceProtocolTests.StandIn class fixture answers for. The tests cover start-up, connect and
 * download, parameter writes, history deletion, reports, measurement runs, the chart and exit.
 * xUnit builds a new instance for each test, so the constructor starts the fixture as an Air unit
 * and creates a fresh temp directory, which Dispose deletes with everything the test wrote. Most
 * tests first call Download, which starts the connect-and-download job and pumps messages until
 * the device info holds a download time. Grid cells are read as strings by Column, while the chart
 * window and the protocol thread are reached through private fields by reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace NorvoLix.Tests
{
    /// <summary>
    /// The program's jobs through the main window, against the stand-in unit (air unless a test
    /// restarts it). Where a job opens a file dialog first, the test calls the code after it.
    /// </summary>
    [Collection("Protocol")]
    public class MainWindowTests : IClassFixture<DeviceProtocolTests.StandIn>, IDisposable
    {
        private readonly DeviceProtocolTests.StandIn _StandIn;
        /// <summary>
        /// A new GUID per instance keeps the files of each test apart inside the shared temp
        /// folder.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "norvolix-tests-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests(DeviceProtocolTests.StandIn standIn)
        {
            _StandIn = standIn;
            // The fixture is shared by the whole class, and one theory restarts it as a Standard
            // unit. Starting it as Air here puts every test back on the Air unit.
            _StandIn.Start("air");
            Directory.CreateDirectory(_Dir);
        }

        public void Dispose()
        {
            // The delete is recursive, so the reports and logs that a test wrote into the
            // directory go with it.
            Directory.Delete(_Dir, true);
        }

        private static string[] Column(Form form, string grid, int column)
        {
            // Convert.ToString turns a null cell value into an empty string, so empty cells
            // compare as "".
            return Ui.Find<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        private static void Download(Ui.Window window)
        {
            window.Form.ConnectAndDownload();
            // LastDownload stays at DateTime.MinValue until a download completes. Pumping until it
            // changes therefore waits for the whole download, not just for the connection.
            Ui.PumpUntil(() => window.Form.CurrentDeviceInfo.LastDownload != DateTime.MinValue);
        }

        private static Chart ChartOf(Ui.Window window)
        {
            // The proxy keeps its chart window in the private _ChartFrm field. Its chartObject
            // control holds the series that the chart tests read.
            Form chartFrm = (Form)typeof(MainFormProxy).GetField("_ChartFrm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window.Form);
            return Ui.Find<Chart>(chartFrm, "chartObject");
        }

        [Fact]
        public void Start_shows_the_configured_model_where_the_window_was_left()
        {
            // The rectangle is stored before the window is created, so the window must take its
            // position and size from the configuration as it starts.
            Configuration.SetMainFrameRect(new Point(40, 30), new Size(900, 700));
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                Assert.IsType<AirComfortInfo>(window.Form.CurrentDeviceInfo);
                // Assert.Same requires the window's info to use the protocol singleton's own maps,
                // so values the protocol reads land directly in what the window shows.
                Assert.Same(window.Form.CurrentDeviceInfo.Parameters, DeviceProtocol.Istance.Parameters);
                Assert.Same(window.Form.CurrentDeviceInfo.StateParameters, DeviceProtocol.Istance.StateParameters);
                Assert.Equal(new Rectangle(40, 30, 900, 700), window.Form.Bounds);
                Assert.Equal(DeviceProtocolTests.Port, Ui.Find<ComboBox>(window.Form, "cbPort").Text);
            }
        }

        /// <summary>
        /// The window shows the Standard model and the unit on the line is an Air one.
        /// </summary>
        [Fact]
        public void Connect_switches_to_the_unit_model_and_shows_its_download()
        {
            // The window is configured for Standard while the fixture answers as Air. The download
            // must therefore replace the info with an AirComfortInfo and store Air as the current
            // hardware view.
            using (var window = new Ui.Window(StandardComfortInfo.ModelType))
            {
                Download(window);

                Assert.IsType<AirComfortInfo>(window.Form.CurrentDeviceInfo);
                Assert.Equal(AirComfortInfo.ModelType, Configuration.GetCurrentHardwareView());
                Assert.Same(window.Form.CurrentDeviceInfo.ErrorWarningCounters, DeviceProtocol.Istance.ErrorWarningCounters);
                // These are the counter values the fixture's unit reports, one per dgCounters row.
                // Column 0 holds the names and column 1 the values.
                Assert.Equal(new[] { "12", "3", "1", "2", "1", "4", "0", "0", "27" }, Column(window.Form, "dgCounters", 1));
                Assert.Equal("Water level", Column(window.Form, "dgCounters", 0)[2]);
                // Only the first two rows of dgValues are checked.
                Assert.Equal(new[] { "41.2", "15.2" }, Column(window.Form, "dgValues", 1).Take(2));
                Assert.Equal(new[] { "A08", "A01", "A10", "A02", "A01", "A01", "A17" }, Column(window.Form, "dgLog", 1));
                Assert.Equal("Water level", Column(window.Form, "dgLog", 2)[0]);
                Assert.Equal("21", Ui.Find<TextBox>(window.Form, "tbFirmware").Text);
                Assert.Equal(LocalizedStrings.Get("ButtonConnect_DisConnect"), Ui.Find<Button>(window.Form, "btConnect").Text);
            }
        }

        [Fact]
        public void Connect_to_a_missing_port_is_told_once_the_connect_window_closed()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                // The port is changed after the window has opened, so only the connect attempt
                // sees a path that does not exist.
                Configuration.SetCurrentPort("/tmp/ttyNorvoLixMissing");
                Ui.Answered.Clear();
                window.Form.ConnectAndDownload();
                // The test waits, with a limit of 10, for the first answered entry. The list must
                // then hold exactly the connect caption, and the protocol must have stayed
                // disconnected.
                Ui.PumpUntil(() => Ui.Answered.Count > 0, 10);

                Assert.Equal(new[] { LocalizedStrings.Get("Connect_Caption") }, Ui.Answered);
                Assert.False(DeviceProtocol.Istance.IsConnected);
            }
        }

        [Fact]
        public void Written_parameters_are_read_back_into_the_window()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                int updates = 0;
                // This counts OnUpDated raisings. The first one marks that the written values were
                // read back from the unit.
                window.Form.CurrentDeviceInfo.OnUpDated += delegate { updates++; };
                // What a parameter form's Write hands over after the user confirmed it.
                var edited = new AirComfortInfo();
                // The edited info takes whole units, while the stored parameter values are ten
                // times as large. So 24 and 12 must read back as 240 and 120.
                edited.ST = 24;
                edited.H2 = 12;
                window.Form.RequestUpdateParameters(edited.OrderedParameters);
                // Shown modally with write: true, the connect window carries out the update
                // requested on the line above. Pumping then waits for the read-back to raise
                // OnUpDated.
                new ConnectFrm(Configuration.GetCurrentPort(), write: true).ShowDialog();
                Ui.PumpUntil(() => updates > 0);

                Assert.Equal(240u, window.Form.CurrentDeviceInfo.Parameters["AIR_ST"].Val);
                Assert.Equal(120u, window.Form.CurrentDeviceInfo.Parameters["AIR_H2"].Val);
            }
        }

        /// <summary>
        /// Unit > Parameters, LAN synchronization "Disabled" and internal fan "Standard", Write >
        /// Yes: the unit holds 14 in bits 1-4 of its options word, bit 0 cleared and the other bits
        /// as they were.
        /// </summary>
        [Theory]
        [InlineData("air")]
        [InlineData("standard")]
        public void Parameter_form_writes_lan_synchronization_disabled(string model)
        {
            // The shared fixture is restarted in this theory's model, so the downloaded options
            // word and parameter keys belong to that model.
            _StandIn.Start(model);
            using (var window = new Ui.Window(model == "air" ? AirComfortInfo.ModelType : StandardComfortInfo.ModelType))
            {
                Download(window);
                string options = model == "air" ? "AIR_OPTIONS" : "STD_OPTIONS";
                // This is the options word as downloaded. Only its low five bits may change; for
                // example, 37 before gives 37 & ~31 = 32, then 32 | 14 = 46.
                uint before = window.Form.CurrentDeviceInfo.Parameters[options].Val;
                int updates = 0;
                window.Form.CurrentDeviceInfo.OnUpDated += delegate { updates++; };
                // The private menu handler is invoked as the Parameters menu item would invoke it.
                // It opens the model's parameter form, which is then found as the single such form
                // open.
                typeof(MainFormProxy).GetMethod("miParameters_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
                Form form = Application.OpenForms.Cast<Form>().Single(f => f is AirComfortFrm || f is StandardComfortFrm);
                ComboBox lan = Ui.Find<ComboBox>(form, "cbLanSynchronization");
                lan.SelectedItem = lan.Items.Cast<object>().Single(i => i.ToString() == LocalizedStrings.Get("LanSynchronization.Disabled"));
                ComboBox fan = Ui.Find<ComboBox>(form, "cbInternalFanFeature");
                fan.SelectedItem = fan.Items.Cast<object>().Single(i => i.ToString() == LocalizedStrings.Get("InternalFanFeature.Standard"));
                // Clicking Write sends the chosen options. The OnUpDated counter shows when the
                // unit's values have been read back, and only then is the form closed.
                Ui.Find<Button>(form, "btWrite").PerformClick();
                Ui.PumpUntil(() => updates > 0);
                form.Close();

                // the internal fan bit 0 cleared, the LAN bits 1-4 hold 14
                Assert.Equal((before & ~31u) | 14u, window.Form.CurrentDeviceInfo.Parameters[options].Val);
            }
        }

        [Fact]
        public void Delete_clears_the_history_and_shows_the_new_download()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                Download(window);
                Ui.Answered.Clear();
                // When DeleteHistory returns, the delete caption has already been answered, so
                // Answered is checked right after the call. The refreshed log arrives later and is
                // waited for.
                window.Form.DeleteHistory(true, true, true);
                // the connect window stays until the delete is done and told
                Assert.Equal(new[] { LocalizedStrings.Get("Delete_Caption") }, Ui.Answered);
                Ui.PumpUntil(() => Column(window.Form, "dgLog", 1).Length == 0);

                // The download that follows the delete must show every counter back at 0.
                Assert.All(Column(window.Form, "dgCounters", 1), value => Assert.Equal("0", value));
                // the lowest indoor temperature is reset to the "no value" mark
                Assert.Equal("---", Column(window.Form, "dgValues", 1)[1]);
            }
        }

        [Fact]
        public void Saved_report_opens_again_in_the_window()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                Download(window);
                TextBox customer = Ui.Find<TextBox>(window.Form, "tbCustomer");
                TextBox serialNumber = Ui.Find<TextBox>(window.Form, "tbSerialNumber");
                TextBox unit = Ui.Find<TextBox>(window.Form, "tbUnit");
                customer.Text = "ACME Cooling";
                serialNumber.Text = "SN-4711";
                unit.Text = "Roof east";
                window.Form.CurrentDeviceInfo.SaveReports(_Dir, "unit.rlf");
                string[] counters = Column(window.Form, "dgCounters", 1);
                // The log columns 1 to 4 are kept before the edits, so they can be compared with
                // what OpenReport restores.
                string[][] log = Enumerable.Range(1, 4).Select(c => Column(window.Form, "dgLog", c)).ToArray();

                // Every value the report holds is overwritten or cleared here, so matching values
                // after OpenReport can only have come from the file.
                customer.Text = serialNumber.Text = unit.Text = "someone else";
                window.Form.CurrentDeviceInfo.ErrorWarningCounters["AIR_A01"].Val = 0;
                DeviceProtocol.Istance.ErrorWarningLog.Clear();
                window.Form.OpenReport(Path.Combine(_Dir, "unit.rlf"));

                Assert.Equal(new[] { "ACME Cooling", "SN-4711", "Roof east" }, new[] { customer.Text, serialNumber.Text, unit.Text });
                Assert.Equal(counters, Column(window.Form, "dgCounters", 1));
                Assert.Equal(log, Enumerable.Range(1, 4).Select(c => Column(window.Form, "dgLog", c)).ToArray());
            }
        }

        [Fact]
        public void Monitoring_run_logs_its_triggers_into_the_files_and_the_chart()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                Download(window);
                int waiting = 0, items = 0;
                bool ended = false;
                window.Form.OnMeasureLogging += (sender, args) => { if (args.Item == null) waiting++; else items++; };
                window.Form.OnMeasureLog += delegate { ended = true; };
                DateTime now = DateTime.Now;
                // The time is truncated to a whole second and then moved two seconds on. For
                // example, 10:00:05.300 becomes 10:00:05 and the start becomes 10:00:07, so the
                // start lies more than one second ahead of now.
                DateTime start = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond)).AddSeconds(2);
                string file = Path.Combine(_Dir, "run.rdf");

                // The run covers start to start + 1 s with flags 7. One OnMeasureLogging raising
                // without an item is counted as waiting and two with items are counted, while
                // OnMeasureLog marks the end of the run.
                Assert.True(window.Form.StartMeasurement(file, start, start.AddSeconds(1), 1, 7));
                Ui.PumpUntil(() => ended, 30);

                Assert.Equal(1, waiting);
                Assert.Equal(2, items);
                // A builder created with flags 0 reads the flags back from the file header (7
                // here), then both items in time order, and then null.
                IReportBuilder rdf = window.Form.CurrentDeviceInfo.CreateMeasurementLogReportBuilders(file, 0)[0];
                uint flags = 0;
                string customer = "", serialNumber = "", unit = "";
                Assert.True(rdf.Reload(ref flags, ref customer, ref serialNumber, ref unit));
                Assert.Equal(7u, flags);
                Assert.Equal(start, rdf.GetNextItem().ItemDateTime);
                Assert.Equal(start.AddSeconds(1), rdf.GetNextItem().ItemDateTime);
                Assert.Null(rdf.GetNextItem());
                // The run also writes a .txt file beside the .rdf. Both sample times must appear
                // in it in the "G" format, and the chart must hold two situation F points.
                string rows = File.ReadAllText(Path.ChangeExtension(file, ".txt"));
                Assert.Contains(start.ToString("G"), rows);
                Assert.Contains(start.AddSeconds(1).ToString("G"), rows);
                Assert.Equal(2, ChartOf(window).Series[LocalizedStrings.Get("Chart_SitF")].Points.Count);
            }
        }

        [Theory]
        [InlineData("air")]
        [InlineData("standard")]
        public void Saved_log_opens_in_the_chart_at_the_values_the_chart_computes(string model)
        {
            using (var window = new Ui.Window(model == "air" ? AirComfortInfo.ModelType : StandardComfortInfo.ModelType))
            {
                // Two samples of this model's measurement item: the sensor at 21.5 then -5.1
                // degrees, situation F off then on.
                string p = model == "air" ? "AIR_" : "STD_";
                string file = Path.Combine(_Dir, "saved.rdf");
                // The log is created with flag 1. Every builder writes its header through
                // Serialize before any item is added, and each one is closed after the last item.
                ReportBuilderList writers = window.Form.CurrentDeviceInfo.CreateMeasurementLogReportBuilders(file, 1);
                foreach (IReportBuilder rb in writers)
                    rb.Serialize();
                DateTime t0 = new DateTime(2026, 12, 5, 14, 0, 0);
                for (int i = 0; i < 2; i++)
                {
                    DeviceDataEntryMap state = window.Form.CurrentDeviceInfo.StateParameters;
                    // 215 is 21.5 degrees in tenths, and 65485 is -51 as a 16-bit two's complement
                    // value, which is -5.1 degrees. The Air model charts its SENSOR4 and the
                    // Standard model its SENSOR1.
                    state[p + "SENSOR" + (model == "air" ? "4" : "1")].Val = i == 0 ? 215u : 65485u;
                    state[p + "DATA_MASTER_SLAVE"].Val = i == 0 ? 0u : 4u;
                    // GetMeasurementItem builds the sample from the current state values, so both
                    // must be set before it is called.
                    MeasurementItem item = window.Form.CurrentDeviceInfo.GetMeasurementItem(t0.AddMinutes(i));
                    foreach (IReportBuilder rb in writers)
                        rb.AddItem(ref item);
                }
                foreach (IReportBuilder rb in writers)
                    rb.Close();

                // OpenLog must fill the chart from the file alone; the state values above play no
                // part in what it shows.
                window.Form.OpenLog(file);

                Chart chart = ChartOf(window);
                Series sensor = chart.Series[LocalizedStrings.Get(model == "air" ? "Chart_AirSensor1" : "Chart_StandardSensor1")];
                Assert.Equal(new[] { 21.5, -5.1 }, sensor.Points.Select(pt => pt.YValues[0]));
                // Situation F is drawn at -30 while off and -25 while on. Situation S, never set,
                // stays at -50 for both samples. The X values are OLE automation dates of the
                // sample times.
                Assert.Equal(new[] { -30.0, -25.0 }, chart.Series[LocalizedStrings.Get("Chart_SitF")].Points.Select(pt => pt.YValues[0]));
                Assert.Equal(new[] { -50.0, -50.0 }, chart.Series[LocalizedStrings.Get("Chart_SitS")].Points.Select(pt => pt.YValues[0]));
                Assert.Equal(t0.ToOADate(), sensor.Points[0].XValue);
                // The Air model's chart holds four series and the Standard model's seven.
                Assert.Equal(model == "air" ? 4 : 7, chart.Series.Count);
            }
        }

        /// <summary>
        /// A unit read back in Fahrenheit gives the chart the Fahrenheit range.
        /// </summary>
        [Fact]
        public void Chart_takes_the_range_of_the_unit_scale()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                // Value 1 of MEASUREUNIT is the Fahrenheit scale. Updated announces the change,
                // and DoEvents lets the chart handle it before its Y maximum, 200, is read.
                window.Form.CurrentDeviceInfo.Parameters["AIR_MEASUREUNIT"].Val = 1;
                window.Form.CurrentDeviceInfo.Updated();
                Application.DoEvents();

                Assert.Equal(200, ChartOf(window).ChartAreas[0].AxisY.Maximum);
            }
        }

        [Fact]
        public void Disconnect_button_takes_the_window_offline()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                Download(window);
                Button button = Ui.Find<Button>(window.Form, "btConnect");
                // Clicking the button while connected disconnects. The caption returning to the
                // Connect text marks that the disconnect has finished.
                button.PerformClick();
                Ui.PumpUntil(() => button.Text == LocalizedStrings.Get("ButtonConnect_Connect"));

                Assert.False(DeviceProtocol.Istance.IsConnected);
            }
        }

        [Fact]
        public void Exit_disconnects_and_ends_the_protocol_thread()
        {
            using (var window = new Ui.Window(AirComfortInfo.ModelType))
            {
                Download(window);
                DeviceProtocol protocol = DeviceProtocol.Istance;
                // The protocol thread is taken from its private field before exit, so that
                // afterwards it can be shown to have ended.
                Thread thread = (Thread)typeof(DeviceProtocol).GetField("_ThreadHandle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(protocol);

                // Downloaded and not saved: the exit asks first, and the answer is Yes.
                window.Form.Close();

                // The single Close must dispose the window, disconnect the protocol and let its
                // thread finish.
                Assert.True(window.Form.IsDisposed);
                Assert.False(protocol.IsConnected);
                Assert.False(thread.IsAlive);
            }
        }
    }
}
