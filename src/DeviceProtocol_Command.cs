/*
 * Describes single device operations as objects. The base class holds the operation code, and
 * subclasses add the data that a connect, a parameter upload or a history clear needs. Each type
 * also has a copy constructor that builds an equal command from another one.
 */
using System.Collections.Concurrent;

namespace NorvoLix
{
    /// <summary>
    /// comandi "atomici" inviabili al dispositivo
    /// </summary>
    public class DeviceProtocolCommand
    {
        public enum enCommand
        {
            CONNECT,
            DISCONNECT,
            DOWNLOADPARAMETERS,
            DOWNLOADALARMSWARNINGSLOG,
            DOWNLOADHISTORY,
            DOWNLOADALL,
            UPLOADPARAMETERS,
            CLEARHISTORY,
        };

        /// <summary>
        /// Set only by the constructors, so a command's kind never changes.
        /// </summary>
        public enCommand Code { get; private set; }

        /// <summary>
        /// Public, so a plain command can be built with any code; the subclasses here cover only
        /// CONNECT, UPLOADPARAMETERS and CLEARHISTORY.
        /// </summary>
        public DeviceProtocolCommand(enCommand code)
        {
            this.Code = code;
        }

        /// <summary>
        /// Copies only Code; each subclass copies its own fields after calling this.
        /// </summary>
        public DeviceProtocolCommand(DeviceProtocolCommand src)
        {
            this.Code = src.Code;
        }
    }

    public class DeviceProtocolCommand_Connect : DeviceProtocolCommand
    {
        public string SerialPortName { get; private set; }

        public DeviceProtocolCommand_Connect(string serialPortName)
            : base(DeviceProtocolCommand.enCommand.CONNECT)
        {
            this.SerialPortName = serialPortName;
        }

        public DeviceProtocolCommand_Connect(DeviceProtocolCommand_Connect src)
            : base(src)
        {
            this.SerialPortName = src.SerialPortName;
        }
    }

    public class DeviceProtocolCommand_UploadParameters : DeviceProtocolCommand
    {
        public DeviceDataEntryList Parameters { get; private set; }

        public DeviceProtocolCommand_UploadParameters(DeviceDataEntryList parameters)
            : base(DeviceProtocolCommand.enCommand.UPLOADPARAMETERS)
        {
            // Holds a new list object built from the argument, not the caller's instance; the copy
            // constructor below does the same.
            this.Parameters = new DeviceDataEntryList(parameters);
        }

        public DeviceProtocolCommand_UploadParameters(DeviceProtocolCommand_UploadParameters src)
            : base(src)
        {
            this.Parameters = new DeviceDataEntryList(src.Parameters);
        }
    }

    public class DeviceProtocolCommand_ClearHistory : DeviceProtocolCommand
    {
        public bool Stats { get; private set; }
        public bool History { get; private set; }
        public bool Temperatures { get; private set; }

        public DeviceProtocolCommand_ClearHistory(bool stats, bool history, bool temperatures)
            : base(DeviceProtocolCommand.enCommand.CLEARHISTORY)
        {
            this.Stats = stats;
            this.History = history;
            this.Temperatures = temperatures;
        }

        /// <summary>
        /// Chains to the main constructor, which also sets Code to CLEARHISTORY.
        /// </summary>
        public DeviceProtocolCommand_ClearHistory(DeviceProtocolCommand_ClearHistory src)
            : this(src.Stats, src.History, src.Temperatures)
        {
        }
    }
}
