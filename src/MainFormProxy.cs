/*
 * Runs the main window: it shows the customer, serial number, unit name, firmware, counters,
 * temperatures, operation times and event log of a DeviceInfo, and drives the shared
 * DeviceProtocol.Istance to fill them. Work that needs a connection is stored in _PendingWork
 * before a modal ConnectFrm opens, and OnConnectResult queues the matching protocol command once
 * the connection is reported. Protocol and scheduler events arrive on other threads and are
 * reposted to the UI thread through OnWorkerThread before they touch controls. A long-term
 * monitoring run opens the log builders, then a MeasurementLogScheduler whose triggers append
 * items to the logs, the chart and the OnMeasureLogging subscribers until its completion closes
 * the logs.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace NorvoLix
{
    /// <summary>
    /// The main window. It owns the DeviceInfo of the unit model shown, hands its maps to
    /// DeviceProtocol.Istance, queues on each connection the work the connection was opened for,
    /// and shows what the unit holds. The parameter, monitoring and chart forms call back into it.
    /// </summary>
    public partial class MainFormProxy : Form
    {
        /// <summary>
        /// Raised while the run waits for its start and on each sampling tick, so subscribers see
        /// both phases of a run.
        /// </summary>
        public delegate void MeasureLogging(object sender, MeasureLoggingArgs args);
        /// <summary>
        /// Raised once the scheduler reports the run complete, after the log files have been
        /// closed.
        /// </summary>
        public delegate void MeasureLog(object sender, EventArgs args);

        /// <summary>
        /// Item is null while the monitoring waits for its start time.
        /// </summary>
        public class MeasureLoggingArgs : EventArgs
        {
            /// <summary>
            /// Settable only through the constructor, so a subscriber cannot swap the item that the
            /// logs and the chart already received.
            /// </summary>
            public MeasurementItem Item { get; private set; }

            public MeasureLoggingArgs(MeasurementItem item)
            {
                Item = item;
            }
        }

        /// <summary>
        /// Raised on the UI thread, from OnSchedulerWaiting with a null item and from
        /// OnSchedulerTrigger with the item just logged.
        /// </summary>
        public event MeasureLogging OnMeasureLogging;
        /// <summary>
        /// Raised on the UI thread, only from OnSchedulerComplete.
        /// </summary>
        public event MeasureLog OnMeasureLog;

        /// <summary>
        /// The work queued when the next connection is established or found already open.
        /// </summary>
        private enum enPendingWork { None, DownloadAll, WriteParameters, DeleteHistory, Logging }
        // The protocol's own limit for a disconnect (DeviceProtocol.DISCONNECTION_TIMEOUT_MS).
        private const uint DISCONNECTION_TIMEOUT_MS = 45000;

        /// <summary>
        /// Cached shared instance; every command and every result handler of this window goes
        /// through it.
        /// </summary>
        private DeviceProtocol _DeviceProtocolIstance;
        /// <summary>
        /// Read and cleared by OnConnectResult; a failed connection also resets it to None, so
        /// stale work never runs on a later connection.
        /// </summary>
        private enPendingWork _PendingWork = enPendingWork.None;
        /// <summary>
        /// Stored by RequestUpdateParameters and sent when the WriteParameters work is dispatched.
        /// </summary>
        private DeviceDataEntryList _ParametersToWrite;
        /// <summary>
        /// The three groups chosen in the delete form, kept until the DeleteHistory work queues
        /// AddDeleteCommand.
        /// </summary>
        private bool _DeleteStats, _DeleteHistory, _DeleteTemperatures;
        /// <summary>
        /// Set only while StartMeasurement shows its modal connect window, so OnConnectResult can
        /// reach that window for the Logging work.
        /// </summary>
        private ConnectFrm _LoggingConnectFrm;
        /// <summary>
        /// Non-null while a monitoring run is active; FormClosing asks before exit because of it,
        /// and OnSchedulerComplete clears it.
        /// </summary>
        private MeasurementLogScheduler _Scheduler;
        /// <summary>
        /// The open log writers of the current run; null when no run is writing, which
        /// OnSchedulerTrigger checks before adding an item.
        /// </summary>
        private ReportBuilderList _LogBuilders;
        /// <summary>
        /// Created once in the constructor and reused; later runs and logs reinitialise it through
        /// Initialize.
        /// </summary>
        private ChartFrm _ChartFrm;
        /// <summary>
        /// The chart keeps the points of the earlier runs, so a new run adds to them; ResetHistory,
        /// a reloaded log or a model switch makes the next run initialise it afresh.
        /// </summary>
        private bool _ChartHoldsRun;
        /// <summary>
        /// Set after a successful full download; together with Configuration.ReportSaved being
        /// false it makes closing ask for confirmation.
        /// </summary>
        private bool _Downloaded;
        /// <summary>
        /// A parameter or monitoring form is open: downloading, deleting, opening a report and the
        /// other form are disabled meanwhile.
        /// </summary>
        private bool _ClashingFormOpen;

        /// <summary>
        /// Replaced only through ChangeDeviceInfo, so the update subscription and the protocol maps
        /// always follow the model shown.
        /// </summary>
        public DeviceInfo CurrentDeviceInfo { get; private set; }

        /// <summary>
        /// Picks the model saved in the configuration, wires the protocol events, localises the
        /// labels and grid headers, fills the port list and language menu, then shows the
        /// connection state and the stored values.
        /// </summary>
        public MainFormProxy()
        {
            InitializeComponent();
            _DeviceProtocolIstance = DeviceProtocol.Istance;
            // Any saved hardware view other than AirComfortInfo.ModelType starts with
            // StandardComfortInfo.
            ChangeDeviceInfo(Configuration.GetCurrentHardwareView() == AirComfortInfo.ModelType ? (DeviceInfo)new AirComfortInfo() : new StandardComfortInfo());
            // The chart subscribes to CurrentDeviceInfo, so it is created once that is set.
            _ChartFrm = new ChartFrm(this);

            // These handlers may run on protocol threads; each one reposts itself through
            // OnWorkerThread. FormClosing removes them again.
            _DeviceProtocolIstance.OnConnectResult += OnConnectResult;
            _DeviceProtocolIstance.OnDisConnectResult += OnDisConnectResult;
            _DeviceProtocolIstance.OnDownloadAllResult += OnDownloadAllResult;
            _DeviceProtocolIstance.OnUploadParametersResult += OnUploadParametersResult;
            _DeviceProtocolIstance.OnDownloadParametersResult += OnDownloadParametersResult;
            _DeviceProtocolIstance.OnCleanHistoryResult += OnCleanHistoryResult;

            lbCustomer.Text = LocalizedStrings.Get("mainForm_lblCustomerName");
            lbSerialNumber.Text = LocalizedStrings.Get("mainForm_lblSerialNumber");
            lbUnit.Text = LocalizedStrings.Get("mainForm_lblUnitName");
            lbFirmware.Text = LocalizedStrings.Get("mainForm_lblFirmwareVer");
            // Column 0 of the log grid keeps the '#' header set in the designer.
            dgCounters.Columns[0].HeaderText = dgValues.Columns[0].HeaderText = LocalizedStrings.Get("mainForm_lblGridDescription");
            dgLog.Columns[1].HeaderText = LocalizedStrings.Get("mainForm_lblGridCode");
            dgLog.Columns[2].HeaderText = LocalizedStrings.Get("mainForm_lblGridDescription");
            dgLog.Columns[3].HeaderText = LocalizedStrings.Get("mainForm_lblGridDate");
            dgLog.Columns[4].HeaderText = LocalizedStrings.Get("mainForm_lblGridTime");

            // Lists the ports present at start only; a port typed into the box is still stored by
            // cbPort_TextChanged.
            cbPort.Items.AddRange(SerialPort.GetPortNames());
            // Setting the text raises cbPort_TextChanged, which writes nothing here because the
            // value already matches the configuration.
            cbPort.Text = Configuration.GetCurrentPort();

            foreach (Configuration.Language language in Configuration.AvailableLanguages().Values)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(language.Name);
                item.Tag = language;
                // Checks the configured language; the click handler moves the check afterwards.
                item.Checked = language.Name == Configuration.GetCurrentLanguageName();
                item.Click += new EventHandler(miLanguageItem_Click);
                miLanguage.DropDownItems.Add(item);
            }

            RefreshConnectionState();
            RefreshValues();
        }

        #region Members the other forms call

        /// <summary>
        /// Both forms share one flag: opening disables the clashing menus and, while offline, the
        /// connect button; closing enables them again.
        /// </summary>
        public void MenusWhenParametersFormIs(bool open)
        {
            EnableClashingMenus(!open);
        }

        public void MenusWhenLogginFormIs(bool open)
        {
            EnableClashingMenus(!open);
        }

        /// <summary>
        /// Keeps what a parameter form writes for the connection it opens next.
        /// </summary>
        public void RequestUpdateParameters(DeviceDataEntryList parameters)
        {
            // Only queues the write; OnConnectResult sends the stored list once the next
            // connection is reported.
            _ParametersToWrite = parameters;
            _PendingWork = enPendingWork.WriteParameters;
        }

        public void ResetHistory()
        {
            // The points stay in the chart; only the next StartMeasurement initialises it afresh.
            _ChartHoldsRun = false;
        }

        /// <summary>
        /// Asks for the log file and starts the run; false when nothing was started.
        /// </summary>
        public bool StartLongDurationMeasurement(DateTime start, DateTime stop, int intervalSeconds, uint flags)
        {
            // A cancelled dialog gives null and short-circuits, so nothing connects and false is
            // returned.
            string fileName = AskFileName(new SaveFileDialog(), "SaveLogginFile", "rdf");
            return fileName != null && StartMeasurement(fileName, start, stop, intervalSeconds, flags);
        }

        public void StopLongDurationMeasurement()
        {
            // Without an active run there is nothing to stop.
            if (_Scheduler != null)
                _Scheduler.Stop();
        }

        #endregion

        #region Jobs

        internal void ConnectAndDownload()
        {
            // Set before the modal window opens, so the connect result raised while it shows finds
            // the work.
            _PendingWork = enPendingWork.DownloadAll;
            new ConnectFrm(Configuration.GetCurrentPort(), downloadAll: true).ShowDialog(this);
        }

        internal void DeleteHistory(bool stats, bool history, bool temperatures)
        {
            _DeleteStats = stats;
            _DeleteHistory = history;
            _DeleteTemperatures = temperatures;
            _PendingWork = enPendingWork.DeleteHistory;
            // The protocol's answer arrives in OnCleanHistoryResult, which then downloads
            // everything again.
            new ConnectFrm(Configuration.GetCurrentPort(), clearAll: true).ShowDialog(this);
        }

        /// <summary>
        /// Reloads a saved .rlf report into CurrentDeviceInfo and the protocol's event log.
        /// </summary>
        internal void OpenReport(string fileName)
        {
            // The first builder that fails shows an error and returns before the event list is
            // rebuilt or the window refreshed.
            foreach (IReportBuilder rb in CurrentDeviceInfo.ReloadConfigurationReportBuilders(fileName))
            {
                // The header values each Reload hands back are not used here.
                uint parameter = 0;
                string customer = "", serialNumber = "", unit = "";
                if (!rb.Reload(ref parameter, ref customer, ref serialNumber, ref unit))
                {
                    MessageBox.Show(LocalizedStrings.Get("RLF_Invalid"), LocalizedStrings.Get("OpenRLF"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Rebuilt from the protocol's log before Updated, whose handler RefreshValues shows
            // the list.
            RebuildListOfEvents();
            CurrentDeviceInfo.Updated();
        }

        /// <summary>
        /// Shows a saved .rdf log in the chart.
        /// </summary>
        internal void OpenLog(string fileName)
        {
            // Reading needs no flags, so 0 is passed; only the first builder of the list reads the
            // file back.
            IReportBuilder rdf = CurrentDeviceInfo.CreateMeasurementLogReportBuilders(fileName, 0)[0];
            uint flags = 0;
            string customer = "", serialNumber = "", unit = "";
            if (!rdf.Reload(ref flags, ref customer, ref serialNumber, ref unit))
                return;
            // Trailing NUL padding is cut from the stored strings, so "Unit\0\0" becomes "Unit".
            _ChartFrm.Initialize(flags, customer.TrimEnd('\0'), unit.TrimEnd('\0'), serialNumber.TrimEnd('\0'), fileName);
            // Reads until GetNextItem returns null, so an empty log shows an initialised chart
            // without points.
            for (MeasurementItem item = rdf.GetNextItem(); item != null; item = rdf.GetNextItem())
                _ChartFrm.AddItem(item);
            // The chart now holds a file rather than a run, so the next monitoring run starts it
            // afresh.
            _ChartHoldsRun = false;
            _ChartFrm.Show();
        }

        /// <summary>
        /// Connects when not connected, opens the logs and runs the scheduler; false when the
        /// connection failed or the logs could not be created.
        /// </summary>
        internal bool StartMeasurement(string fileName, DateTime start, DateTime stop, int intervalSeconds, uint flags)
        {
            // The same info goes to the connect window and later to the scheduler.
            MeasurementLoggingInfo info = new MeasurementLoggingInfo(start, stop, intervalSeconds, flags, fileName);
            // An open connection is used as it is; otherwise the modal connect window runs and
            // OnConnectResult signals it through _LoggingConnectFrm.
            if (!_DeviceProtocolIstance.IsConnected)
            {
                _PendingWork = enPendingWork.Logging;
                _LoggingConnectFrm = new ConnectFrm(Configuration.GetCurrentPort(), logging: info);
                _LoggingConnectFrm.ShowDialog(this);
                // Cleared once the dialog has closed, whatever the outcome, so a later connection
                // cannot signal a closed window.
                _LoggingConnectFrm = null;
                // The window can also close on a failed connection, so the state is checked again
                // before any log is created.
                if (!_DeviceProtocolIstance.IsConnected)
                    return false;
            }

            // The flags decide what the logs hold; from here on a failure has to close the
            // builders already opened.
            _LogBuilders = CurrentDeviceInfo.CreateMeasurementLogReportBuilders(fileName, flags);
            try
            {
                foreach (IReportBuilder rb in _LogBuilders)
                    rb.Serialize();
            }
            catch (Exception ex)
            {
                // Closes every builder of the list, including those that serialized before the
                // failing one, and nulls the list.
                CloseLogBuilders();
                MessageBox.Show(ex.Message, LocalizedStrings.Get("SaveLogginFile"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // A fresh chart only for the first run after a reset, a reloaded log or a model
            // switch; otherwise points add to the earlier run.
            if (!_ChartHoldsRun)
            {
                _ChartFrm.Initialize(flags, CurrentDeviceInfo.Customer, CurrentDeviceInfo.Unit, CurrentDeviceInfo.SerialNumber, fileName);
                _ChartHoldsRun = true;
            }
            _ChartFrm.Show();

            // Handlers are attached before Start so the first event of the run is not missed.
            _Scheduler = new MeasurementLogScheduler(info);
            _Scheduler.OnMeasurementLogSchedulerOnWaiting += OnSchedulerWaiting;
            _Scheduler.OnMeasurementLogSchedulerOnTrigger += OnSchedulerTrigger;
            _Scheduler.OnMeasurementLogSchedulerOnScheduleComplete += OnSchedulerComplete;
            _Scheduler.Start();
            return true;
        }

        #endregion

        #region Display

        private void ChangeDeviceInfo(DeviceInfo info)
        {
            // Unsubscribes from the old model so its updates no longer refresh this window.
            if (CurrentDeviceInfo != null)
                CurrentDeviceInfo.OnUpDated -= OnDeviceInfoUpdated;
            CurrentDeviceInfo = info;
            CurrentDeviceInfo.OnUpDated += OnDeviceInfoUpdated;
            // The protocol reads into these maps, so they must be the ones of the model being
            // shown.
            _DeviceProtocolIstance.Parameters = info.Parameters;
            _DeviceProtocolIstance.ErrorWarningCounters = info.ErrorWarningCounters;
            _DeviceProtocolIstance.Temperatures = info.Temperatures;
            _DeviceProtocolIstance.OperationTimes = info.OperationTimes;
            _DeviceProtocolIstance.StateParameters = info.StateParameters;
        }

        private void EnableClashingMenus(bool enable)
        {
            // Kept for RefreshConnectionState, which decides from it whether the connect button
            // can be used.
            _ClashingFormOpen = !enable;
            miOpenReport.Enabled = miDelete.Enabled = miParameters.Enabled = miMonitoring.Enabled = enable;
            RefreshConnectionState();
        }

        /// <summary>
        /// The button disconnects when connected; connecting downloads, so it waits for the
        /// clashing forms to close.
        /// </summary>
        private void RefreshConnectionState()
        {
            bool connected = _DeviceProtocolIstance.IsConnected;
            slState.Text = LocalizedStrings.Get(connected ? "ConnectionState_OnLine" : "ConnectionState_OffLine");
            btConnect.Text = LocalizedStrings.Get(connected ? "ButtonConnect_DisConnect" : "ButtonConnect_Connect");
            // Disconnecting stays possible; connecting is blocked while a clashing form is open
            // because it starts a download.
            btConnect.Enabled = connected || !_ClashingFormOpen;
        }

        private void RefreshValues()
        {
            tbCustomer.Text = CurrentDeviceInfo.Customer;
            tbSerialNumber.Text = CurrentDeviceInfo.SerialNumber;
            tbUnit.Text = CurrentDeviceInfo.Unit;
            tbFirmware.Text = _DeviceProtocolIstance.FirmwareVersion.ToString();
            slLastDownload.Text = LocalizedStrings.Get("ConnectionState_LastDownload") + " " +
                (CurrentDeviceInfo.LastDownload == DateTime.MinValue ? "---" : CurrentDeviceInfo.LastDownload.ToString("G"));

            dgCounters.Rows.Clear();
            // Ordered by key so the rows keep a fixed order whatever the map's enumeration order
            // is.
            foreach (var counter in CurrentDeviceInfo.Edit_ErrorWarningCounters.OrderBy(c => c.Key))
                dgCounters.Rows.Add(counter.Value.Description, counter.Value.Val);

            dgValues.Rows.Clear();
            double[] temperatures = CurrentDeviceInfo.RefreshTemperatureValues();
            for (int i = 0; i < temperatures.Length; i++)
            {
                // Values arrive in Celsius and are converted only for display; a value that is NaN
                // after this shows '---'.
                double t = DeviceInfo.IsCelsius ? temperatures[i] : Utilities.CelsiusToFahrenheit(temperatures[i]);
                dgValues.Rows.Add(CurrentDeviceInfo.Edit_Temperatures[i].Description, double.IsNaN(t) ? "---" : t.ToString("0.0"), DeviceInfo.TemperatureDegreeMeasureUnit());
            }
            double[] times = CurrentDeviceInfo.RefreshOperationTimesValues();
            // Operation times show one decimal with the unit kept on each entry.
            for (int i = 0; i < times.Length; i++)
                dgValues.Rows.Add(CurrentDeviceInfo.Edit_OperationTimes[i].Description, times[i].ToString("0.0"), CurrentDeviceInfo.Edit_OperationTimes[i].MeasureUnit);

            dgLog.Rows.Clear();
            // Shows the shared static list that RebuildListOfEvents fills.
            foreach (DeviceInfo.EventInfo ev in DeviceInfo.ListOfEvents)
                dgLog.Rows.Add(ev.Prog, ev.Code, ev.Description, ev.Date, ev.Time);
        }

        /// <summary>
        /// Lists the protocol's event log with the code, description, date and time rules of the
        /// report builders' ExportErrorLog.
        /// </summary>
        private void RebuildListOfEvents()
        {
            ComfortErrorWarningLog log = _DeviceProtocolIstance.ErrorWarningLog;
            bool resolutionEvent = false;
            // The list is static and shared, so it is emptied before each rebuild.
            DeviceInfo.ListOfEvents.Clear();
            for (int i = 0; i < log.Count; i++)
            {
                uint code = log[i].SystemCode;
                // Codes 0 to 21 become a two-digit alarm code, e.g. 5 gives 'A05' and the text key
                // 'ErrorWarnigLog_AlarmA05'; any higher code shows '***' with the wrong-event
                // text.
                string errCode = code > 21 ? "***" : "A" + code.ToString("00");
                string description = LocalizedStrings.Get(code > 21 ? "ErrorWarnigLog_WrongEvent" : "ErrorWarnigLog_Alarm" + errCode);
                string date = log[i].EventTime.ToString("d");
                string time = log[i].EventTime.ToString("t");
                // After a clock reset (code 20) or an unknown event the following times are no
                // longer absolute: that entry is masked and the later ones show their interval.
                if (i > 0 && (log[i - 1].SystemCode == 20 || log[i - 1].SystemCode > 21))
                {
                    date = "********";
                    time = "**:**";
                    // Never reset inside the loop, so every later entry not directly after such an
                    // event shows its interval.
                    resolutionEvent = true;
                }
                else if (resolutionEvent)
                {
                    // The interval is split at 1440 per day: 1500 gives 1 day and 60 minutes.
                    date = (log[i].Interval / 1440).ToString() + " " + LocalizedStrings.Get("ErrorWarnigLog_Days");
                    time = (log[i].Interval % 1440).ToString() + " " + LocalizedStrings.Get("ErrorWarnigLog_Minutes");
                }
                // Numbered from 1 in log order.
                DeviceInfo.ListOfEvents.Add(new DeviceInfo.EventInfo(i + 1, errCode, description, date, time));
            }
        }

        /// <summary>
        /// Shows the file dialog with its title and extension; null when it is cancelled.
        /// </summary>
        private string AskFileName(FileDialog dlg, string titleKey, string extension)
        {
            dlg.Title = LocalizedStrings.Get(titleKey);
            // The same pattern serves as description and filter, e.g. '*.rdf|*.rdf'.
            dlg.Filter = "*." + extension + "|*." + extension;
            return dlg.ShowDialog(this) == DialogResult.OK ? dlg.FileName : null;
        }

        private void CloseLogBuilders()
        {
            if (_LogBuilders == null)
                return;
            // Closes with the default serializeOnClose of false.
            foreach (IReportBuilder rb in _LogBuilders)
                rb.Close();
            // Nulled so a trigger already posted to the UI thread finds no logs and returns.
            _LogBuilders = null;
        }

        /// <summary>
        /// The protocol and the scheduler raise their events on worker threads: the call is posted
        /// to the UI thread, and true tells the handler to return.
        /// </summary>
        private bool OnWorkerThread(MethodInvoker call)
        {
            // On the UI thread the handler simply goes on.
            if (!InvokeRequired)
                return false;
            // BeginInvoke does not wait, so the worker thread never blocks on the UI; the handler
            // runs again on the UI thread, where this returns false.
            BeginInvoke(call);
            return true;
        }

        #endregion

        #region Protocol and scheduler events

        private void OnConnectResult(object sender, ConnectResultArg arg)
        {
            if (OnWorkerThread(() => OnConnectResult(sender, arg)))
                return;

            // Refreshed first, for success and failure alike.
            RefreshConnectionState();
            // Only a new or an already open connection counts as success; every other result drops
            // the pending work.
            if (arg.Result != DeviceProtocol.enRC.HAL_CONNECTION_ESTABLISHED && arg.Result != DeviceProtocol.enRC.HAL_CONNECTION_ALREADY_OPENED)
            {
                _PendingWork = enPendingWork.None;
                // Used for any failure other than an unopenable port or a timeout.
                string message = "Connect_InvalidAnswer";
                if (arg.Result == DeviceProtocol.enRC.HAL_UNABLE_TO_OPEN_SERIAL_PORT)
                    message = "Connect_CantOpenSerialPort";
                else if (arg.Result == DeviceProtocol.enRC.HAL_CONNECTION_TIMEOUT)
                    message = "Connect_NoAnswer";
                MethodInvoker tell = delegate
                {
                    MessageBox.Show(LocalizedStrings.Get(message), LocalizedStrings.Get("Connect_Caption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                };
                // The connect window closes on this result too; under Mono a modal window closed
                // while a message box is up is never let go, so the message waits for it.
                ConnectFrm connecting = Application.OpenForms.OfType<ConnectFrm>().FirstOrDefault();
                if (connecting == null)
                    tell();
                else
                    connecting.FormClosed += delegate { BeginInvoke(tell); };
                return;
            }

            // An identifier of neither known model keeps the current model.
            uint hardwareId = _DeviceProtocolIstance.HardwareId;
            if (!CurrentDeviceInfo.IsThisModelType(hardwareId) && (hardwareId == AirComfortInfo.ModelType || hardwareId == StandardComfortInfo.ModelType))
            {
                DeviceInfo info = hardwareId == AirComfortInfo.ModelType ? (DeviceInfo)new AirComfortInfo() : new StandardComfortInfo();
                // The customer, serial number and unit typed so far carry over to the new model.
                info.Customer = CurrentDeviceInfo.Customer;
                info.SerialNumber = CurrentDeviceInfo.SerialNumber;
                info.Unit = CurrentDeviceInfo.Unit;
                ChangeDeviceInfo(info);
                MessageBox.Show(LocalizedStrings.Get("MessageBox_DeviceChange_Msg1") + "\r\n" + LocalizedStrings.Get("MessageBox_DeviceChange_Msg2") + "\r\n" + LocalizedStrings.Get("MessageBox_DeviceChange_Msg3"),
                    LocalizedStrings.Get("MessageBox_DeviceChange_Caption"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Saved so the next start opens with this model.
                Configuration.SetCurrentHardwareView(hardwareId);
                _ChartFrm.ChangeDevice();
                // The chart was set up for the other model, so the next run initialises it again.
                _ChartHoldsRun = false;
                RefreshValues();
            }

            // Taken and cleared before the dispatch, so a second connect result cannot queue the
            // same work twice.
            enPendingWork work = _PendingWork;
            _PendingWork = enPendingWork.None;
            switch (work)
            {
                case enPendingWork.DownloadAll:
                    // The port is read again from the configuration.
                    _DeviceProtocolIstance.AddDownLoadAllCommand(Configuration.GetCurrentPort());
                    break;
                case enPendingWork.WriteParameters:
                    _DeviceProtocolIstance.AddWriteParametersCommand(_ParametersToWrite);
                    break;
                case enPendingWork.DeleteHistory:
                    _DeviceProtocolIstance.AddDeleteCommand(_DeleteStats, _DeleteHistory, _DeleteTemperatures);
                    break;
                case enPendingWork.Logging:
                    // Logging queues no command: the connect window shown by StartMeasurement is
                    // told the connection is ready, and the logs start after it closes.
                    _LoggingConnectFrm.Completed();
                    break;
            }
        }

        private void OnDisConnectResult(object sender, DisConnectResultArg arg)
        {
            if (OnWorkerThread(() => OnDisConnectResult(sender, arg)))
                return;
            RefreshConnectionState();
        }

        private void OnDownloadAllResult(object sender, DownloadAllResultArg arg)
        {
            if (OnWorkerThread(() => OnDownloadAllResult(sender, arg)))
                return;
            // A failed download changes nothing: the last download time and the unsaved state stay
            // as they were.
            if (arg.Result != DeviceProtocol.enDownloadAllRC.HAL_OK)
                return;
            CurrentDeviceInfo.LastDownload = DateTime.Now;
            // The new data is not saved yet, so closing will ask first.
            Configuration.ReportSaved = false;
            _Downloaded = true;
            RebuildListOfEvents();
            CurrentDeviceInfo.Updated();
        }

        private void OnUploadParametersResult(object sender, UploadParametersResultArg arg)
        {
            if (OnWorkerThread(() => OnUploadParametersResult(sender, arg)))
                return;
            // What the unit now holds is read back, so the open form shows it.
            if (arg.Result == DeviceProtocol.enUploadParametersRC.OK)
                _DeviceProtocolIstance.AddReadParametersCommand();
        }

        private void OnDownloadParametersResult(object sender, DownloadParametersResultArg arg)
        {
            if (OnWorkerThread(() => OnDownloadParametersResult(sender, arg)))
                return;
            // Updated raises OnUpDated, which refreshes this window and the chart units.
            if (arg.Result == DeviceProtocol.enDownloadParametersRC.OK)
                CurrentDeviceInfo.Updated();
        }

        /// <summary>
        /// OK with no group flagged is success; everything is downloaded again afterwards so the
        /// cleared values show, in the connect window that stays open from the delete on, or in a
        /// new one when that has closed.
        /// </summary>
        private void OnCleanHistoryResult(object sender, CleanHistoryResultArg arg)
        {
            if (OnWorkerThread(() => OnCleanHistoryResult(sender, arg)))
                return;
            // Raeson is non-zero when a group was flagged; the failure message shows both values
            // in brackets.
            if (arg.Result == DeviceProtocol.enCleanHistoryRC.OK && arg.Raeson == 0)
                MessageBox.Show(LocalizedStrings.Get("Delete_Done"), LocalizedStrings.Get("Delete_Caption"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(LocalizedStrings.Get("Delete_Failed") + " (" + arg.Result + ", " + arg.Raeson + ").", LocalizedStrings.Get("Delete_Caption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            // An open connect window still holds the connection used for the delete, so the
            // download is queued on it; otherwise a new connection that downloads is opened.
            if (Application.OpenForms.OfType<ConnectFrm>().Any())
                _DeviceProtocolIstance.AddDownLoadAllCommand(Configuration.GetCurrentPort());
            else
                ConnectAndDownload();
        }

        private void OnDeviceInfoUpdated(object sender, EventArgs arg)
        {
            if (OnWorkerThread(() => OnDeviceInfoUpdated(sender, arg)))
                return;
            RefreshValues();
            // The chart is told as well, so its measure units follow the current settings.
            _ChartFrm.ChangeMeasureUnit();
        }

        private void OnSchedulerWaiting(object sender, MeasurementSchedulerEventArgs args)
        {
            if (OnWorkerThread(() => OnSchedulerWaiting(sender, args)))
                return;
            // A null item tells subscribers that sampling has not begun yet.
            if (OnMeasureLogging != null)
                OnMeasureLogging(this, new MeasureLoggingArgs(null));
            slMonitoring.Text = LocalizedStrings.Get("MonitoringWaiting");
        }

        private void OnSchedulerTrigger(object sender, MeasurementSchedulerEventArgs args)
        {
            if (OnWorkerThread(() => OnSchedulerTrigger(sender, args)))
                return;
            // A trigger posted before the logs were closed arrives with no logs and is ignored.
            if (_LogBuilders == null)
                return;
            // The state values are refreshed before the item for this time stamp is taken.
            CurrentDeviceInfo.RefreshStateParameters();
            MeasurementItem item = CurrentDeviceInfo.GetMeasurementItem(args.TimeStamp);
            // Passed by ref: a builder can replace the item, and the chart and subscribers get
            // whatever the last builder left.
            foreach (IReportBuilder rb in _LogBuilders)
                rb.AddItem(ref item);
            _ChartFrm.AddItem(item);
            if (OnMeasureLogging != null)
                OnMeasureLogging(this, new MeasureLoggingArgs(item));
            slMonitoring.Text = LocalizedStrings.Get("Monitoring");
        }

        private void OnSchedulerComplete(object sender, MeasurementSchedulerEventArgs args)
        {
            if (OnWorkerThread(() => OnSchedulerComplete(sender, args)))
                return;
            // The logs are closed before subscribers hear of the completion.
            CloseLogBuilders();
            _Scheduler = null;
            if (OnMeasureLog != null)
                OnMeasureLog(this, EventArgs.Empty);
            slMonitoring.Text = LocalizedStrings.Get("MonitoringCompleted");
        }

        #endregion

        #region Window events

        private void MainFormProxy_Load(object sender, EventArgs e)
        {
            Configuration.BoundBox rect = Configuration.GetMainFrameRect();
            // Without a saved rectangle the designer's size and the default position stay.
            if (rect != null)
            {
                Location = new System.Drawing.Point(rect.pos.X, rect.pos.Y);
                Size = new System.Drawing.Size(rect.dim.Width, rect.dim.Height);
            }
        }

        /// <summary>
        /// Unsaved data or a running monitoring is confirmed first. The protocol's foreground
        /// thread is ended last, after the disconnect it runs has been reported.
        /// </summary>
        private void MainFormProxy_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks only when a download is unsaved or a run is active; any answer but Yes cancels
            // the close and leaves everything running.
            if (((_Downloaded && !Configuration.ReportSaved) || _Scheduler != null) &&
                MessageBox.Show(LocalizedStrings.Get("ExitApplicationQuestion"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            // Stopped before the logs close, so no further item is written after them.
            if (_Scheduler != null)
                _Scheduler.Stop(true);
            CloseLogBuilders();

            // Removed so results raised during the shutdown disconnect no longer reach this
            // window's handlers.
            _DeviceProtocolIstance.OnConnectResult -= OnConnectResult;
            _DeviceProtocolIstance.OnDisConnectResult -= OnDisConnectResult;
            _DeviceProtocolIstance.OnDownloadAllResult -= OnDownloadAllResult;
            _DeviceProtocolIstance.OnUploadParametersResult -= OnUploadParametersResult;
            _DeviceProtocolIstance.OnDownloadParametersResult -= OnDownloadParametersResult;
            _DeviceProtocolIstance.OnCleanHistoryResult -= OnCleanHistoryResult;

            // Offline there is no disconnect to wait for.
            if (_DeviceProtocolIstance.IsConnected)
            {
                // Subscribed last, so it runs after the other forms' handlers, which may wait for
                // this thread: their calls are let through until then. A protocol thread that
                // ended on a lost line never answers, so the wait ends after the protocol's limit.
                using (ManualResetEvent disconnected = new ManualResetEvent(false))
                {
                    DeviceProtocol.DisConnectResult onDisconnected = delegate { disconnected.Set(); };
                    _DeviceProtocolIstance.OnDisConnectResult += onDisconnected;
                    _DeviceProtocolIstance.AddDisConnectCommand();
                    // Polls every 20 ms and pumps messages, so handlers posted with BeginInvoke
                    // still run; the wait lasts 45000 ms at most.
                    DateTime limit = DateTime.Now.AddMilliseconds(DISCONNECTION_TIMEOUT_MS);
                    while (!disconnected.WaitOne(20) && DateTime.Now < limit)
                        Application.DoEvents();
                    _DeviceProtocolIstance.OnDisConnectResult -= onDisconnected;
                }
            }

            // The window rectangle is stored before the protocol thread is ended.
            Configuration.SetMainFrameRect(Location, Size);
            _DeviceProtocolIstance.Close();
        }

        private void cbPort_TextChanged(object sender, EventArgs e)
        {
            // Writes only real changes, so filling the box from the configuration writes nothing.
            if (cbPort.Text != Configuration.GetCurrentPort())
                Configuration.SetCurrentPort(cbPort.Text);
        }

        private void tbUnitData_TextChanged(object sender, EventArgs e)
        {
            // Shared by the three text boxes: any sender that is not the customer or serial box is
            // taken as the unit box. It also fires when RefreshValues sets the text.
            if (sender == tbCustomer)
                CurrentDeviceInfo.Customer = tbCustomer.Text;
            else if (sender == tbSerialNumber)
                CurrentDeviceInfo.SerialNumber = tbSerialNumber.Text;
            else
                CurrentDeviceInfo.Unit = tbUnit.Text;
        }

        private void btConnect_Click(object sender, EventArgs e)
        {
            // While connected the button only queues a disconnect; the new state shows when
            // OnDisConnectResult arrives.
            if (_DeviceProtocolIstance.IsConnected)
                _DeviceProtocolIstance.AddDisConnectCommand();
            else
                ConnectAndDownload();
        }

        private void miParameters_Click(object sender, EventArgs e)
        {
            // Any model other than AirComfortInfo is cast to StandardComfortInfo.
            if (CurrentDeviceInfo is AirComfortInfo)
                new AirComfortFrm((AirComfortInfo)CurrentDeviceInfo, this).Show();
            else
                new StandardComfortFrm((StandardComfortInfo)CurrentDeviceInfo, this).Show();
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            DeleteForm frm = new DeleteForm();
            // Needs Yes in the delete form and then a second Yes in a box whose default button is
            // No.
            if (frm.ShowDialog(this) == DialogResult.Yes &&
                MessageBox.Show(LocalizedStrings.Get("Delete_Msg1") + "\r\n" + LocalizedStrings.Get("Delete_Msg2"), LocalizedStrings.Get("Delete_Caption"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                DeleteHistory(frm.DeleteStats, frm.DeleteHistory, frm.DeleteTemperatures);
            }
        }

        private void miSaveReport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            string fileName = Configuration.LastReportSavedFilename;
            // Opens the dialog at the last saved report when there is one.
            if (!string.IsNullOrEmpty(fileName))
            {
                dlg.InitialDirectory = Path.GetDirectoryName(fileName);
                dlg.FileName = Path.GetFileName(fileName);
            }
            fileName = AskFileName(dlg, "SaveAsDialog_Caption", "rlf");
            if (fileName == null)
                return;
            try
            {
                // Directory and file name are passed separately; a save error is shown in a
                // message box rather than thrown.
                CurrentDeviceInfo.SaveReports(Path.GetDirectoryName(fileName), Path.GetFileName(fileName));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, LocalizedStrings.Get("SaveAsDialog_Caption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void miOpenReport_Click(object sender, EventArgs e)
        {
            string fileName = AskFileName(new OpenFileDialog(), "OpenRLF", "rlf");
            if (fileName != null)
                OpenReport(fileName);
        }

        private void miMonitoring_Click(object sender, EventArgs e)
        {
            // Shown modeless, so the main window stays usable while it is open.
            new LongTermMonitoringFrm(this).Show();
        }

        private void miChart_Click(object sender, EventArgs e)
        {
            _ChartFrm.Show();
        }

        private void miOpenLog_Click(object sender, EventArgs e)
        {
            string fileName = AskFileName(new OpenFileDialog(), "OpenRDF", "rdf");
            if (fileName != null)
                OpenLog(fileName);
        }

        /// <summary>
        /// Program applies the chosen language at the next start.
        /// </summary>
        private void miLanguageItem_Click(object sender, EventArgs e)
        {
            // Tag holds the Language stored when the menu was built.
            Configuration.SetCurrentLanguge((Configuration.Language)((ToolStripMenuItem)sender).Tag);
            // Exactly one item ends up checked: the one clicked.
            foreach (ToolStripMenuItem item in miLanguage.DropDownItems)
                item.Checked = item == sender;
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog(this);
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
