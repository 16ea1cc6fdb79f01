/*
 * Shows a progress window while the shared DeviceProtocol instance connects to a serial port and
 * may then run more work. The constructor subscribes eleven handlers to the protocol's events and
 * queues the connect command on Load, and FormClosing removes the same handlers. Each handler
 * first moves to the UI thread by re-invoking itself through the label's Invoke, then updates the
 * label and bar or decides whether to close. The downloadAll, clearAll, write and logging
 * arguments keep the window open past success results. It closes on failed connect, runtime or
 * upload results, on any alarms/warnings or download-all result, or through Completed.
 */
using System;
using System.Windows.Forms;

namespace NorvoLix
{
    public partial class ConnectFrm : Form
    {
        /// <summary>
        /// Shared instance whose events outlive this form, so every handler must be removed when
        /// the form closes.
        /// </summary>
        private DeviceProtocol _DeviceProtocolIstance;

        /// <summary>
        /// These flags, together with _LoggingInfo, only decide whether a success result closes the
        /// form; this class does not start the extra work itself.
        /// </summary>
        private bool _DownloadAll;
        private bool _ClearAll;
        private bool _Write;

        /// <summary>
        /// Only compared with null: any non-null value keeps the form open after the connect and
        /// parameter-download results.
        /// </summary>
        private MeasurementLoggingInfo _LoggingInfo;

        public ConnectFrm(string serialPort, bool downloadAll = false, bool clearAll = false, bool write = false, MeasurementLoggingInfo logging = null)
        {
            InitializeComponent();

            _DeviceProtocolIstance = DeviceProtocol.Istance;
            _DownloadAll = downloadAll;
            _ClearAll = clearAll;
            _Write = write;
            _LoggingInfo = logging;

            // Handlers are attached before the connect command is queued so that early progress or
            // result events are not missed. The command is queued once the window exists: an
            // already opened connection answers at once, and a result that came before would
            // close the form before it is shown.
            _DeviceProtocolIstance.OnConnectResult += OnConnect;
            _DeviceProtocolIstance.OnConnectProgress += OnConnectProgress;
            _DeviceProtocolIstance.OnDownloadParametersResult += OnDownloadParametersResult;
            _DeviceProtocolIstance.OnDownloadParametersProgress += OnDownloadParametersProgress;
            _DeviceProtocolIstance.OnDownloadAlarmsWarningsProgress += OnDownloadAlarmsWarningsProgress;
            _DeviceProtocolIstance.OnDownloadAlarmsWarningsResult += OnDownloadAlarmsWarningsResult;
            _DeviceProtocolIstance.OnDownloadRuntimeProgress += OnDownloadRuntimeProgress;
            _DeviceProtocolIstance.OnDownloadRuntimeResult += OnDownloadRuntimeResult;
            _DeviceProtocolIstance.OnDownloadAllResult += OnDownloadAllResult;
            _DeviceProtocolIstance.OnUploadParametersResult += OnUploadParametersResult;
            _DeviceProtocolIstance.OnUploadParametersProgress += OnUploadParametersProgress;

            Load += delegate { _DeviceProtocolIstance.AddConnectCommand(serialPort); };
        }

        /// <summary>
        /// Wired in the designer file, so it runs on every close, including those from ShutDown. It
        /// removes each of the eleven subscriptions made in the constructor.
        /// </summary>
        private void ConnectFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _DeviceProtocolIstance.OnConnectResult -= OnConnect;
            _DeviceProtocolIstance.OnConnectProgress -= OnConnectProgress;
            _DeviceProtocolIstance.OnDownloadParametersResult -= OnDownloadParametersResult;
            _DeviceProtocolIstance.OnDownloadParametersProgress -= OnDownloadParametersProgress;
            _DeviceProtocolIstance.OnDownloadAlarmsWarningsProgress -= OnDownloadAlarmsWarningsProgress;
            _DeviceProtocolIstance.OnDownloadAlarmsWarningsResult -= OnDownloadAlarmsWarningsResult;
            _DeviceProtocolIstance.OnDownloadRuntimeProgress -= OnDownloadRuntimeProgress;
            _DeviceProtocolIstance.OnDownloadRuntimeResult -= OnDownloadRuntimeResult;
            _DeviceProtocolIstance.OnDownloadAllResult -= OnDownloadAllResult;
            _DeviceProtocolIstance.OnUploadParametersResult -= OnUploadParametersResult;
            _DeviceProtocolIstance.OnUploadParametersProgress -= OnUploadParametersProgress;
        }

        /// <summary>
        /// Single exit used by all handlers and by Completed; Close raises FormClosing, which
        /// unsubscribes.
        /// </summary>
        private void ShutDown()
        {
            Close();
        }

        #region gestione eventi

