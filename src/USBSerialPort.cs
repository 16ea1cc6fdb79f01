using System.IO.Ports;

namespace NorvoLix
{
    /// <summary>
    /// The serial port of CarelProtocol.
    /// </summary>
    public class USBSerialPort : SerialPort
    {
        /// <summary>
        /// Called after Close: DTR and RTS stay off, so a USB adapter does not keep them raised.
        /// </summary>
        public void ClearRtsControlToggle()
        {
            DtrEnable = false;
            RtsEnable = false;
        }
    }
}
