/*
 * Event argument types that the device protocol uses to report results and progress. Each result
 * type wraps one return-code enum from DeviceProtocol. Each progress type wraps an int that
 * ConnectFrm writes straight into its progress bar. All properties are set only in constructors,
 * and ConnectProgressArg also turns its state into display text at construction.
 */
using System;

namespace NorvoLix
{
    /// <summary>
    /// ConnectFrm treats both HAL_CONNECTION_ESTABLISHED and HAL_CONNECTION_ALREADY_OPENED as a
    /// successful connection.
    /// </summary>
    public class ConnectResultArg : EventArgs
    {
        public DeviceProtocol.enRC Result { get; private set; }

        public ConnectResultArg(DeviceProtocol.enRC result)
        {
            Result = result;
        }
    }
    /// <summary>
    /// Same shape as ConnectResultArg, for disconnect results.
    /// </summary>
    public class DisConnectResultArg : EventArgs
    {
        public DeviceProtocol.enRC Result { get; private set; }

        public DisConnectResultArg(DeviceProtocol.enRC result)
        {
            Result = result;
        }
    }
    /// <summary>
    /// ConnectFrm does not read Result from this type; it closes or stays open by its own flags
    /// alone.
    /// </summary>
    public class DownloadParametersResultArg : EventArgs
    {
        public DeviceProtocol.enDownloadParametersRC Result { get; private set; }

        public DownloadParametersResultArg(DeviceProtocol.enDownloadParametersRC result)
        {
            Result = result;
        }
    }
    /// <summary>
    /// ConnectFrm closes on any of these results without reading Result.
    /// </summary>
    public class DownloadAlarmsWarningsResultArg : EventArgs
    {
        public DeviceProtocol.enDownloadAlarmsWarningsRC Result { get; private set; }

        public DownloadAlarmsWarningsResultArg(DeviceProtocol.enDownloadAlarmsWarningsRC result)
        {
            this.Result = result;
        }
    }
    /// <summary>
    /// ConnectFrm keeps its window open only when Result is HAL_OK.
    /// </summary>
    public class DownloadRuntimeResultArg : EventArgs
    {
        public DeviceProtocol.enDownloadRuntimeRC Result { get; private set; }

        public DownloadRuntimeResultArg(DeviceProtocol.enDownloadRuntimeRC result)
        {
            this.Result = result;
        }
    }
    public class DownloadAllResultArg : EventArgs
    {
        public DeviceProtocol.enDownloadAllRC Result { get; private set; }

        public DownloadAllResultArg(DeviceProtocol.enDownloadAllRC result)
        {
            this.Result = result;
        }
    }
    /// <summary>
    /// OK is the only value ConnectFrm treats as success.
    /// </summary>
    public class UploadParametersResultArg : EventArgs
    {
        public DeviceProtocol.enUploadParametersRC Result { get; private set; }

        public UploadParametersResultArg(DeviceProtocol.enUploadParametersRC result)
        {
            this.Result = result;
        }
    }
    /// <summary>
    /// Carries the clear operation's return code plus three raw counters; the constructor's reason
    /// argument is stored in Raeson.
    /// </summary>
    public class CleanHistoryResultArg : EventArgs
    {
        public DeviceProtocol.enCleanHistoryRC Result { get; private set; }
        public UInt32 Raeson { get; private set; }
        public UInt32 EepErrors { get; private set; }
        public UInt32 HystStatsErrors { get; private set; }

        public CleanHistoryResultArg(DeviceProtocol.enCleanHistoryRC result, UInt32 reason, UInt32 eepErrors, UInt32 hystStatsErrors)
        {
            this.Result = result;
            this.Raeson = reason;
            this.EepErrors = eepErrors;
            this.HystStatsErrors = hystStatsErrors;
        }
    }
    public class ConnectProgressArg : EventArgs
    {
        public enum enState
        {
            Connecting,
            RetriveHardwareInformations
        };

        /// <summary>
        /// ConnectFrm assigns this to ProgressBar.Value, so it must stay within the bar's range.
        /// </summary>
        public int Progress { get; private set; }
        public string State { get; private set; }

        /// <summary>
        /// The text is fixed here, so later changes in LocalizedStrings do not reach an existing
        /// argument.
        /// </summary>
        public ConnectProgressArg(enState state, int progress)
        {
            switch (state)
            {
                case enState.Connecting:
                    {
                        State = LocalizedStrings.Get("ConnectingState");
                        break;
                    }
                case enState.RetriveHardwareInformations:
                    {
                        State = LocalizedStrings.Get("RetrieveHardwareInfoState");
                        break;
                    }

                // Reached only by enState values outside the two named ones, such as a cast
                // integer; this text is not localized.
                default:
                    {
                        State = "unknow state";
                        break;
                    }
            }

            Progress = progress;
        }
    }
    public class DisConnectProgressArg : EventArgs
    {
        public int Progress { get; private set; }

        public DisConnectProgressArg(int progress)
        {
            Progress = progress;
        }
    }
    /// <summary>
    /// Like the other progress types, ConnectFrm treats Progress 0 as the start of the phase and
    /// shows its name then.
    /// </summary>
    public class DownloadParametersProgressArg : EventArgs
    {
        public int Progress { get; private set; }

        public DownloadParametersProgressArg(int progress)
        {
            Progress = progress;
        }
    }
    public class DownloadRuntimeProgressArg : EventArgs
    {
        public int Progress { get; private set; }

        public DownloadRuntimeProgressArg(int progress)
        {
            Progress = progress;
        }
    }
    public class DownloadAlarmsWarningsProgressArg : EventArgs
    {
        public int Progress { get; private set; }

        public DownloadAlarmsWarningsProgressArg(int progress)
        {
            this.Progress = progress;
        }
    }
    public class UploadParametersProgressArg : EventArgs
    {
        public int Progress { get; private set; }

        public UploadParametersProgressArg(int progress)
        {
            this.Progress = progress;
        }
    }
}