        /// <summary>
        /// Evento - avanzamento connessione
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConnectProgress(object sender, ConnectProgressArg arg)
        {
            // Protocol events may arrive on a non-UI thread. Invoke runs this same method on the
            // UI thread and blocks the caller until it finishes.
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnConnectProgress(sender, arg);
                }));
                return;
            }

            lbOperationInProgress.Text = arg.State;
            // ProgressBar throws for a value outside Minimum..Maximum, so Progress must fit the
            // current range.
            pbConnecting.Value = arg.Progress;
        }

        /// <summary>
        /// Evento - slave connect result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnConnect(object sender, ConnectResultArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnConnect(sender, arg);
                }));
                return;
            }

            // An already opened connection counts as success. The form stays open while
            // download-all, clear-all, write or logging work is still to come.
            if ((arg.Result == DeviceProtocol.enRC.HAL_CONNECTION_ESTABLISHED) || (arg.Result == DeviceProtocol.enRC.HAL_CONNECTION_ALREADY_OPENED))
            {
                // A successful connect closes the form only when no further work was requested;
                // otherwise the form waits for a later result or for Completed.
                if ((_DownloadAll == false) &&
                    (_ClearAll == false) &&
                    (_Write == false) &&
                    (_LoggingInfo == null))
                {
                    ShutDown();
                }
            }
            else
            {
                ShutDown();
            }
        }

        /// <summary>
        /// Evento - avanzamento lettura parametri
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnDownloadParametersProgress(object sender, DownloadParametersProgressArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnDownloadParametersProgress(sender, arg);
                }));
                return;
            }

            // Progress 0 marks the start of this phase, so the label switches to the phase name
            // once.
            if (0 == arg.Progress)
            {
                lbOperationInProgress.Text = LocalizedStrings.Get("DownloadParameters");
            }

            // Skips the assignment when the bar already shows this value.
            if (pbConnecting.Value != arg.Progress)
            {
                pbConnecting.Value = arg.Progress;
            }
        }

        private void OnDownloadParametersResult(object sender, DownloadParametersResultArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnDownloadParametersResult(sender, arg);
                }));
                return;
            }

            // Closes on any parameter-download result, success or not, unless download-all,
            // clear-all or logging work follows; _Write is not checked here.
            if ((_DownloadAll == false) &&
                (_ClearAll == false) &&
                (_LoggingInfo == null))
            {
                ShutDown();
            }
        }

        /// <summary>
        /// Evento - avanzamento lettura history
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnDownloadRuntimeProgress(object sender, DownloadRuntimeProgressArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnDownloadRuntimeProgress(sender, arg);
                }));
                return;
            }

            if (0 == arg.Progress)
            {
                lbOperationInProgress.Text = LocalizedStrings.Get("DownloadRuntime");
            }

            if (pbConnecting.Value != arg.Progress)
            {
                pbConnecting.Value = arg.Progress;
            }
        }

        /// <summary>
        /// Evento - risultato lettura storico
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDownloadRuntimeResult(object sender, DownloadRuntimeResultArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnDownloadRuntimeResult(sender, arg);
                }));
                return;
            }

            // A successful runtime download leaves the form open; only a non-OK result closes it.
            if (arg.Result != DeviceProtocol.enDownloadRuntimeRC.HAL_OK)
            {
                ShutDown();
            }
        }

        private void OnDownloadAlarmsWarningsProgress(object sender, DownloadAlarmsWarningsProgressArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnDownloadAlarmsWarningsProgress(sender, arg);
                }));
                return;
            }

            if (0 == arg.Progress)
            {
                lbOperationInProgress.Text = LocalizedStrings.Get("DownloadAlarmsWarnings");
            }

            if (pbConnecting.Value != arg.Progress)
            {
                pbConnecting.Value = arg.Progress;
            }
        }

        private void OnDownloadAlarmsWarningsResult(object sender, DownloadAlarmsWarningsResultArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnDownloadAlarmsWarningsResult(sender, arg);
                }));
                return;
            }

            // Closes on every alarms/warnings result without reading it.
            ShutDown();
        }

        private void OnDownloadAllResult(object sender, DownloadAllResultArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnDownloadAllResult(sender, arg);
                }));
                return;
            }

            // Closes on every download-all result without reading it.
            ShutDown();
        }

        private void OnUploadParametersProgress(object sender, UploadParametersProgressArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnUploadParametersProgress(sender, arg);
                }));
                return;
            }

            if (0 == arg.Progress)
            {
                lbOperationInProgress.Text = LocalizedStrings.Get("UploadParameters");
            }

            if (pbConnecting.Value != arg.Progress)
            {
                pbConnecting.Value = arg.Progress;
            }
        }

        private void OnUploadParametersResult(object sender, UploadParametersResultArg arg)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    OnUploadParametersResult(sender, arg);
                }));
                return;
            }

            // On OK the form stays open until Completed or another closing result.
            if (arg.Result != DeviceProtocol.enUploadParametersRC.OK)
            {
                ShutDown();
            }
        }

    #endregion
        /// <summary>
        /// Changes the label text. When minValue &lt; maxValue it also resets the bar to the new
        /// range at its minimum: ("x", 0, 50) gives range 0..50 with value 0. With the defaults (0,
        /// 0) only the text changes.
        /// </summary>
        public void UpdateMessage(string message, int minValue = 0, int maxValue = 0)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    UpdateMessage(message, minValue, maxValue);
                }));
                return;
            }

            lbOperationInProgress.Text = message;

            if (minValue < maxValue)
            {
                pbConnecting.Minimum = minValue;
                pbConnecting.Value = minValue;
                pbConnecting.Maximum = maxValue;
            }
        }

        public void UpdateMessage(string message, int value)
        {
            if (lbOperationInProgress.InvokeRequired)
            {
                lbOperationInProgress.Invoke(new MethodInvoker(delegate
                {
                    UpdateMessage(message, value);
                }));
                return;
            }

            lbOperationInProgress.Text = message;

            // Values above Maximum are clamped: with Maximum 100, a value of 130 shows as 100.
            pbConnecting.Value = (value <= pbConnecting.Maximum) ? value : pbConnecting.Maximum;
        }

        /// <summary>
        /// Public way for other code to close the window, such as after work the flags kept it open
        /// for; it goes through ShutDown, so the handlers are removed as on any other close.
        /// </summary>
        public void Completed()
        {
            ShutDown();
        }
    }
}
