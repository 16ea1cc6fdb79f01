/*
 * Lets the user set a long-duration measurement window (start and stop date and time), an interval
 * and three flag check boxes, and passes them to the parent proxy, which runs the measurement. The
 * constructor subscribes to one device event and two parent events, and FormClosing removes them
 * again. The `_Closing` flag turns any callback that arrives after closing has begun into a no-op.
 * The parent's logging events decide which of Start and Stop is enabled and feed the latest sensor
 * readings into the text boxes. The interval and flag choices are kept as general configuration
 * keys, read when the form opens and written back on start and close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorvoLix;
using System.Globalization;

namespace NorvoLix
{
    public partial class LongTermMonitoringFrm : Form
    {
        /// <summary>
        /// Set at the very start of FormClosing and checked by all three event handlers, so a late
        /// callback does not touch controls of a form that is closing.
        /// </summary>
        private bool _Closing;
        private MainFormProxy _Parent;
        private DeviceProtocol _DeviceProtocolIstance;

        /// <summary>
        /// The three subscriptions made here are removed in FormClosing. Removal uses new delegate
        /// instances, which still works because delegates compare equal by target and method.
        /// </summary>
        public LongTermMonitoringFrm(MainFormProxy parent)
        {
            _Closing = false;
            _Parent = parent;
            _DeviceProtocolIstance = DeviceProtocol.Istance;
            _DeviceProtocolIstance.OnDisConnectResult += new DeviceProtocol.DisConnectResult(OnDisConnectResult);
            _Parent.OnMeasureLogging += new MainFormProxy.MeasureLogging(OnMeasureLogging);
            _Parent.OnMeasureLog += new MainFormProxy.MeasureLog(OnMeasureLog);
            InitializeComponent();
            //
            //  Diciture
            //
            lbSensor1Um.Text = DeviceInfo.TemperatureDegreeMeasureUnit();
            lbSensor2Um.Text = DeviceInfo.TemperatureDegreeMeasureUnit();
            lbSensor4Um.Text = DeviceInfo.TemperatureDegreeMeasureUnit();
            lbSensor3Um.Text = DeviceInfo.TemperatureDegreeMeasureUnit();
            lbTempSensor1.Text = LocalizedStrings.Get("Chart_StandardSensor1");
            lbTempSensor2.Text = LocalizedStrings.Get("Chart_StandardSensor2");
            lbTempSensor3.Text = LocalizedStrings.Get("Chart_StandardSensor3");
            lbTempSensor4.Text = LocalizedStrings.Get("Chart_StandardSensor4");
            //
            if (_Parent.CurrentDeviceInfo is AirComfortInfo)
            {
                // For an air-comfort device only the fourth sensor row stays visible. It is moved
                // to the first row's position so the box has no gap at the top.
                lbTempSensor1.Visible =
                    tbSensor1.Visible =
                    lbSensor1Um.Visible = false;
                //
                lbTempSensor2.Visible =
                    tbSensor2.Visible =
                    lbSensor2Um.Visible = false;
                //
                lbTempSensor3.Visible =
                    tbSensor3.Visible =
                    lbSensor3Um.Visible = false;
                //
                lbTempSensor4.Text = LocalizedStrings.Get("Chart_AirSensor1");
                lbTempSensor4.Location = lbTempSensor1.Location;
                tbSensor4.Location = tbSensor1.Location;
                lbSensor4Um.Location = lbSensor1Um.Location;
            }
            else
            {
                lbTempSensor1.Text = LocalizedStrings.Get("Chart_StandardSensor1");
                lbTempSensor2.Text = LocalizedStrings.Get("Chart_StandardSensor2");
                lbTempSensor3.Text = LocalizedStrings.Get("Chart_StandardSensor3");
                lbTempSensor4.Text = LocalizedStrings.Get("Chart_StandardSensor4");
            }
            //
            //  Default
            //
            dtpStopTime.Value = dtpStartDate.Value.AddMinutes(60);
            //
            LoadSettings();
            //
            tbSensor1.Text = "";
            tbSensor2.Text = "";
            tbSensor3.Text = "";
            tbSensor4.Text = "";
        }

        /// <summary>
        /// Sets `_Closing` before unsubscribing, so a handler that is already queued on the UI
        /// thread returns without effect. It then stores the window bounds and settings and tells
        /// the parent to switch its menus back.
        /// </summary>
        private void LongTermMonitoringFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _Closing = true;
            _DeviceProtocolIstance.OnDisConnectResult -= new DeviceProtocol.DisConnectResult(OnDisConnectResult);
            _Parent.OnMeasureLogging -= new MainFormProxy.MeasureLogging(OnMeasureLogging);
            _Parent.OnMeasureLog -= new MainFormProxy.MeasureLog(OnMeasureLog);
            Configuration.SetLongTermMonitoringRect(Location, Size);
            SaveSettings();
            _Parent.MenusWhenLogginFormIs(false);
        }

        /// <summary>
        /// Restores the bounds saved in FormClosing. A null box means nothing has been stored, and
        /// the designer layout is kept.
        /// </summary>
        private void LongTermMonitoringFrm_Load(object sender, EventArgs e)
        {
            Configuration.BoundBox bb = Configuration.GetLongTermMonitoringRect();
            if (bb != null)
            {
                Location = new System.Drawing.Point(bb.pos.X, bb.pos.Y);
                Size = new System.Drawing.Size(bb.dim.Width, bb.dim.Height);
            }
            //
            _Parent.MenusWhenLogginFormIs(true);
        }

        /// <summary>
        /// Builds the start and stop moments from separate date and time pickers, collects every
        /// input error into one message, then checks the window limits. Only after all checks pass
        /// does it ask the parent to start.
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            bool anyError = false;
            string errors = "";
            DateTime now = DateTime.Now;
            DateTime start = dtpStartDate.Value;
            DateTime stop = dtpStopDate.Value;
            //
            try
            {
                // Takes the date from the date picker and the time of day from the time picker.
                // For example, a day at 00:00 combined with a picker at 14:30:00 gives 14:30 on
                // that day.
                start = start.Date.Add(dtpStartTime.Value.TimeOfDay);
            }
            catch
            {
                errors += LocalizedStrings.Get("longDurationForm_InvalidStart") + "\n";
                anyError = true;
            }
            try
            {
                stop = stop.Date.Add(dtpStopTime.Value.TimeOfDay);
            }
            catch
            {
                errors += LocalizedStrings.Get("longDurationForm_IvalidStop") + "\n";
                anyError = true;
            }
            try
            {
                // The decimal value is cast to int, which truncates it. For example, 0.5 becomes 0
                // and is rejected as too small.
                if ((int)nudInterval.Value < 1)
                {
                    errors += LocalizedStrings.Get("longDurationForm_SmallInterval") + "\n";
                    anyError = true;
                }
            }
            catch
            {
                errors += LocalizedStrings.Get("longDurationForm_InvalidInterval") + "\n";
                anyError = true;
            }
            if (anyError)
            {
                MessageBox.Show(errors, LocalizedStrings.Get("longDurationForm_Alarm"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Start must be strictly before stop, and stop must not already be past. A start in
            // the past is accepted as long as the stop lies ahead.
            if (start >= stop || stop < now)
            {
                MessageBox.Show(LocalizedStrings.Get("longDurationForm_InvalidIntervalLimits"), LocalizedStrings.Get("longDurationForm_Alarm"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show(LocalizedStrings.Get("longDurationForm_DeleteHistory"), LocalizedStrings.Get("longDurationForm_Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _Parent.ResetHistory();
            }
            // Settings are saved before the start attempt, so the chosen interval and flags are
            // kept even if the start fails.
            SaveSettings();
            // Start stays disabled after a successful start. It is enabled again only by the
            // OnMeasureLog or OnDisConnectResult handlers, or right below if the start fails.
            btStart.Enabled = false;
            uint mask = 0;
            // Flag bits: error = 0x01, door open = 0x02, set point reached = 0x04. For example,
            // with error and set point checked, the mask is 0x05.
            mask = (cbError.Checked ? (uint)0x01 : (uint)0x00);
            mask |= (cbDoorOpen.Checked ? (uint)0x02 : (uint)0x00);
            mask |= (cbSetPointReached.Checked ? (uint)0x04 : (uint)0x00);
            if (_Parent.StartLongDurationMeasurement(start, stop, (int)nudInterval.Value, mask) == false)
            {
                btStart.Enabled = true;
                return;
            }
            // Clears readings left over from a previous run once the new run has been accepted.
            tbSensor1.Text = "";
            tbSensor2.Text = "";
            tbSensor3.Text = "";
            tbSensor4.Text = "";
        }

        /// <summary>
        /// The buttons are not changed here. Their state follows the events that the parent and the
        /// device raise.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            _Parent.StopLongDurationMeasurement();
        }

        /// <summary>
        /// Like the other two handlers, if it is called off the UI thread it calls itself again on
        /// the UI thread through a blocking Invoke, then returns.
        /// </summary>
        private void OnDisConnectResult(object sender, DisConnectResultArg args)
        {
            if (_Closing == false)
            {
                if (btStart.InvokeRequired)
                {
                    btStart.Invoke((MethodInvoker)(() => { OnDisConnectResult(sender, args); })); return;
                }
                btStart.Enabled = true;
                btStop.Enabled = false;
            }
        }

        /// <summary>
        /// Logging is active, so Start is disabled and Stop enabled. Readings are shown only when
        /// the event carries an item.
        /// </summary>
        private void OnMeasureLogging(object sender, MainFormProxy.MeasureLoggingArgs args)
        {
            if (_Closing == false)
            {
                if (btStart.InvokeRequired)
                {
                    btStart.Invoke((MethodInvoker)(() => { OnMeasureLogging(sender, args); })); return;
                }
                btStart.Enabled = false;
                btStop.Enabled = true;
                if (args.Item != null)
                {
                    if (_Parent.CurrentDeviceInfo is AirComfortInfo)
                    {
                        // Only the AIR_SENSOR4 entries are read. The other three values are passed
                        // as zero with no error, and UpdateValues ignores them for this device.
                        UpdateValues(0, 0, 0, args.Item["AIR_SENSOR4"].Value,
                            false, false, false, args.Item["AIR_SENSOR4_ERROR"].Value != 0);
                    }
                    else
                    {
                        UpdateValues(args.Item["STD_SENSOR1"].Value, args.Item["STD_SENSOR2"].Value, args.Item["STD_SENSOR3"].Value, args.Item["STD_SENSOR4"].Value,
                            args.Item["STD_SENSOR1_ERROR"].Value != 0, args.Item["STD_SENSOR2_ERROR"].Value != 0, args.Item["STD_SENSOR3_ERROR"].Value != 0, args.Item["STD_SENSOR4_ERROR"].Value != 0);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the buttons back into the idle state, with Start enabled and Stop disabled.
        /// </summary>
        private void OnMeasureLog(object sender, EventArgs args)
        {
            if (_Closing == false)
            {
                if (btStart.InvokeRequired)
                {
                    btStart.Invoke((MethodInvoker)(() => { OnMeasureLog(sender, args); })); return;
                }
                btStart.Enabled = true;
                btStop.Enabled = false;
            }
        }

        /// <summary>
        /// Each key that is missing or empty gets a default: an interval of 60 with all flags off.
        /// It also sets writeSettings, so one SaveSettings call at the end writes every key. A
        /// stored value must parse as an int, and the interval must fit the NumericUpDown range, or
        /// the assignment throws.
        /// </summary>
        private void LoadSettings()
        {
            //
            //  Controlli compatibilità verso il passato
            //
            bool writeSettings = false;
            //
            if (string.IsNullOrEmpty(Configuration.GetGeneralKey("MeasurmentInterval")) == false)
            {
                nudInterval.Value = Convert.ToInt32(Configuration.GetGeneralKey("MeasurmentInterval"));
            }
            else
            {
                nudInterval.Value = 60;
                writeSettings = true;
            }
            if (string.IsNullOrEmpty(Configuration.GetGeneralKey("MeasurmentCbError")) == false)
            {
                // Any nonzero stored value counts as checked, which matches the "1" and "0" that
                // SaveSettings writes.
                cbError.Checked = Convert.ToInt32(Configuration.GetGeneralKey("MeasurmentCbError")) == 0 ? false : true;
            }
            else
            {
                cbError.Checked = false;
                writeSettings = true;
            }
            if (string.IsNullOrEmpty(Configuration.GetGeneralKey("MeasurmentCbDoorOpen")) == false)
            {
                cbDoorOpen.Checked = Convert.ToInt32(Configuration.GetGeneralKey("MeasurmentCbDoorOpen")) == 0 ? false : true;
            }
            else
            {
                cbDoorOpen.Checked = false;
                writeSettings = true;
            }
            if (string.IsNullOrEmpty(Configuration.GetGeneralKey("MeasurmentCbSetPointReached")) == false)
            {
                cbSetPointReached.Checked = Convert.ToInt32(Configuration.GetGeneralKey("MeasurmentCbSetPointReached")) == 0 ? false : true;
            }
            else
            {
                cbSetPointReached.Checked = false;
                writeSettings = true;
            }
            //
            if (writeSettings)
            {
                SaveSettings();
            }
        }

        /// <summary>
        /// Writes the same four keys that LoadSettings reads. The key names must stay identical in
        /// both methods.
        /// </summary>
        private void SaveSettings()
        {
            Configuration.SetGeneralKey("MeasurmentInterval", nudInterval.Value.ToString());
            Configuration.SetGeneralKey("MeasurmentCbError", cbError.Checked ? "1" : "0");
            Configuration.SetGeneralKey("MeasurmentCbDoorOpen", cbDoorOpen.Checked ? "1" : "0");
            Configuration.SetGeneralKey("MeasurmentCbSetPointReached", cbSetPointReached.Checked ? "1" : "0");
        }

        /// <summary>
        /// For an air-comfort device only the fourth row is updated, matching the rows left visible
        /// by the constructor.
        /// </summary>
        private void UpdateValues(uint s1, uint s2, uint s3, uint s4,
            bool errS1, bool errS2, bool errS3, bool errS4)
        {
            if (_Parent.CurrentDeviceInfo is AirComfortInfo)
            {
                UpdateValue(lbSensor4Um, tbSensor4, s4, errS4);
            }
            else
            {
                UpdateValue(lbSensor1Um, tbSensor1, s1, errS1);
                UpdateValue(lbSensor2Um, tbSensor2, s2, errS2);
                UpdateValue(lbSensor3Um, tbSensor3, s3, errS3);
                UpdateValue(lbSensor4Um, tbSensor4, s4, errS4);
            }
        }

        /// <summary>
        /// The raw value is in tenths and is shown with one decimal in the invariant culture. For
        /// example, 253 is shown as "25.3" whatever the system's decimal separator. On error the
        /// box shows "Err." instead. The unit label is refreshed on every call.
        /// </summary>
        private void UpdateValue(Label lb, TextBox tb, uint value, bool err)
        {
            if (err)
            {
                tb.Text = "Err.";
            }
            else
            {
                tb.Text = ((double)value / 10).ToString("0.0", CultureInfo.InvariantCulture);
            }
            lb.Text = DeviceInfo.TemperatureDegreeMeasureUnit();
        }
    }
}
