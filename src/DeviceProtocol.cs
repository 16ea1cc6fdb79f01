/*
 * Drives one serial device through a single worker thread, behind a lazily created singleton.
 * Public Add…Command methods put commands on a concurrent queue and signal an event. The worker
 * drains the queue one command at a time and reports progress and results through the events
 * declared here, so every handler runs on that worker thread. Reads reset register flags and then
 * poll Rdvalue until each register reports RDVALUE_OK_R. Windowed data is fetched by writing a
 * window number to register 25 and reading registers 25..35. Between commands, while IsConnected
 * is true, the worker sends an enquiry each time its wait returns and raises
 * OnRefreshStateParameters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NorvoLix
{
    public class DeviceProtocol : CarelProtocol
    {
        /// <summary>
        /// The single instance, created on first use of Istance under _LockObject.
        /// </summary>
        static private DeviceProtocol _Istance = null;
        static private object _LockObject = new object();

        /// <summary>
        /// Guards the hardware fields and the data map fields. DownloadParameters also holds it
        /// while copying _Parameters and while writing results back.
        /// </summary>
        private object _LockProperties = new object();

        /// <summary>
        /// Bounds the connect loop, the hardware-info poll and the no-progress gap in Collect. The
        /// disconnect loop has its own bound below.
        /// </summary>
        private const uint CONNECTION_TIMEOUT_MS = 45000;     
        private const uint DISCONNECTION_TIMEOUT_MS = 45000;     

        /// <summary>
        /// DownloadRuntime subtracts the device's hours and minutes from this to get each operating
        /// time.
        /// </summary>
        private const uint OPERATING_TIMES_MAX_MINUTES = 1966079;

        /// <summary>
        /// Set only by StopBackgroundThread, so WaitAny returns at once instead of waiting out its
        /// 500 ms timeout.
        /// </summary>
        private AutoResetEvent _StopThreadEvent = new AutoResetEvent(false);
        /// <summary>
        /// Auto-reset, so several enqueues before the worker wakes give a single wake-up. Nothing
        /// is lost, because ProcessCommands empties the whole queue each time.
        /// </summary>
        private AutoResetEvent _NewCommandExistEvent = new AutoResetEvent(false);
        private uint _HardwareId;
        private uint _FirmwareVersion;
        /// <summary>
        /// Counts enquiries that failed in a row. RetriggerConnection resets it on any success.
        /// </summary>
        private uint enquireTimeoutCounter;
        /// <summary>
        /// Loop condition for BackgroundTask. StopBackgroundThread clears it before setting the
        /// stop event, so the woken loop sees false and exits.
        /// </summary>
        private bool _ThreadCanRun;
        /// <summary>
        /// WaitAny returns the index of the signalled handle, so the slots must follow the
        /// enThreadEvents order.
        /// </summary>
        private WaitHandle[] _WaitThreadEventHanlders;
        private Thread _ThreadHandle;
        /// <summary>
        /// Holds only the latest exception message. Each new failure overwrites it.
        /// </summary>
        private string _ThreadException = "";
        /// <summary>
        /// Filled from any thread by AddCommand and emptied only by the worker thread.
        /// </summary>
        private ConcurrentQueue<DeviceProtocolCommand> _CommandQueue = new ConcurrentQueue<DeviceProtocolCommand>();
        /// <summary>
        /// Supplied by the caller through Parameters. DownloadParameters fails with NO_PARAMETERS
        /// while it is null; on success it writes read values back into the map by key.
        /// </summary>
        private DeviceDataEntryMap _Parameters;
        private DeviceDataEntryMap _ErrorWarningCounters;
        private DeviceDataEntryMap _Temperatures;
        private DeviceDataEntryMap _OperationTimes;
        private DeviceDataEntryMap _StateParameters;
        /// <summary>
        /// The same instance for the object's whole life. DownloadAlarmsWarningLog clears it and
        /// refills it in place.
        /// </summary>
        private ComfortErrorWarningLog _ErrorWarningLog = new ComfortErrorWarningLog();
        /// <summary>
        /// NumOf is the count of the members before it and sizes the wait-handle array.
        /// </summary>
        private enum enThreadEvents { Stop, NewCommand, NumOf }
        /// <summary>
        /// Every event below is raised from the worker thread, so handlers that touch UI or shared
        /// state must marshal or lock on their own.
        /// </summary>
        public delegate void ConnectResult(object sender, ConnectResultArg arg);
        public delegate void ConnectProgress(object sender, ConnectProgressArg arg);
        public delegate void DisConnectResult(object sender, DisConnectResultArg arg);
        public delegate void DisConnectProgress(object sender, DisConnectProgressArg arg);
        public delegate void DownloadParametersResult(object sender, DownloadParametersResultArg arg);
        public delegate void DownloadParametersProgress(object sender, DownloadParametersProgressArg arg);
        public delegate void DownloadAlarmsWarningsResult(object sender, DownloadAlarmsWarningsResultArg arg);
        public delegate void DownloadHistoryResult(object sender, DownloadRuntimeResultArg arg);
        public delegate void DownloadAllResult(object sender, DownloadAllResultArg arg);
        public delegate void DownloadHistoryProgress(object sender, DownloadRuntimeProgressArg arg);
        public delegate void DownloadAlarmsWarningsProgress(object sender, DownloadAlarmsWarningsProgressArg arg);
        public delegate void UploadParametersResult(object sender, UploadParametersResultArg arg);
        public delegate void UploadParametersProgress(object sender, UploadParametersProgressArg arg);
        public delegate void CleanHistoryResult(object sender, CleanHistoryResultArg arg);
        public delegate void RefreshStateParameters(object sender, System.EventArgs arg);

        /// <summary>
        /// Private, so Istance is the only way to get an object. Building it also starts the worker
        /// thread, so the first read of Istance has that side effect.
        /// </summary>
        private DeviceProtocol()
        {
            IsConnected = false;
            _WaitThreadEventHanlders = new WaitHandle[(int)enThreadEvents.NumOf];
            _WaitThreadEventHanlders[(int)enThreadEvents.Stop] = _StopThreadEvent;
            _WaitThreadEventHanlders[(int)enThreadEvents.NewCommand] = _NewCommandExistEvent;
            StartBackgroundThread();
        }

        /// <summary>
        /// Stops the worker in the same way Close does.
        /// </summary>
        ~DeviceProtocol()
        {
            StopBackgroundThread();
        }

        /// <summary>
        /// Locking the whole check-and-create step means concurrent first callers get one instance
        /// and one worker thread.
        /// </summary>
        public static DeviceProtocol Istance
        {
            get
            {
                lock (_LockObject)
                {
                    if (_Istance == null)
                    {
                        _Istance = new DeviceProtocol();
                    }
                    return _Istance;
                }
            }
        }

        /// <summary>
        /// Set true only by ConnectAndGetInfo after the handshake. CleanUpConnection sets it false,
        /// and that can happen on the worker thread in the middle of any command.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Written by GetHardwareInfo on the worker thread. The lock lets other threads read it
        /// while a connect is running.
        /// </summary>
        public uint HardwareId
        {
            get
            {
                lock (_LockProperties)
                {
                    return _HardwareId;
                }
            }
            private set
            {
                lock (_LockProperties)
                {
                    _HardwareId = value;
                }
            }
        }

        /// <summary>
        /// DownloadAlarmsWarningLog reads this to choose its empty-slot markers. A value below 20
        /// selects the older marker pair.
        /// </summary>
        public uint FirmwareVersion
        {
            get
            {
                lock (_LockProperties)
                {
                    return _FirmwareVersion;
                }
            }
            set
            {
                lock (_LockProperties)
                {
                    _FirmwareVersion = value;
                }
            }
        }

        /// <summary>
        /// Writes take _LockProperties. DownloadParameters copies from this map, then writes read
        /// values back into whatever map is stored here once Collect finishes.
        /// </summary>
        public DeviceDataEntryMap Parameters
        {
            get { return _Parameters; }
            set
            {
                lock (_LockProperties)
                {
                    _Parameters = value;
                }
            }
        }
        public DeviceDataEntryMap ErrorWarningCounters
        {
            get { return _ErrorWarningCounters; }
            set
            {
                lock (_LockProperties)
                {
                    _ErrorWarningCounters = value;
                }
            }
        }
        public DeviceDataEntryMap Temperatures
        {
            get { return _Temperatures; }
            set
            {
                lock (_LockProperties)
                {
                    _Temperatures = value;
                }
            }
        }
        public DeviceDataEntryMap OperationTimes
        {
            get { return _OperationTimes; }
            set
            {
                lock (_LockProperties)
                {
                    _OperationTimes = value;
                }
            }
        }
        public DeviceDataEntryMap StateParameters
        {
            get { return _StateParameters; }
            set
            {
                lock (_LockProperties)
                {
                    _StateParameters = value;
                }
            }
        }
        /// <summary>
        /// No setter. Callers keep one reference, and its contents change each time the alarm log
        /// is downloaded.
        /// </summary>
        public ComfortErrorWarningLog ErrorWarningLog
        {
            get { return _ErrorWarningLog; }
        }

        /// <summary>
        /// Result events fire once per command, including when the command threw (see
        /// RaiseFailedResult). Progress events may fire many times with percentages from 0 to 100.
        /// </summary>
        public event ConnectResult OnConnectResult;
        public event ConnectProgress OnConnectProgress;
        public event DisConnectResult OnDisConnectResult;
        public event DisConnectProgress OnDisConnectProgress;
        public event DownloadParametersResult OnDownloadParametersResult;
        public event DownloadParametersProgress OnDownloadParametersProgress;
        public event DownloadAlarmsWarningsResult OnDownloadAlarmsWarningsResult;
        public event DownloadHistoryResult OnDownloadRuntimeResult;
        public event DownloadAllResult OnDownloadAllResult;
        public event DownloadHistoryProgress OnDownloadRuntimeProgress;
        public event DownloadAlarmsWarningsProgress OnDownloadAlarmsWarningsProgress;
        public event UploadParametersResult OnUploadParametersResult;
        public event UploadParametersProgress OnUploadParametersProgress;
        public event CleanHistoryResult OnCleanHistoryResult;
        public event RefreshStateParameters OnRefreshStateParameters;
        #region BACKGROUND_TASK
        /// <summary>
        /// The thread is created with default settings, so it is a foreground thread. It runs until
        /// StopBackgroundThread clears the run flag, or until an exception outside a command ends
        /// the loop.
        /// </summary>
        private void StartBackgroundThread()
        {
            _ThreadCanRun = true;
            _ThreadHandle = new Thread(BackgroundTask);
            _ThreadHandle.Start();
        }
        /// <summary>
        /// Join blocks until the current command finishes. Connect or disconnect loops can take up
        /// to 45 s, and the read-back loop of ClearHistory has no time limit.
        /// </summary>
        private void StopBackgroundThread()
        {
            // Makes a second call, such as Close followed by the finalizer, a no-op.
            if (_ThreadCanRun)
            {
                _ThreadCanRun = false;
                // Wakes WaitAny right away. The loop then checks the cleared flag and exits.
                _StopThreadEvent.Set();
                _ThreadHandle.Join();
            }
        }
        /// <summary>
        /// Each pass waits up to 500 ms for a new-command or stop signal. It runs queued commands,
        /// then sends a keep-alive enquiry if connected. So an idle, connected device is queried
        /// about twice a second, and every successful pass raises OnRefreshStateParameters.
        /// </summary>
        private void BackgroundTask()
        {
            try
            {
                while (_ThreadCanRun)
                {
                    
                    // Returns 0 for stop, 1 for a new command, or WaitHandle.WaitTimeout (258)
                    // after 500 ms. Only 1 leads to work in the switch below.
                    int signaled = WaitHandle.WaitAny(_WaitThreadEventHanlders,500);
                    
                    // The stop index and the timeout value both fall to default. The loop then
                    // goes on to the enquiry and re-checks _ThreadCanRun.
                    switch ((enThreadEvents)signaled)
                    {
                        case enThreadEvents.NewCommand:
                            ProcessCommands();
                            break;
                        default:
                            break;
                    }
                    // A command such as Disconnect or a failed enquiry may have cleared
                    // IsConnected, in which case no enquiry is sent.
                    if(IsConnected)
                    {
                        // After 100 failed enquiries in a row this closes the port and clears
                        // IsConnected, and the refresh event stops firing.
                        bool connected = RetriggerConnection();
                        if(connected)
                        {
                            if(OnRefreshStateParameters!=null)
                            {
                                OnRefreshStateParameters(this,new EventArgs()); 
                            }
                        } 
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception outside a command (the enquiry on a lost line) ends the loop for
                // good; only the message is kept. A command's own exception is handled in
                // ProcessCommands.
                _ThreadException = exc.Message;
            }
        }
        #endregion
        #region COMMANDS
        /// <summary>
        /// Runs every queued command in arrival order on the worker thread, including commands
        /// added while it runs. Each command is wrapped on its own, so one failure does not drop
        /// the rest.
        /// </summary>
        private void ProcessCommands()
        {
            while (!_CommandQueue.IsEmpty)
            {
                DeviceProtocolCommand cmd;
                // The worker is the only consumer, so after the IsEmpty check a failed dequeue
                // only ends the pass early.
                if (!_CommandQueue.TryDequeue(out cmd))
                    break;

                try
                {
                    switch (cmd.Code)
                    {
                        case DeviceProtocolCommand.enCommand.CONNECT:
                            {
                                // CONNECT is always queued as DeviceProtocolCommand_Connect by
                                // AddConnectCommand, so this cast matches what AddCommand
                                // received.
                                DeviceProtocolCommand_Connect cmdConnect = (DeviceProtocolCommand_Connect)cmd;
                                ConnectAndGetInfo(cmdConnect.SerialPortName);
                            }
                            break;
                        case DeviceProtocolCommand.enCommand.DISCONNECT:
                            {
                                Disconnect();
                            }
                            break;
                        case DeviceProtocolCommand.enCommand.DOWNLOADPARAMETERS:
                            {
                                DownloadParameters();
                            }
                            break;
                        case DeviceProtocolCommand.enCommand.DOWNLOADALARMSWARNINGSLOG:
                            {
                                DownloadAlarmsWarningLog();
                            }
                            break;
                        case DeviceProtocolCommand.enCommand.DOWNLOADHISTORY:
                            {
                                DownloadRuntime();
                            }
                            break;
                        case DeviceProtocolCommand.enCommand.DOWNLOADALL:
                            {
                                DownloadAll();
                            }
                            break;
                        case DeviceProtocolCommand.enCommand.UPLOADPARAMETERS:
                            {
                                DeviceProtocolCommand_UploadParameters cmdUploadParameters = (DeviceProtocolCommand_UploadParameters)cmd;
                                UploadParameters(cmdUploadParameters.Parameters);
                            }
                            break;
                        case DeviceProtocolCommand.enCommand.CLEARHISTORY:
                            {
                                DeviceProtocolCommand_ClearHistory cmdClearHistory = (DeviceProtocolCommand_ClearHistory)cmd;
                                // The three flags say which register pairs ClearHistory writes and
                                // then checks.
                                ClearHistory(cmdClearHistory.Stats, cmdClearHistory.History, cmdClearHistory.Temperatures);
                            }
                            break;

                        default:
                            break;
                    }
                }
                catch (Exception exc)
                {
                    // A command that throws ends with its own failed result, so whoever waits for
                    // it goes on, and the commands queued after it still run.
                    _ThreadException = exc.Message;
                    // Raises the same FAILED-type result the command would raise on its own
                    // failure. For CONNECT and DISCONNECT that is HAL_CONNECTION_ERROR.
                    RaiseFailedResult(cmd.Code);
                }

            }
        }
        /// <summary>
        /// The failed result of each command, for a command that threw.
        /// </summary>
        private void RaiseFailedResult(DeviceProtocolCommand.enCommand code)
        {
            switch (code)
            {
                case DeviceProtocolCommand.enCommand.CONNECT:
                    if (OnConnectResult != null)
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    break;
                case DeviceProtocolCommand.enCommand.DISCONNECT:
                    if (OnDisConnectResult != null)
                        OnDisConnectResult(this, new DisConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    break;
                case DeviceProtocolCommand.enCommand.DOWNLOADPARAMETERS:
                    if (OnDownloadParametersResult != null)
                        OnDownloadParametersResult(this, new DownloadParametersResultArg(enDownloadParametersRC.FAILED));
                    break;
                case DeviceProtocolCommand.enCommand.DOWNLOADALARMSWARNINGSLOG:
                    if (OnDownloadAlarmsWarningsResult != null)
                        OnDownloadAlarmsWarningsResult(this, new DownloadAlarmsWarningsResultArg(enDownloadAlarmsWarningsRC.HAL_FAILED));
                    break;
                case DeviceProtocolCommand.enCommand.DOWNLOADHISTORY:
                    if (OnDownloadRuntimeResult != null)
                        OnDownloadRuntimeResult(this, new DownloadRuntimeResultArg(enDownloadRuntimeRC.HAL_FAILED));
                    break;
                case DeviceProtocolCommand.enCommand.DOWNLOADALL:
                    if (OnDownloadAllResult != null)
                        OnDownloadAllResult(this, new DownloadAllResultArg(enDownloadAllRC.HAL_FAILED));
                    break;
                case DeviceProtocolCommand.enCommand.UPLOADPARAMETERS:
                    if (OnUploadParametersResult != null)
                        OnUploadParametersResult(this, new UploadParametersResultArg(enUploadParametersRC.FAILED));
                    break;
                case DeviceProtocolCommand.enCommand.CLEARHISTORY:
                    if (OnCleanHistoryResult != null)
                        OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.FAILED, 0, 0, 0));
                    break;
            }
        }
        #region CONNECT
        /// <summary>
        /// Returns true only when SendCarel succeeds and the first byte of the reply is C_ACK. The
        /// reply is indexed only after the success check, thanks to short-circuit evaluation.
        /// </summary>
        private bool SendConnectCommand()
        {

            byte[] bytesToSend = { C_STX, 0x26, 0x50, 0x35, 0x33, 0x35, 0x30, 0x34, 0x33, C_ETX };
            byte[] Answer = null;
            enSendRC rc = SendCarel(bytesToSend, ref Answer, 1000, 1, 0, false, false);
            if (rc == enSendRC.SEND_CAR_OK && System.Convert.ToInt32(Answer[0]) == C_ACK)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Sends a lone C_ACK with zero timing arguments. OpenConnection uses it to answer frames
        /// that are not the connect enquiry.
        /// </summary>
        private bool SendAckCommand()
        {
            byte[] bytesToSend = { C_ACK };
            byte[] answer = null;
            return (enSendRC.SEND_CAR_OK == SendCarel(bytesToSend, ref answer, 0, 0, 0, false, false));
        }
        /// <summary>
        /// Same success test as SendConnectCommand: SendCarel OK and a C_ACK first byte.
        /// CloseConnection repeats it until it passes or times out.
        /// </summary>
        private bool SendDisconnectCommand()
        {
            byte[] bytesToSend = { C_STX, 0x31, 0x50, 0x34, 0x35, 0x34, 0x3E, 0x34, 0x34, C_ETX };
            byte[] Answer = null;
            enSendRC rc = SendCarel(bytesToSend, ref Answer, 1000, 1, 0, false, false);
            if (rc == enSendRC.SEND_CAR_OK && System.Convert.ToInt32(Answer[0]) == C_ACK)
                return true;

            return false;
        }
        #endregion
        #region COLLECT
        /// <summary>
        /// Success depends only on SendCarel's return code; the reply content is not checked.
        /// Callers ignore the result and rely on the polling that follows.
        /// </summary>
        private bool SendForce()
        {
            byte[] bytesToSend = { C_STX, 0x31, 0x46, 0x31, C_ETX };
            byte[] Answer = null;
            enSendRC rc = SendCarel(bytesToSend, ref Answer, 400, 4, 0, false, false);
            if (rc == enSendRC.SEND_CAR_OK)
                return true;
            return false;
        }
        /// <summary>
        /// Used as the keep-alive by RetriggerConnection. Only the SendCarel return code decides
        /// the result.
        /// </summary>
        private bool SendEnquire() 
        {
            byte[] bytesToSend = { C_ENQ, 0x31};
            byte[] Answer = null;
            enSendRC rc = SendCarel(bytesToSend, ref Answer, 500, 0, 0, false, false);
            if (rc == enSendRC.SEND_CAR_OK)
                return true;
            return false;
        }

        /// <summary>
        /// None makes SendProgressEvent raise nothing. The alarm-log download uses it, and it is
        /// CollectDataWindow's default.
        /// </summary>
        private enum enSendProgressType { Parameters, History, None };

        /// <summary>
        /// Maps the data-entry kind to the base protocol's variable type for ResetFlag, Rdvalue and
        /// Wrvalue.
        /// </summary>
        private CarelProtocol.enVar TraslateVarType(DeviceDataEntry.enDataType varType)
        {

            switch (varType)
            {
                case DeviceDataEntry.enDataType.Analog:
                    return enVar.TIPO_A;
                case DeviceDataEntry.enDataType.Digital:
                    return enVar.TIPO_D_BIT;
                case DeviceDataEntry.enDataType.Integer:
                    return enVar.TIPO_I;
            }
            // Any other kind falls back to the digital type, the same as Digital.
            return enVar.TIPO_D_BIT;
        }
        /// <summary>
        /// Sends the percentage to the parameter-download or runtime-download progress event. Any
        /// other type is ignored.
        /// </summary>
        private void SendProgressEvent(enSendProgressType type, int progress)
        {
            switch (type)
            {
                case enSendProgressType.Parameters:
                    if (OnDownloadParametersProgress != null)
                    {
                        OnDownloadParametersProgress(this, new DownloadParametersProgressArg(progress));
                    }
                    break;
                case enSendProgressType.History:
                    if (OnDownloadRuntimeProgress != null)
                    {
                        OnDownloadRuntimeProgress(this, new DownloadRuntimeProgressArg(progress));
                    }
                    break;
            }
        }
        /// <summary>
        /// Resets the flags for every entry, then polls until each key has been read at least once.
        /// Entries already read keep being overwritten on later passes. A lost connection, or no
        /// new entry for CONNECTION_TIMEOUT_MS, ends it early, and that returns false.
        /// </summary>
        private bool Collect(DeviceDataEntryMap col, enSendProgressType type,int minProgress = 0, int maxProgress = 100)
        {
            // Keys still waiting for a first good read. The loop ends when this list is empty.
            List<string> keys = new List<string>(col.Keys);

            //Reset propagation flags for all parameters to read
            foreach (KeyValuePair<string, DeviceDataEntry> pair in col)
            {
                // Flags are reset before polling, so the loop below counts RDVALUE_OK_R as a read
                // made after this point.
                ResetFlag(TraslateVarType(pair.Value.Type), pair.Value.Index, 1);
            }
            SendProgressEvent(type, minProgress);
            System.DateTime lastRead = System.DateTime.Now;


            //LOOP on parameters to be read
            //until all of the have been red 
            //or an error happens
            do
            {
                bool keyFound = false;

                //check the parameter we are waiting for
                //are updated, so we can remove from the key list
                foreach (var item in col)
                {
                    short val = 0;
                    // Every entry is read on every pass, so values already collected are replaced
                    // by newer ones until the last key arrives.
                    if (Rdvalue(TraslateVarType(item.Value.Type), item.Value.Index, ref val) == enRdvRC.RDVALUE_OK_R)
                    {
                        // Takes the 16-bit register as unsigned. A read of -1 becomes 65535.
                        item.Value.Val = (uint)(val & 0xFFFF);
                        // Only the first good read of a key counts toward progress and resets the
                        // no-progress timer.
                        int index = keys.FindIndex(x => x == item.Key);
                        if (index >= 0)
                        {
                            keys.RemoveAt(index);
                            keyFound = true;
                        }
                    }
                }
                if (keyFound)
                {
                    lastRead = System.DateTime.Now;
                    // Example: 11 entries, 5 still missing, range 33..67 gives (6 × 34) / 11 + 33
                    // = 18 + 33 = 51. An empty map never reaches this line, because no key is ever
                    // found, so the division cannot be by zero.
                    int progress = ((col.Count - keys.Count) * (maxProgress - minProgress)) / col.Count + minProgress;
                    SendProgressEvent(type, progress);
                }
                // One enquiry per pass keeps the link alive. If it fails 100 times in a row, the
                // connection is closed and Collect returns false.
                bool connected = RetriggerConnection();
                if (!connected || (System.DateTime.Now - lastRead).TotalMilliseconds > CONNECTION_TIMEOUT_MS)
                {
                    return false;
                }
                // About 20 ms between passes. The 45 s gap check is measured from the last pass
                // that found a new key.
                Thread.Sleep(20);
            } while (keys.Count > 0);
            SendProgressEvent(type, maxProgress);
            return true;
        }
        /// <summary>
        /// Writes the window number to register 25, then collects registers 25..35 as eleven
        /// integers. The element k of the result comes from register 25 + k, given that the map
        /// enumerates in the order entries were added. Callers index the list by position. Returns
        /// null if the write or the collect fails.
        /// </summary>
        private List<uint> CollectDataWindow(int window, enSendProgressType type = enSendProgressType.None, int minProgress = 0, int maxProgress = 100)
        {
            // The window number goes into register 25, which is also the first register read back
            // below.
            enWrvRC rc = Wrvalue(enVar.TIPO_I, 25, (short)window, 1, 800, 8);

            if (rc != enWrvRC.SEND_CAR_OK)
                return null;

            // A fresh map each call, so these entries never reach the shared data maps.
            DeviceDataEntryMap col = new DeviceDataEntryMap();
            col.Add("WINDOW_01", new DeviceDataEntry("WINDOW_01", DeviceDataEntry.enDataType.Integer, 25, 0));
            col.Add("WINDOW_02", new DeviceDataEntry("WINDOW_02", DeviceDataEntry.enDataType.Integer, 26, 0));
            col.Add("WINDOW_03", new DeviceDataEntry("WINDOW_03", DeviceDataEntry.enDataType.Integer, 27, 0));
            col.Add("WINDOW_04", new DeviceDataEntry("WINDOW_04", DeviceDataEntry.enDataType.Integer, 28, 0));
            col.Add("WINDOW_05", new DeviceDataEntry("WINDOW_05", DeviceDataEntry.enDataType.Integer, 29, 0));
            col.Add("WINDOW_06", new DeviceDataEntry("WINDOW_06", DeviceDataEntry.enDataType.Integer, 30, 0));
            col.Add("WINDOW_07", new DeviceDataEntry("WINDOW_07", DeviceDataEntry.enDataType.Integer, 31, 0));
            col.Add("WINDOW_08", new DeviceDataEntry("WINDOW_08", DeviceDataEntry.enDataType.Integer, 32, 0));
            col.Add("WINDOW_09", new DeviceDataEntry("WINDOW_09", DeviceDataEntry.enDataType.Integer, 33, 0));
            col.Add("WINDOW_10", new DeviceDataEntry("WINDOW_10", DeviceDataEntry.enDataType.Integer, 34, 0));
            col.Add("WINDOW_11", new DeviceDataEntry("WINDOW_11", DeviceDataEntry.enDataType.Integer, 35, 0));
            
            if (!Collect(col, type,minProgress, maxProgress))
                return null;

            // Exactly eleven values on success. Element 0 comes from register 25; elements 1..10
            // come from registers 26..35.
            List<uint> result = new List<uint>();
            foreach (KeyValuePair<string, DeviceDataEntry> pair in col)
            {
                result.Add(pair.Value.Val);
            }
            return result;
        }

        #endregion
        #region CONNECT
        /// <summary>
        /// Returns true on failure and false on success, which is the reverse of the Send… helpers.
        /// It writes 15420 to register 26 and -15421 to register 27, then reads window 58. If
        /// either write fails, it closes the connection and raises a connect error itself. If the
        /// window read fails or does not match, it just returns true.
        /// </summary>
        private bool SuspendEventMemorization()
        {
            enWrvRC rc = Wrvalue(enVar.TIPO_I, 26, 15420, 1, 800, 8);
            if (rc != enWrvRC.SEND_CAR_OK)
            {
                CleanUpConnection();
                if (OnConnectResult != null)
                {
                    OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                }
                return true;
            }

            // -15421 is the bitwise complement of 15420 (~15420 == -15421). ClearHistory writes
            // its pairs the same way.
            rc = Wrvalue(enVar.TIPO_I, 27, -15421, 1, 800, 8);
            if (rc != enWrvRC.SEND_CAR_OK)
            {
                CleanUpConnection();
                if (OnConnectResult != null)
                {
                    OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                }
                return true;
            }

            // Element 1 is register 26 and element 2 is register 27 of window 58.
            List<uint> enableWindow = CollectDataWindow(58);
            if (enableWindow == null)
            {
                return true;
            }
            // Values are read back as unsigned 16-bit numbers, so the written -15421 reads as
            // 65536 - 15421 = 50115.
            if (enableWindow[1] != 15420 || enableWindow[2] != 50115)
            {
                return true;
            }

            return false;

        }
        /// <summary>
        /// Sends nothing to the device and always returns false. DownloadAlarmsWarningLog calls it
        /// and ignores the result.
        /// </summary>
        private bool ResumeEventMemorization()
        {
            return false;
        }

        /// <summary>
        /// Opens the port at 4800 baud if it is not already open. It then answers each incoming
        /// frame until the device sends an enquiry whose second byte is 0x26 and accepts the
        /// connect command. Returns HAL_CONNECTION_ESTABLISHED without setting IsConnected;
        /// ConnectAndGetInfo does that. On timeout it closes the port and returns
        /// HAL_CONNECTION_TIMEOUT.
        /// </summary>
        private enRC OpenConnection(string port)
        {
            enRC retCode = enRC.HAL_CONNECTION_ESTABLISHED;
            bool do_process = false;

            // A second CONNECT while connected leaves the link as it is and reports
            // HAL_CONNECTION_ALREADY_OPENED.
            if (IsConnected == true) return enRC.HAL_CONNECTION_ALREADY_OPENED;

            // A port left open from before is reused, and the baud rate is not set again.
            if (false == IsOpen)
                if (enOpenRC.OPEN_SER_OK != OpenSerPortSlave(port, 4800))
                    return enRC.HAL_UNABLE_TO_OPEN_SERIAL_PORT;

            // connection starting time
            System.DateTime t0 = System.DateTime.Now;
            int connectingTime = 0;

            byte[] answer = null;

            do
            {
                //receive control for test
                System.DateTime loopTime = System.DateTime.Now;


                // The first two bytes are indexed without a length check, so this relies on
                // ReceiveCarel returning at least two bytes with RECE_OK.
                if (enRecRC.RECE_OK == ReceiveCarel(out answer))
                {
                    // If the connect command is not acknowledged, the loop keeps waiting for the
                    // next enquiry instead of failing.
                    if (answer[0] == C_ENQ && answer[1] == 0x26)
                    {
                        //Solo quando è sicuro di aver ricevuto i valori per la connessione
                        //tenta la connessione
                        if (SendConnectCommand())
                        {
                            return retCode;
                        }
                    }
                    else
                    {
                        // Any other frame is acknowledged so the device keeps sending until the
                        // enquiry comes.
                        SendAckCommand();
                    }
                }
                // Measured from the start of this pass, so a slow receive can push the timeout
                // check into the next pass.
                System.TimeSpan timeDiff = loopTime - t0;

                if (timeDiff.TotalMilliseconds > CONNECTION_TIMEOUT_MS)
                {
                    retCode = enRC.HAL_CONNECTION_TIMEOUT;
                    do_process = true;
                }
                else
                {
                    // Progress is sent at most once per whole second. Example: 9000 ms gives 9000
                    // / 45000 × 100 = 20.
                    if (((int)timeDiff.TotalSeconds) != connectingTime)
                    {
                        connectingTime = (int)timeDiff.TotalSeconds;

                        if (OnConnectProgress != null)
                        {
                            OnConnectProgress(this, new ConnectProgressArg(ConnectProgressArg.enState.Connecting, (int)(timeDiff.TotalMilliseconds / CONNECTION_TIMEOUT_MS * 100.0)));
                        }
                    }
                }
                Thread.Sleep(20);
            } while (!do_process);

            // Reached only on timeout, so the port is closed and IsConnected stays false.
            CleanUpConnection();
            return retCode;
        }

        /// <summary>
        /// Sends the disconnect command every 20 ms until the device acknowledges or 45 s pass. In
        /// both cases it closes the port and clears IsConnected. If not connected, it returns
        /// HAL_DISCONNECT_CONNECTION_ALREADY_CLOSED and sends nothing.
        /// </summary>
        private enRC CloseConnection()
        {
            if (IsConnected == false)
            {
                return enRC.HAL_DISCONNECT_CONNECTION_ALREADY_CLOSED;
            }

            enRC retCode = enRC.HAL_CONNECTION_CLOSED;

            // connection starting time
            System.DateTime t0 = System.DateTime.Now;
            int connectingTime = 0;

            bool commandOk = false;
            do
            {
                //receive control for test
                System.DateTime loopTime = System.DateTime.Now;

                // The loop ends on the first acknowledged disconnect.
                if (SendDisconnectCommand())
                {
                    commandOk = true;
                }
                else
                {
                    commandOk = false;
                }
                

                System.TimeSpan timeDiff = loopTime - t0;
                // The timeout path only applies while the command is still failing, and it sets
                // commandOk only to leave the loop.
                if (timeDiff.TotalMilliseconds > DISCONNECTION_TIMEOUT_MS && !commandOk)
                {
                    retCode = enRC.HAL_DISCONNECT_CONNECTION_TIMEOUT;
                    commandOk = true;
                }
                else
                {
                    if (((int)timeDiff.TotalSeconds) != connectingTime)
                    {
                        connectingTime = (int)timeDiff.TotalSeconds;

                        if (OnDisConnectProgress != null)
                        {
                            // Same formula as the connect progress: elapsed ms over 45000, times
                            // 100.
                            OnDisConnectProgress(this, new DisConnectProgressArg((int)(timeDiff.TotalMilliseconds / DISCONNECTION_TIMEOUT_MS * 100.0)));
                        }
                    }
                }
                
                Thread.Sleep(20);
            } while (!commandOk);

            // Runs whether or not the device acknowledged.
            CleanUpConnection();
            

            return retCode;
        }

        /// <summary>
        /// Closes the port if open and always clears IsConnected. Connect, disconnect, enquiry
        /// failure, upload failure and Suspend failure all use it.
        /// </summary>
        private void CleanUpConnection()
        {
            if (IsOpen)
            {
                CloseSerPort();
            }
            IsConnected = false;
        }
        /// <summary>
        /// Returns false once 100 enquiries in a row have failed, and on every failure after that.
        /// Any success resets the count to zero.
        /// </summary>
        private bool RetriggerConnection()
        {
            // On the 100th failure in a row and after, the port is closed and false is returned
            // until an enquiry succeeds again.
            if (false == SendEnquire())
            {
                enquireTimeoutCounter++;
                if (enquireTimeoutCounter >= 100)
                {
                    CleanUpConnection();
                    return false;
                }
            }
            else
                enquireTimeoutCounter = 0;
            return true;
        }
        #endregion

        /// <summary>
        /// Polls integer registers 1 and 2 until both read RDVALUE_OK_R, the enquiry fails, or 45 s
        /// pass. It stores them as HardwareId and FirmwareVersion. Needs IsConnected set first,
        /// which ConnectAndGetInfo does just before calling it.
        /// </summary>
        private enRC GetHardwareInfo()
        {

            if (!IsConnected) return enRC.HAL_CONNECTION_CLOSED;

            // The third argument is the count, so this covers registers 1 and 2, the same pair
            // read below.
            ResetFlag(enVar.TIPO_I, 1, 2);
            // Its result is ignored; the timed poll below decides success.
            SendForce();

            System.DateTime t0 = System.DateTime.Now;
            bool dataOk = false;
            bool toutExpired = false;
            short HD_A = 0;
            short HD_B = 0;

            do
            {

                // Each pass begins with an enquiry, and 100 failures in a row close the link and
                // end the wait.
                if (!RetriggerConnection())
                {
                    return enRC.HAL_GETHARDWAREINFO_ERROR;
                }
                dataOk = false;
                if (Rdvalue(enVar.TIPO_I, 1, ref HD_A) == enRdvRC.RDVALUE_OK_R &&
                    Rdvalue(enVar.TIPO_I, 2, ref HD_B) == enRdvRC.RDVALUE_OK_R)
                {
                    dataOk = true;
                }

                System.TimeSpan timeDiff = System.DateTime.Now - t0;

                // A connect progress event is sent on every pass, and its percentage uses the same
                // formula as OpenConnection.
                toutExpired = timeDiff.TotalMilliseconds >= CONNECTION_TIMEOUT_MS;
                if (OnConnectProgress != null)
                {
                    OnConnectProgress(this, new ConnectProgressArg(ConnectProgressArg.enState.RetriveHardwareInformations, (int)(timeDiff.TotalMilliseconds / CONNECTION_TIMEOUT_MS * 100.0)));
                }
            } while (!dataOk && !toutExpired);

            // If both registers arrive on the pass where the timeout is reached, dataOk wins and
            // the values are kept.
            if (toutExpired && !dataOk)
            {
                return enRC.HAL_GETHARDWAREINFO_ERROR;
            }

            // The registers are 16-bit words, taken unsigned as Collect does.
            HardwareId = (uint)(HD_A & 0xFFFF);
            FirmwareVersion = (uint)(HD_B & 0xFFFF);

            return enRC.HAL_GETHARDWAREINFO_OK;
        }
        /// <summary>
        /// Runs the connect handshake and, if it succeeds, reads the hardware info. It raises
        /// OnConnectResult once. A handshake result other than established, such as timeout or
        /// already opened, is passed through as it is.
        /// </summary>
        private void ConnectAndGetInfo(string port)
        {

            enRC retCode = OpenConnection(port);
            // Connection Open 
            if (retCode == enRC.HAL_CONNECTION_ESTABLISHED)
            {
                // Must be set before GetHardwareInfo, which returns HAL_CONNECTION_CLOSED when it
                // is false.
                IsConnected = true;// Connection done 
                // A hardware-info failure undoes the connection and is reported as
                // HAL_CONNECTION_ERROR, not as the GETHARDWAREINFO code.
                if (GetHardwareInfo() == enRC.HAL_GETHARDWAREINFO_ERROR)
                {
                    CleanUpConnection();
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }
            }
            // On success this reports HAL_CONNECTION_ESTABLISHED, not HAL_GETHARDWAREINFO_OK.
            if (OnConnectResult != null)
            {
                OnConnectResult(this, new ConnectResultArg(retCode));
            }
        }
        /// <summary>
        /// Reports the CloseConnection code, including HAL_DISCONNECT_CONNECTION_ALREADY_CLOSED
        /// when nothing was connected.
        /// </summary>
        private void Disconnect()
        {
            
            enRC retCode = CloseConnection();
            if (OnDisConnectResult != null)
            {
                OnDisConnectResult(this, new DisConnectResultArg(retCode));
            }
        }
        /// <summary>
        /// Reads every entry of Parameters from the device and raises one result event. Returns
        /// true only on OK, which lets DownloadAll stop at the first failed step. Polling runs on a
        /// copy, so other threads are not blocked by the lock while it runs.
        /// </summary>
        private bool DownloadParameters()
        {

            DeviceDataEntryMap col = null;

            lock (_LockProperties)
            {
                if (_Parameters == null)
                {
                    if (OnDownloadParametersResult != null)
                    {
                        OnDownloadParametersResult(this, new DownloadParametersResultArg(enDownloadParametersRC.NO_PARAMETERS));
                    }
                    return false;
                }

                // The copy is made inside the lock, so a concurrent setter cannot swap the map
                // half-way through reading its keys.
                col = new DeviceDataEntryMap(_Parameters);
            }


            // Its result is ignored; Collect's own timeout and enquiry checks decide success.
            SendForce();
            if (Collect(col, enSendProgressType.Parameters))
            {
                lock (_LockProperties)
                {
                    // Writes by key into the map stored now. If the property was replaced during
                    // Collect, the read entries are added to the new map.
                    foreach (var item in col)
                    {
                        Parameters[item.Key] = item.Value;
                    }
                }
                // Collect has already raised 100, so listeners get 100 twice before the OK result.
                if (OnDownloadParametersProgress != null)
                {
                    OnDownloadParametersProgress(this, new DownloadParametersProgressArg(100));
                }
                if (OnDownloadParametersResult != null)
                {
                    OnDownloadParametersResult(this, new DownloadParametersResultArg(enDownloadParametersRC.OK));
                }
                return true;
            }
            if (OnDownloadParametersResult != null)
            {
                OnDownloadParametersResult(this, new DownloadParametersResultArg(enDownloadParametersRC.FAILED));
            }

            return false;

        }
        /// <summary>
        /// Reads windows 55, 56 and 57 and spreads their values over the three runtime maps. All
        /// three maps must be set, or it reports which one is missing before talking to the device.
        /// Progress spans 0..33, 33..67 and 67..100 for the three windows. A failed window reports
        /// HAL_FAILED and leaves all maps unchanged.
        /// </summary>
        private bool DownloadRuntime()
        {
            if (_ErrorWarningCounters == null)
            {
                if (OnDownloadRuntimeResult != null)
                {
                    OnDownloadRuntimeResult(this, new DownloadRuntimeResultArg(enDownloadRuntimeRC.HAL_NO_ERRORSWARNINGS));
                }
                return false;
            }
            if (_Temperatures == null)
            {
                if (OnDownloadRuntimeResult != null)
                {
                    OnDownloadRuntimeResult(this, new DownloadRuntimeResultArg(enDownloadRuntimeRC.HAL_NO_TEMPERATURES));
                }
                return false;
            }
            if (_OperationTimes == null)
            {
                if (OnDownloadRuntimeResult != null)
                {
                    OnDownloadRuntimeResult(this, new DownloadRuntimeResultArg(enDownloadRuntimeRC.HAL_NO_OPERATINGTIMES));
                }
                return false;
            }


            if (OnDownloadRuntimeProgress != null)
            {
                OnDownloadRuntimeProgress(this, new DownloadRuntimeProgressArg(0));
            }
            // Stats
            List<uint> stats = CollectDataWindow(55, enSendProgressType.History, 0, 33);
            if (stats == null)
            {
                if (OnDownloadRuntimeResult != null)
                {
                    OnDownloadRuntimeResult(this, new DownloadRuntimeResultArg(enDownloadRuntimeRC.HAL_FAILED));
                }
                return false;
            }
            // Bias Stats
            List<uint> biasstats = CollectDataWindow(56, enSendProgressType.History, 33, 67);
            if (biasstats == null)
            {
                if (OnDownloadRuntimeResult != null)
                {
                    OnDownloadRuntimeResult(this, new DownloadRuntimeResultArg(enDownloadRuntimeRC.HAL_FAILED));
                }
                return false;
            }
            // Temperatures and operating time
            List<uint> temp = CollectDataWindow(57, enSendProgressType.History, 67, 100);
            if (temp == null)
            {
                if (OnDownloadRuntimeResult != null)
                {
                    OnDownloadRuntimeResult(this, new DownloadRuntimeResultArg(enDownloadRuntimeRC.HAL_FAILED));
                }
                return false;
            }
            if (OnDownloadRuntimeProgress != null)
            {
                OnDownloadRuntimeProgress(this, new DownloadRuntimeProgressArg(100));
            }


            // Entries with Index below 1010 take stats[Index - 1000 + 1]. Example: Index 1003
            // reads stats[4], which is register 29 of window 55.
            foreach (KeyValuePair<string, DeviceDataEntry> pair in _ErrorWarningCounters)
            {
                int i = pair.Value.Index - 1000;
                if (i < 10)
                {
                    pair.Value.Val = stats[i + 1];
                    continue;
                }
            }
            foreach (KeyValuePair<string, DeviceDataEntry> pair in _ErrorWarningCounters)
            {
                // Entries with Index 1010 and above take biasstats[Index - 1010 + 1]. Example:
                // 1012 reads biasstats[3]. Index 1020 and above would pass the eleven values and
                // throw, failing the whole command.
                int i = pair.Value.Index;
                if (i >= 1010)
                {
                    i -= 1010;
                    pair.Value.Val = biasstats[i + 1];
                    continue;
                }
            }

            foreach (KeyValuePair<string, DeviceDataEntry> pair in _Temperatures)
            {
                // Temperature Index 2000 maps to temp[5], and 2005 to temp[10], the last position
                // in the window. Any Index outside 1995..2005 throws and fails the command.
                int i = pair.Value.Index - 2000;
                pair.Value.Val = temp[i + 5];
            }

            // Every operating-time entry uses three values of window 57, starting at temp[(Index -
            // 3000) × 2]. A nonzero first value means the next two are hours and minutes.
            foreach (KeyValuePair<string, DeviceDataEntry> pair in _OperationTimes)
            {
                if (pair.Value.Index >= 0)
                {
                    // Example: Index 3001 gives i = 2. If temp[2] is nonzero, temp[3] = 10 and
                    // temp[4] = 30, then Val = 1966079 - (10 × 60 + 30) = 1965449.
                    int i = (pair.Value.Index - 3000) * 2;
                    if (temp[i] != 0)
                    {
                        pair.Value.Val = OPERATING_TIMES_MAX_MINUTES - (temp[i + 1] * 60 + temp[i + 2]);
                    }
                    else
                    {
                        // A zero first value gives the fixed result 1966079 - 59 = 1966020.
                        pair.Value.Val = OPERATING_TIMES_MAX_MINUTES - 59; // Mancvano 59 minuti al massimo, ancora non è andato in overflow
                    }
                    continue;
                }
            }
            if (OnDownloadRuntimeResult != null)
            {
                OnDownloadRuntimeResult(this, new DownloadRuntimeResultArg(enDownloadRuntimeRC.HAL_OK));
            }

            return true;
        }
        /// <summary>
        /// Needs SuspendEventMemorization to succeed first. It then reads window 57 for a value
        /// that seeds the log, and walks windows 1..54. Each window holds five code/age pairs in
        /// elements 1..10. The walk stops after the first window whose pairs all look empty. On
        /// success the shared log is rebuilt from what was read; on failure the old log stays.
        /// </summary>
        private bool DownloadAlarmsWarningLog()
        {
            // true means failure here. Suspend may already have raised OnConnectResult and closed
            // the port before this result is raised.
            bool suspended = SuspendEventMemorization();

            if (suspended)
            {
                if (OnDownloadAlarmsWarningsResult != null)
                {
                    OnDownloadAlarmsWarningsResult(this, new DownloadAlarmsWarningsResultArg(enDownloadAlarmsWarningsRC.HAL_FAILED));
                }
                return false;
            }

            // Marker values that mean an empty code or age slot. Firmware below 20 uses the other
            // pair.
            uint START_CURRENT_CODE_VALUE = 0xFF;
            uint START_CURRENT_AGE_VALUE = 0xFFFF;
            if (FirmwareVersion < 20)
            {
                START_CURRENT_CODE_VALUE = 0xAA;
                START_CURRENT_AGE_VALUE = 0xAAAA;
            }

            List<uint> windowValues = CollectDataWindow(57, enSendProgressType.None, 0, 100);
            if (windowValues == null)
            {
                if (OnDownloadAlarmsWarningsResult != null)
                {
                    OnDownloadAlarmsWarningsResult(this, new DownloadAlarmsWarningsResultArg(enDownloadAlarmsWarningsRC.HAL_FAILED));
                }
                return false;
            }

            // Element 9 of window 57 (register 34) and the current time seed the collection.
            RawLogItemsCollection alarms_and_warnings = new RawLogItemsCollection(windowValues[9], System.DateTime.Now);

            bool reached_empty = false;

            if (OnDownloadAlarmsWarningsProgress != null)
            {
                OnDownloadAlarmsWarningsProgress(this, new DownloadAlarmsWarningsProgressArg(0));
            }
            // Progress is i × 100 / 55, so window 54 reports 98 before the final 100.
            for (int i = 1; i < 55; i++)
            {
                windowValues = CollectDataWindow(i, enSendProgressType.None, 0, 100);
                if (windowValues == null)
                {
                    if (OnDownloadAlarmsWarningsResult != null)
                    {
                        OnDownloadAlarmsWarningsResult(this, new DownloadAlarmsWarningsResultArg(enDownloadAlarmsWarningsRC.HAL_FAILED));
                    }
                    return false;
                }

                // Starts as true and is cleared by any pair whose code and age both differ from
                // the markers. So a pair with only one field at its marker still counts as empty.
                reached_empty = true;
                //Se i valori di AGE di tutti i CODE presenti nella finestra sono

                for (int j = 0; j < 5; j++)
                {
                    // Pair j is code at element 2j + 1 and age at 2j + 2. Example: j = 4 uses
                    // elements 9 and 10, registers 34 and 35.
                    if (windowValues[(j * 2) + 1] != START_CURRENT_CODE_VALUE && windowValues[(j * 2) + 1 + 1] != START_CURRENT_AGE_VALUE)
                    {
                        reached_empty = false;
                        break;
                    }
                }

                // All five pairs are added, even in the window that ends the walk, so empty slots
                // reach the log as 255 / 65535.
                for (int j = 0; j < 5; j++)
                {
                    uint code = windowValues[(j * 2) + 1];
                    uint age = windowValues[(j * 2) + 1 + 1];
                    // Turns the older markers 0xAA / 0xAAAA into 255 / 65535. With newer firmware
                    // the markers already have these values.
                    if (code == START_CURRENT_CODE_VALUE) code = 255;
                    if (age == START_CURRENT_AGE_VALUE) age = 65535;

                    alarms_and_warnings.Add(new RawLogItem(code, age));
                }
                if (OnDownloadAlarmsWarningsProgress != null)
                {
                    OnDownloadAlarmsWarningsProgress(this, new DownloadAlarmsWarningsProgressArg((i * 100) / 55));
                }
                if (reached_empty) break;
            }

            // The log is changed only after every window has been read, so a failed download
            // leaves the previous contents in place.
            _ErrorWarningLog.Clear();
            _ErrorWarningLog.FillItemsCollection(alarms_and_warnings);

            if (OnDownloadAlarmsWarningsProgress != null)
            {
                OnDownloadAlarmsWarningsProgress(this, new DownloadAlarmsWarningsProgressArg(100));
            }
            ResumeEventMemorization();

            if (OnDownloadAlarmsWarningsResult != null)
            {
                OnDownloadAlarmsWarningsResult(this, new DownloadAlarmsWarningsResultArg(enDownloadAlarmsWarningsRC.HAL_OK));
            }
            return true;
        }
        /// <summary>
        /// Runs parameters, then runtime, then alarm log, stopping at the first that returns false.
        /// Each step still raises its own result event before the single combined result.
        /// </summary>
        private void DownloadAll()
        {
            if (DownloadParameters() &&
                    DownloadRuntime() &&
                    DownloadAlarmsWarningLog())
            {
                if (OnDownloadAllResult != null)
                {
                    OnDownloadAllResult(this, new DownloadAllResultArg(enDownloadAllRC.HAL_OK));
                }
                return;
            }

            if (OnDownloadAllResult != null)
            {
                OnDownloadAllResult(this, new DownloadAllResultArg(enDownloadAllRC.HAL_FAILED));
            }
        }
        /// <summary>
        /// Writes each entry's value to its register in list order and reports progress after each
        /// write. The first failed write closes the connection and stops. Writes already done are
        /// not rolled back. An empty or null list reports NO_PARAMETERS and sends nothing.
        /// </summary>
        private void UploadParameters(DeviceDataEntryList parameters)
        {
            if (parameters == null || parameters.Count == 0)
            {
                if (OnUploadParametersResult != null)
                {
                    OnUploadParametersResult(this, new UploadParametersResultArg(enUploadParametersRC.NO_PARAMETERS));
                }
                return;
            }

            if (OnUploadParametersProgress != null)
            {
                OnUploadParametersProgress(this, new UploadParametersProgressArg(0));
            }

            int i = 0;
            foreach (DeviceDataEntry entry in parameters)
            {
                // Sends the low 16 bits as a signed short. Example: Val 40000 goes out as
                // (short)40000 = -25536.
                enWrvRC rc = Wrvalue(TraslateVarType(entry.Type), entry.Index, (short)(entry.Val & 0xFFFF), 1, 800, 8);
                if (rc != enWrvRC.SEND_CAR_OK)
                {
                    // A failed write is treated as a lost link, so listeners get both the upload
                    // failure and HAL_CONNECTION_ERROR.
                    CleanUpConnection();
                    if (OnUploadParametersResult != null)
                    {
                        OnUploadParametersResult(this, new UploadParametersResultArg(enUploadParametersRC.FAILED));
                    }
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }
                i++;
                if (OnUploadParametersProgress != null)
                {
                    // Example: three entries report 33, 66, then 100, and 100 is sent once more
                    // after the loop.
                    OnUploadParametersProgress(this, new UploadParametersProgressArg((i * 100) / parameters.Count));
                }
            }

            if (OnUploadParametersProgress != null)
            {
                OnUploadParametersProgress(this, new UploadParametersProgressArg(100));
            }
            if (OnUploadParametersResult != null)
            {
                OnUploadParametersResult(this, new UploadParametersResultArg(enUploadParametersRC.OK));
            }
        }
        /// <summary>
        /// For each requested kind, writes a value and its bitwise complement to a register pair:
        /// 26/27, 28/29 or 30/31. It then writes 100 to register 25, waits 2 s and polls registers
        /// 26..33. Each requested pair that does not read back as written sets a bit in the result
        /// mask. Registers 32 and 33 are returned as unsigned code and age.
        /// </summary>
        private void ClearHistory(bool deleteStats, bool deleteHist, bool deleteTemps)
        {

            enWrvRC rc;
            if (deleteStats)
            {
                // Each pair is a value and its complement, as in Suspend: ~165 == -166, ~85 ==
                // -86, ~170 == -171.
                rc = Wrvalue(enVar.TIPO_I, 26, 165, 1, 800, 8);
                if (rc != enWrvRC.SEND_CAR_OK)
                {
                    if (OnCleanHistoryResult != null)
                    {
                        OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.DELETE_STATS_FAILED, 0, 0, 0));
                    }
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }
                rc = Wrvalue(enVar.TIPO_I, 27, -166, 1, 800, 8);
                if (rc != enWrvRC.SEND_CAR_OK)
                {
                    if (OnCleanHistoryResult != null)
                    {
                        OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.DELETE_STATS_FAILED, 0, 0, 0));
                    }
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }

            }
            if (deleteHist)
            {
                rc = Wrvalue(enVar.TIPO_I, 28, 85, 1, 800, 8);
                if (rc != enWrvRC.SEND_CAR_OK)
                {
                    if (OnCleanHistoryResult != null)
                    {
                        OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.DELETE_HIST_FAILED, 0, 0, 0));
                    }
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }
                rc = Wrvalue(enVar.TIPO_I, 29, -86, 1, 800, 8);
                if (rc != enWrvRC.SEND_CAR_OK)
                {
                    if (OnCleanHistoryResult != null)
                    {
                        OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.DELETE_HIST_FAILED, 0, 0, 0));
                    }
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }

            }
            if (deleteTemps)
            {
                rc = Wrvalue(enVar.TIPO_I, 30, 170, 1, 800, 8);
                if (rc != enWrvRC.SEND_CAR_OK)
                {
                    if (OnCleanHistoryResult != null)
                    {
                        OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.DELETE_TEMP_FAILED, 0, 0, 0));
                    }
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }
                rc = Wrvalue(enVar.TIPO_I, 31, -171, 1, 800, 8);
                if (rc != enWrvRC.SEND_CAR_OK)
                {
                    if (OnCleanHistoryResult != null)
                    {
                        OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.DELETE_TEMP_FAILED, 0, 0, 0));
                    }
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }

            }
            // Register 25 is also where CollectDataWindow writes window numbers. Here it takes 100
            // after the selected pairs are written.
            rc = Wrvalue(enVar.TIPO_I, 25, 100, 1, 800, 8);
            if (rc != enWrvRC.SEND_CAR_OK)
            {
                if (OnCleanHistoryResult != null)
                {
                    OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.FAILED, 0, 0, 0));
                }
                if (OnConnectResult != null)
                {
                    OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                }
                return;
            }

            // Count 8 covers registers 26..33, the same range polled below.
            ResetFlag(enVar.TIPO_I, 26, 8); // Apertura finestra 26..33 

            // Wait for the device to delete stats/histy values
            System.Threading.Thread.Sleep(2000);


            // Repeats until all eight registers read RDVALUE_OK_R in one pass. There is no sleep
            // between passes, and the only way out early is an enquiry failure.
            bool allRead = false;
            const UInt16 Window_StartIndex = 26;
            const UInt16 Window_LastIndex = 33;
            short val = 0;
            short valcrc = 0;
            do
            {
                if (!RetriggerConnection())
                {
                    if (OnCleanHistoryResult != null)
                    {
                        OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.FAILED, 0, 0, 0));
                    }
                    if (OnConnectResult != null)
                    {
                        OnConnectResult(this, new ConnectResultArg(enRC.HAL_CONNECTION_ERROR));
                    }
                    return;
                }


                // One failed register makes the pass fail, but the remaining registers are still
                // read.
                allRead = true;
                for (UInt16 u = Window_StartIndex; u <= Window_LastIndex; u++)
                {
                    if (Rdvalue(enVar.TIPO_I, u, ref val) != enRdvRC.RDVALUE_OK_R)
                    {
                        allRead = false;
                        continue;
                    }
                }
            } while (!allRead);

            // Bit 0x04 is stats, 0x02 is history and 0x01 is temperatures. A bit is set when that
            // pair was requested but read back different from what was written. Example: stats and
            // temperatures requested, temperature pair differs gives 0x01.
            uint results = 0;
            if (deleteStats)
            {
                Rdvalue(enVar.TIPO_I, 26, ref val);
                Rdvalue(enVar.TIPO_I, 27, ref valcrc);
                // Compared as signed shorts, so -166 matches the value written to register 27.
                if (val != 165 ||
                    valcrc != -166)
                {
                    results |= 0x04;
                }
            }
            if (deleteHist)
            {
                Rdvalue(enVar.TIPO_I, 28, ref val);
                Rdvalue(enVar.TIPO_I, 29, ref valcrc);
                if (val != 85 ||
                    valcrc != -86)
                {
                    results |= 0x02;
                }
            }
            if (deleteTemps)
            {
                Rdvalue(enVar.TIPO_I, 30, ref val);
                Rdvalue(enVar.TIPO_I, 31, ref valcrc);
                if (val != 170 ||
                    valcrc != -171)
                {
                    results |= 0x01;
                }
            }

            short aged_code = 0;
            short aged_age = 0;
            Rdvalue(enVar.TIPO_I, 32, ref aged_code);
            Rdvalue(enVar.TIPO_I, 33, ref aged_age);
            // Taken unsigned as 16 bits, as elsewhere. A read of -1 becomes 65535.
            uint aged_warningCode = (uint)(aged_code & 0xFFFF);
            uint aged_warningAge = (uint)(aged_age & 0xFFFF);
            if (OnCleanHistoryResult != null)
            {
                // OK is raised even when the mask is nonzero, so listeners must check the mask.
                OnCleanHistoryResult(this, new CleanHistoryResultArg(enCleanHistoryRC.OK, results, aged_warningCode, aged_warningAge));
            }

        }
        #endregion
        #region PUBLIC_INTERFACE

        /// <summary>
        /// Blocks until the command now running finishes and the worker exits. Commands still
        /// queued are not run.
        /// </summary>
        public void Close()
        {
            StopBackgroundThread();
        }
        /// <summary>
        /// Enqueue comes before Set, so the woken worker always finds the command in the queue.
        /// </summary>
        private void AddCommand(DeviceProtocolCommand cmd)
        {
            _CommandQueue.Enqueue(cmd);

            _NewCommandExistEvent.Set();
        }
        /// <summary>
        /// Takes the port name used by OpenConnection. All commands run in the order they were
        /// added.
        /// </summary>
        public void AddConnectCommand(string serialPortName)
        {
            AddCommand(new DeviceProtocolCommand_Connect(serialPortName));
        }
        public void AddDisConnectCommand()
        {
            AddCommand(new DeviceProtocolCommand(DeviceProtocolCommand.enCommand.DISCONNECT));
        }
        public void AddDownLoadAllCommand(string serialPortName)
        {
            AddCommand(new DeviceProtocolCommand(DeviceProtocolCommand.enCommand.DOWNLOADALL));

        }
        public void AddDeleteCommand(bool stats, bool history, bool temperatures)
        {
            AddCommand(new DeviceProtocolCommand_ClearHistory(stats, history, temperatures));
        }
        public void AddWriteParametersCommand(DeviceDataEntryList paramertersToWrite)
        {
            AddCommand(new DeviceProtocolCommand_UploadParameters(paramertersToWrite));
        }
        public void AddReadParametersCommand()
        {
            AddCommand(new DeviceProtocolCommand(DeviceProtocolCommand.enCommand.DOWNLOADPARAMETERS));
        }
        public void AddReadRuntimeCommand()
        {
            AddCommand(new DeviceProtocolCommand(DeviceProtocolCommand.enCommand.DOWNLOADHISTORY));
        }

        /// <summary>
        /// Runs on the caller's thread and sends nothing. It reads through Rdvalue like Collect and
        /// stores the value unsigned. With resetFlag, the flag is reset only after a good read, so
        /// the entry is back in the state Collect starts from. Returns false and leaves Val alone
        /// if the read is not RDVALUE_OK_R.
        /// </summary>
        public bool RdValue(DeviceDataEntry entry, bool resetFlag = false)
        {
            short val = 0;
            if (Rdvalue(TraslateVarType(entry.Type), entry.Index, ref val) == enRdvRC.RDVALUE_OK_R)
            {
                entry.Val = (uint)(val & 0xFFFF);
                if (resetFlag)
                {
                    ResetFlag(TraslateVarType(entry.Type), entry.Index, 1);
                }
                return true;
            }
            return false;
        }

        #endregion
        #region TYPES
        /// <summary>
        /// Codes carried by connect and disconnect results. GetHardwareInfo returns
        /// HAL_GETHARDWAREINFO_OK and ERROR internally, but ConnectAndGetInfo maps those to
        /// ESTABLISHED or HAL_CONNECTION_ERROR.
        /// </summary>
        public enum enRC
        {
            HAL_CONNECTION_ESTABLISHED = 0,    // connection established 
            HAL_CONNECTION_ALREADY_OPENED = 1, // Connection already opened 
            HAL_DISCONNECT_CONNECTION_ALREADY_CLOSED = 2, // Disconnection: connection already closed 
            HAL_UNABLE_TO_OPEN_SERIAL_PORT = 3,
            HAL_CONNECTION_TIMEOUT = 4,
            HAL_DISCONNECT_CONNECTION_TIMEOUT = 5,
            HAL_GETHARDWAREINFO_OK = 6,  // connection done, now get hw info 
            HAL_GETHARDWAREINFO_ERROR = 7,
            HAL_CONNECTION_ERROR = 8, // Errore in resume o suspend event memorization
            HAL_CONNECTION_CLOSED = 9,
            HAL_ENQUIRE_TIMEOUT = 10,
        }
        public enum enDownloadParametersRC
        {
            NO_PARAMETERS,
            FAILED,
            OK
        }
        /// <summary>
        /// The three NO_ values name the runtime map that was null when the download started.
        /// </summary>
        public enum enDownloadRuntimeRC
        {
            HAL_OK,                     // operation ok   
            HAL_FAILED,                 // operation failed     
            HAL_NO_ERRORSWARNINGS, // Parameter is NULL or not correct type 
            HAL_NO_TEMPERATURES,
            HAL_NO_OPERATINGTIMES
        }
        public enum enDownloadAllRC
        {

            HAL_OK,                     // operation ok   
            HAL_FAILED,                 // operation failed  
        }
        public enum enUploadParametersRC
        {
            NO_PARAMETERS,
            FAILED,
            OK
        }
        public enum enDownloadAlarmsWarningsRC
        {
            HAL_OK,                     // operation ok   
            HAL_FAILED,                 // operation failed       
        }
        /// <summary>
        /// The three DELETE_ values name which pair's write failed. FAILED covers the final write
        /// or a lost link. OK comes with the read-back mask and the aged code and age.
        /// </summary>
        public enum enCleanHistoryRC
        {
            DELETE_STATS_FAILED,
            DELETE_HIST_FAILED,
            DELETE_TEMP_FAILED,
            FAILED,
            OK
        }

        #endregion
    }
}
