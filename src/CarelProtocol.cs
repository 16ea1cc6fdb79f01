/*
 * Talks a framed ASCII serial protocol with a peripheral and keeps the last values it reported in
 * a BD_CAREL cache. SendCarel adds a checksum to a request and writes it. It strips the echoed
 * request when HaveEcho is set, then waits for a framed reply or a single ACK/NULL/NACK byte. A
 * framed reply is checked, decoded into the cache under _LockObject and, where required, answered
 * with ACK or NACK, with retries on failure. Rdvalue reads cached values with a flag telling
 * whether a reply stored them since ResetFlag last cleared it, and Wrvalue sends write requests
 * through SendCarel. ReceiveCarel gathers incoming frames and ENQ polls across calls in its own
 * buffer, and OpenSerPort must succeed first, as the other calls return an error while the port is
 * closed.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace NorvoLix
{
    /// <summary>
    /// The constructor is protected, so only a derived class can create one; one cache (_Db) and
    /// one port are shared by the request side (SendCarel, Wrvalue), the receive side
    /// (ReceiveCarel) and the readers (Rdvalue, ResetFlag).
    /// </summary>
    public class CarelProtocol
    {
        #region Costants
        /// <summary>
        /// Control bytes of the framing: requests and replies run from C_STX to C_ETX followed by
        /// two checksum characters, C_ENQ starts a two-byte poll, and C_ACK, C_NULL and C_NACK
        /// travel as single bytes.
        /// </summary>
        public const byte C_NULL = 0x0;
        public const byte C_STX = 0x2;
        public const byte C_ETX = 0x3;
        public const byte C_ENQ = 0x5;
        public const byte C_ACK = 0x6;
        public const byte C_NACK = 0x7;
        public const int MAX_LINE = 256;
        public const int MAX_STRING = 256;
        /// <summary>
        /// Size of the buffers SendCarel reads replies into; each attempt starts again from a
        /// cleared buffer of this size.
        /// </summary>
        public const int BUFF_SIZE = 256;
        public const int MAX_RETRY = 10;
        /// <summary>
        /// Number of failed SendCarel calls counted in sh_cnt_offline before bool_offline is set;
        /// see the bookkeeping at the end of SendCarel.
        /// </summary>
        public const int MAX_CNT_OFFLINE = 4;
        /// <summary>
        /// Length of every table in BD_CAREL; decoded indexes and the indexes given to Rdvalue and
        /// ResetFlag must stay below it.
        /// </summary>
        public const int MAX_VAR = 200;
        public const int MISURA = 1;
        public const int DIGIT10 = 1;
        public const int DIGIT23 = 2;
        public const int SET = 3;
        public const int UPDOWN = 4;
        public const int SETMEMOT = 5;
        public const int UPDOWNT = 6;
        public const int INITNULLT = 7;
        public const int INFRAROSSO = 8;
        public const int LED = 1;
        public const int LAMPLED = 2;
        public const int LAMPDIGIT_DP = 3;
        public const int CONTROL = 4;
        public const int SONDA_DI = 5;
        public const int TASTO = 6;
        #endregion

        /// <summary>
        /// Guards _Db: SendCarel decodes into it and updates its error counters under this lock,
        /// and Rdvalue and ResetFlag read or clear it under the same lock.
        /// </summary>
        private Object _LockObject;
        private USBSerialPort _SerialPortHandle;
        /// <summary>
        /// Cache of the latest decoded values, each table paired with a flag table saying a reply
        /// has written the slot since the flag was last cleared.
        /// </summary>
        private BD_CAREL _Db;
        /// <summary>
        /// Message of the last exception thrown by the read in ReceiveCarel.
        /// </summary>
        private string _LastSerialError;
        //variabili per ricezione protocollo
        private byte[] _rxBuffer;
        /// <summary>
        /// Number of valid bytes at the front of _rxBuffer, kept between ReceiveCarel calls so a
        /// message split over several reads is joined; ResetRx sets it back to zero.
        /// </summary>
        private int _rxBufferCount;

        protected Boolean _BreakCondition; // per assistenza remota

        #region Constructors and Destructor
        protected CarelProtocol()
        {
            _LockObject = new Object();
            _SerialPortHandle = null;
            _Db = new BD_CAREL();
            _rxBufferCount = 0;
            // Holds unrequested bytes between ReceiveCarel calls; it is separate from the 256-byte
            // buffers SendCarel allocates per call.
            _rxBuffer = Enumerable.Repeat((byte)0x0, 512).ToArray();
            // By default SendCarel expects its own transmitted bytes to come back before the reply
            // and strips them with TestForEcho; set it false when the line does not echo.
            HaveEcho = true;
            _BreakCondition = false;
        }
        ~CarelProtocol()
        {
            // Closes the port if it is still held when the object is finalised.
            CloseSerPort();
        }
        #endregion

        #region Private functions
        /// <summary>
        /// True only for '0'-'9' and uppercase 'A'-'F'; lowercase hex letters are rejected.
        /// </summary>
        private bool AsciiIsValid(byte c)
        {
            if ((c >= '0') && (c <= '9')) return true;
            if ((c >= 'A') && (c <= 'F')) return true;
            return false;
        }
        /// <summary>
        /// Maps '0'-'9' to 0-9 and 'A'-'F' to 10-15 with no check of its own; the 'K' and '#'
        /// decodings run AsciiIsValid on their characters first.
        /// </summary>
        private byte AsciiHexSingle(byte c)
        {
            if ((c >= '0') && (c <= '9'))
                return (byte)(c - '0');
            else
                return (byte)(c - 'A' + 10);
        }
        /// <summary>
        /// Joins two hex characters into one byte, the first one high: '3','F' gives 0x3F.
        /// </summary>
        private byte AsciiHex(byte c1, byte c2)
        {
            var s = AsciiHexSingle(c1);
            s <<= 4;
            s |= AsciiHexSingle(c2);
            return s;
        }
        /// <summary>
        /// Reads numBytes hex characters from s[from] on, shifting the result four bits left before
        /// each, so '1','2','A','B' gives 0x12AB; only the last four characters fit in the 16-bit
        /// result.
        /// </summary>
        private ushort AsciiHex(byte[] s, int from, int numBytes)
        {
            ushort w = 0;
            for (int i = 0; i < numBytes; i++)
            {
                w <<= 4;
                w |= AsciiHexSingle(s[i + from]);
            }
            return w;
        }
        /// <summary>
        /// Appends two checksum characters. The sum of all bytes, STX and ETX included, is kept
        /// modulo 256 and each nibble is written as '0' plus its value, so nibbles 10-15 become ':'
        /// to '?' rather than 'A'-'F'. Example: 0x02, 0x31, 0x03 sum to 0x36 and gain '3','6'. Dati
        /// is replaced by a longer array through ref; a frame under three bytes is left as it is
        /// and CHECK_ERR0R returned.
        /// </summary>
        private enCksRC AddCheckSum(ref byte[] Dati)
        {
            byte sum = 0;
            int n;

            n = Dati.Length;
            if (n < 3) return enCksRC.CHECK_ERR0R;
            for (int i = 0; i < n; i++) sum = (byte)(sum + Dati[i]);
            Array.Resize(ref Dati, Dati.Length + 2);
            Dati[n] = (byte)(((sum >> 4) & 0x0f) + '0');
            Dati[n + 1] = (byte)(((sum) & 0x0f) + '0');
            return enCksRC.CHECK_OK;
        }
        /// <summary>
        /// The sum of every byte except the last two must match those two characters in the
        /// nibble-plus-'0' form AddCheckSum writes; frames under three bytes give CHECK_ERR0R, a
        /// mismatch CHECK_ERROR1.
        /// </summary>
        private enCksRC CheckSum(byte[] Dati)
        {
            byte sum = 0;
            int n;
            n = Dati.Length;
            if (n < 3) return enCksRC.CHECK_ERR0R;
            n = n - 2;
            for (int i = 0; i < n; i++) sum = (byte)(sum + Dati[i]);
            if ((Dati[n + 1]) != (((sum) & 0x0f) + '0') ||
                (Dati[n]) != (((sum >> 4) & 0x0f) + '0'))
                return enCksRC.CHECK_ERROR1;
            else
                return enCksRC.CHECK_OK;
        }
        /// <summary>
        /// Decodes with no buffer for RDRAM data, so a 'G' reply passes as DECODE_OK without
        /// storing anything.
        /// </summary>
        private enDecRC DecodeMessageEx(byte[] s)
        {
            char[] rawData = null;
            int bytesRead = 0;

            return DecodeMessageEx(ref rawData, ref bytesRead, s);
        }
        /// <summary>
        /// A lone ACK, NULL or NACK byte is accepted as it is. Otherwise byte 2 is the command,
        /// byte 3 the index and byte 4 a count or value, each taken as its offset from '0': '5'
        /// gives 5, and bytes past '9' go on counting, so ':' gives 10. In SendCarel this runs
        /// under _LockObject. A command byte with no case below returns DECODE_OK and changes
        /// nothing.
        /// </summary>
        private enDecRC DecodeMessageEx(ref char[] rawData, ref int bytesRead, byte[] s)
        {
            if ((s[0] == C_ACK) || s[0] == C_NULL || s[0] == C_NACK) return enDecRC.DECODE_OK;
            if (s.Length < 5) return enDecRC.DECODE_ERROR;
            enDecRC rc = enDecRC.DECODE_OK;
            short v;
            var index = (ushort)(s[3] - '0');
            var len = s[4] - '0';
            var c = (char)s[2];
            switch (c)
            {
                case 'G':                    //RDRAM (READ FROM RAM)
                    {
                        // Only a caller that supplies rawData gets RDRAM decoding; with null the
                        // reply passes as DECODE_OK.
                        if (rawData != null)
                        {
                            var array = new byte[2048];
                            if (s.Length < 11)
                            {
                                rc = enDecRC.DECODE_ERROR;
                                break;
                            }
                            // The byte count is built from bytes 9 and 10 as raw offsets from '0',
                            // not through AsciiHex: '1','0' gives 16. Each data byte then takes
                            // two hex characters from byte 11 on, so 16 bytes need characters
                            // 11-42 and a frame of at least 43 bytes.
                            len = ((ushort)(s[9] - '0') << 4) | ((ushort)(s[10] - '0'));
                            if (len < 0 || len > array.Length || 11 + len * 2 > s.Length)
                            {
                                rc = enDecRC.DECODE_ERROR;
                                break;
                            }
                            for (int i = 0; i < len; i++)
                            {
                                array[i] = AsciiHex(s[11 + i * 2], s[12 + i * 2]);
                            }
                            // rawData is resized to exactly len characters, one per decoded byte,
                            // and bytesRead reports the same count.
                            Array.Resize(ref rawData, len);
                            for (int i = 0; i < len; i++)
                            {
                                rawData[i] = (char)array[i];
                            }
                            bytesRead = len;
                            rc = enDecRC.DECODE_RDRAM;
                        }
                    }
                    break;
                // Single digital value: the character at 4 must be '0' or '1'. It updates both the
                // bit table and its bit in the byte slot that holds it.
                case 'D': //STATO DI UNA VARIABILE DIGITALE =  = XXXXXXXXXXXXXXXX
                    v = (short)(s[4] - '0');
                    if (((v == 0) || (v == 1)) && index < MAX_VAR)
                    {
                        // Bits 1-8 map to byte slot 1, bits 9-16 to slot 2 ((index-1)/8+1), least
                        // significant first. Index 9 is bit 0 of slot 2; the slot's other bits stay.
                        _Db.sh_digitali[((index - 1) / 8) + 1] = (short)((_Db.sh_digitali[((index - 1) / 8) + 1] & ~(1 << ((index - 1) % 8))) | (v << ((index - 1) % 8)));
                        // Both the byte slot and the bit are flagged, so Rdvalue reports either
                        // one as fresh.
                        _Db.bool_digitali[((index - 1) / 8) + 1] = true;
                        _Db.sh_digitali_bit[index] = v;
                        _Db.bool_digitali_bit[index] = true;
                    }
                    else
                        rc = enDecRC.DECODE_ERROR;
                    break;
                case 'A': //STATO DI UNA VARIABILE ANALOGICA  = = WORD4XXXXCKSM
                    // A single 16-bit value from four hex characters at 4-7, stored as a signed
                    // short, so "FFFE" becomes -2; the index must be below MAX_VAR and the frame
                    // at least eight bytes long.
                    if (index >= MAX_VAR || s.Length < 8)
                    {
                        rc = enDecRC.DECODE_ERROR;
                        break;
                    }
                    v = (short)(AsciiHex(s, 4, 4));
                    _Db.sh_analogici[index] = v;
                    _Db.bool_analogici[index] = true;
                    break;
                // Same layout and checks as 'A', stored in the integer table instead.
                case 'I': //STATO DI UNA VARIABILE INTERA= = WORD4XXXXCKSM
                    if (index >= MAX_VAR || s.Length < 8)
                    {
                        rc = enDecRC.DECODE_ERROR;
                        break;
                    }
                    v = (short)(AsciiHex(s, 4, 4));
                    _Db.sh_interi[index] = v;
                    _Db.bool_interi[index] = true;
                    break;
                case 'B': //STATO DI UN GRUPPO DI VARIABILI DIGITALI= = N8(WORD2) XXXX CKSM
                    {
                        // Byte 4 counts bits, packed eight per two hex characters from byte 5 on.
                        // The first loop stores each whole byte in the byte table from slot
                        // (index-1)/8+1; the second spreads the same bits, least significant
                        // first, over the bit table from index on. Example: index 1, count 8,
                        // characters "05": slot 1 gets 5, bits 1 and 3 get 1, the rest 0.
                        ushort i, indexBits = index;
                        byte b, mask;
                        int l = 0;
                        int m = 0;
                        // The bounds are checked only for a positive count; a count of zero or
                        // below skips them and both loops, storing nothing. A count of 12 needs
                        // two bytes, characters 5-8, so a frame of at least nine bytes.
                        if (len > 0 && (index + len > MAX_VAR || 5 + ((len + 7) / 8) * 2 > s.Length))
                        {
                            rc = enDecRC.DECODE_ERROR;
                            break;
                        }
                        while (l < len) // 8 bits data repesented by two humber in 0-F range (0-15)
                        {
                            v = AsciiHex(s[m + 5], s[m + 6]);
                            _Db.sh_digitali[((indexBits - 1) / 8) + 1] = v;
                            _Db.bool_digitali[((indexBits - 1) / 8) + 1] = true;
                            l += 8; m += 2; indexBits += 8;
                        }
                        // Restarting at character 5 makes the bit loop reread the same bytes; mask
                        // 0 makes it fetch a new byte every eight bits.
                        m = 0; l = 0;
                        b = 0; mask = 0;
                        for (i = 0; i < len; i++)
                        {
                            if (mask == 0)
                            {
                                mask = 1;
                                b = AsciiHex(s[m + 5], s[m + 6]);
                                m += 2;
                            }
                            v = (short)(((b & mask) == mask) ? 1 : 0);

                            _Db.sh_digitali_bit[index] = v;
                            _Db.bool_digitali_bit[index++] = true;
                            mask = (byte)(mask << 1);
                        }
                    }
                    break;
                 case 'U': //STATO DI UN GRUPPO DI VARIABILI INTERE = = N8(WORD2) XXXX CKSM 
                    // Byte 4 counts values of four hex characters each from byte 5 on, stored at
                    // index, index+1 and so on: index 10 with count 3 reads characters 5-8, 9-12
                    // and 13-16 into slots 10-12 and needs at least 17 bytes. A count of zero or
                    // below stores nothing.
                    if (len > 0 && (index + len > MAX_VAR || 5 + len * 4 > s.Length))
                    {
                        rc = enDecRC.DECODE_ERROR;
                        break;
                    }
                    for (int j = 0; j < (len); j++)
                    {
                        v = (short)AsciiHex(s, (j * 4) + 5, 4);
                        _Db.sh_interi[index] = v;
                        _Db.bool_interi[index++] = true;
                    }
                    break;
                // Same layout and checks as 'U', stored in the analog table instead.
                case 'S':  //STATO DI UN GRUPPO DI VARIABILI ANALOGICHE = = N8(WORD4) XXXX CKSM
                    if (len > 0 && (index + len > MAX_VAR || 5 + len * 4 > s.Length))
                    {
                        rc = enDecRC.DECODE_ERROR;
                        break;
                    }
                    for (int j = 0; j < (len); j++)
                    {
                        v = (short)(AsciiHex(s, (j * 4) + 5, 4));
                        _Db.sh_analogici[index] = v;
                        _Db.bool_analogici[index++] = true;
                    }
                    break;
                // Bytes 3 and 4 give the machine and version numbers as offsets from '0'; Rdvalue
                // returns them through TIPO_M and TIPO_V, which share one flag.
                case 'V':  //CONFIGURAZIONE DEL TIPO DI PERIFERICA = 
                    _Db.sh_macchina = (short)((s[3] & 0xff) - '0');
                    _Db.sh_versione = (short)(s[4] - '0');
                    _Db.bool_ver_mac = true;
                    break;
                case 'K':  //Stato 4 ingressi+4 uscite
                    // Bytes 3-10 must all be uppercase hex. They form four bytes: the first goes
                    // to digital slot 6, the second to integer slot 8, and the last two are merged
                    // into digital slots 4 and 5 with the masks below.
                    if (s.Length < 11)
                    {
                        rc = enDecRC.DECODE_ERROR;
                        break;
                    }
                    rc = enDecRC.DECODE_OK;
                    for (int i = 3; i <= 10; i++)
                    {
                        if (AsciiIsValid(s[i]) == false)
                        {
                            rc = enDecRC.DECODE_ERROR;
                            break;
                        }
                    }
                    if (rc == enDecRC.DECODE_OK)
                    {
                        v = AsciiHex(s[3], s[4]);
                        _Db.sh_digitali[6] = v;
                        v = AsciiHex(s[5], s[6]);
                        _Db.sh_interi[8] = v;
                        v = AsciiHex(s[7], s[8]);
                        // Keeps bits 0-2 of the stored byte and takes bits 3-7 from the new value.
                        _Db.sh_digitali[4] = (short)((_Db.sh_digitali[4] & 0x07) | (v & 0xF8));
                        v = AsciiHex(s[9], s[10]);
                        // Keeps bits 5-6 of the stored byte and takes the other bits from the new
                        // value.
                        _Db.sh_digitali[5] = (short)((_Db.sh_digitali[5] & 0x60) | (v & 0x9F));
                    }
                    break;
                case '#':
                    {
                        // Byte 3 is a sub-code that must be one of the listed characters; it
                        // selects nothing further, as every accepted sub-code stores the same four
                        // bytes from characters 4-11 that 'K' takes from 3-10. The frame needs at
                        // least 17 bytes and characters 4-16 must be hex, except 12.
                        if (s.Length < 17)
                        {
                            rc = enDecRC.DECODE_ERROR;
                            break;
                        }
                        c = (char)s[3];
                        switch (c)
                        {
                            case '+':
                            case '-':
                            case '@':
                            case 'D':
                            case 'F':
                            case 'I':
                            case 'M':
                            case 'N':
                            case 'P':
                            case 'S':
                                break;
                            default:
                                rc = enDecRC.DECODE_ERROR;
                                break;
                        }
                        // An unknown sub-code has set the error, which skips the check and the store.
                        for (int i = 4; (i <= 16) && (rc == enDecRC.DECODE_OK); i++)
                        {
                            if (i == 12)
                                continue; //skip non ha senso il check su questo char, parte variabile random

                            if (AsciiIsValid(s[i]) == false)
                            {
                                rc = enDecRC.DECODE_ERROR;
                            }
                        }
                        if (rc == enDecRC.DECODE_OK)
                        {
                            v = AsciiHex(s[4], s[5]);
                            _Db.sh_digitali[6] = v;
                            v = AsciiHex(s[6], s[7]);
                            _Db.sh_interi[8] = v;
                            v = AsciiHex(s[8], s[9]);
                            _Db.sh_digitali[4] = (short)((_Db.sh_digitali[4] & 0x07) | (v & 0xF8));
                            v = AsciiHex(s[10], s[11]);
                            _Db.sh_digitali[5] = (short)((_Db.sh_digitali[5] & 0x60) | (v & 0x9F));
                        }
                    }
                    break;
                // These commands decode as DECODE_OK and store nothing.
                case 'C':  //SET MEMORIZZAZIONE SET (1024Byte)
                    break;
                case 'E':  //SET MEMORIZZAZIONE SET NUM PARAMETRI (1024Byte)
                    break;
                case 'F':  //SET MEMORIZZAZIONE SET R/W 10Par
                    break;
                case 'H':  //SET MEMORIZZAZIONE SET EEPROM(1024Byte)
                    break;
                case 'J':  //SET MEMORIZZAZIONE SET NUM PARAMETRI (1024Byte)
                    break;
                case 'T':  //TEMPO TASTIERINO
                    break;
            }
            return rc;
        }
        //2020-06-11: workaround if echo is lost, it will try to skip extraneous characters till a valid echo is received
        // sentMsg is the request, rxBuffer the received data, rxCnt is the number of received byte as INPUT and the number of discarded ones as RESULT
        // the result is true if a full correct echo has been received, otherwise the caller should call again with the same parameter untill the result is true
        private bool TestForEcho(byte[] sentMsg, ref byte[] rxBuffer, ref int rxCnt)
        {
            // Each pass looks for the first copy of the request's first byte anywhere in rxBuffer;
            // if there is none, everything received is dropped. A mismatch drops the bytes before
            // the mismatching one and the search starts again. For STX requests the checksum has
            // already been appended, so those two characters must echo too.
            while (rxCnt > 0)
            {
                var pos = Array.IndexOf(rxBuffer, sentMsg[0]);
                if (pos < 0)
                {
                    rxCnt = 0;
                    break;
                }

                int i = 0;
                int j = pos;
                for (; i < sentMsg.Length && j < rxCnt; i++, j++)
                {
                    if (sentMsg[i] != rxBuffer[j]) // not equal, start again at a different position
                    {
                        Array.Copy(rxBuffer, j, rxBuffer, 0, rxCnt - j);
                        rxCnt -= j;
                        break;
                    }
                }
                // After a full match the echo and everything before it leave the buffer, and rxCnt
                // becomes the number of bytes that followed the echo, which the caller then scans
                // for the reply. Example: a 9-byte echo at 0 with rxCnt 12 leaves 3 bytes.
                if (i >= sentMsg.Length)
                {
                    Array.Copy(rxBuffer, j, rxBuffer, 0, rxCnt - j);
                    rxCnt -= j;
                    return true;
                }
                // A partial match that reaches the end of the received bytes leaves the buffer
                // untouched, so the next call, after more bytes arrive, tries the same position
                // again.
                if (j >= rxCnt) break;
            }
            return false; // still not found, maybe next time (at subsequent call)
        }
        #endregion

        #region Protected functions
        /// <summary>
        /// Opens at the given rate with 8 data bits, no parity, two stop bits, no handshake and a
        /// 100 ms read timeout. A call while a handle is held returns COM_ALREADY_OPEN and keeps
        /// it. Any exception while configuring or opening closes and drops the handle and is
        /// reported as OPEN_SER_NO485DRV.
        /// </summary>
        protected enOpenRC OpenSerPort(string portName, int baudRate = 4800)
        {
            if (_SerialPortHandle != null) return enOpenRC.COM_ALREADY_OPEN;

            try
            {
                _SerialPortHandle = new USBSerialPort();
                _SerialPortHandle.PortName = portName;
                _SerialPortHandle.BaudRate = baudRate;
                _SerialPortHandle.Parity = Parity.None;
                _SerialPortHandle.DataBits = 8;
                _SerialPortHandle.StopBits = StopBits.Two;
                _SerialPortHandle.Handshake = Handshake.None;
                _SerialPortHandle.ReadTimeout = 100;

                _SerialPortHandle.Open();
                return enOpenRC.OPEN_SER_OK;
            }
            catch
            {
                CloseSerPort();
                return enOpenRC.OPEN_SER_NO485DRV;
            }
        }
        protected void CloseSerPort()
        {
            // A null handle makes this a no-op; setting it null afterwards lets IsOpen report
            // false and OpenSerPort open again.
            if (_SerialPortHandle != null)
            {
                _SerialPortHandle.Close();
                _SerialPortHandle.ClearRtsControlToggle(); // disable DTR and RTS for USB adapter (ic override them on close)
                _SerialPortHandle = null;
            }
        }
        protected enOpenRC OpenSerPortSlave(string portName, int baudRate = 4800)
        {
            // Same settings as OpenSerPort; the one handle also serves ReceiveCarel.
            return OpenSerPort(portName, baudRate);
        }
        protected enSendRC SendCarel(byte[] msgToBeSend, ref byte[] msgReceived, int Timeout, int MaxRetry,
            int iPacketTimeout = 0, bool arbitraryPacket = false, bool decodeGCommandResponse = false)
        {
            // Sends one request and waits for its answer, for up to MaxRetry+1 attempts: MaxRetry
            // 2 gives attempts 1-3, 0 gives one. Timeout is in milliseconds per attempt, counted
            // after the write and the optional iPacketTimeout pause. msgReceived gets the bytes of
            // the last attempt, on failure as well. The checksum is appended to the parameter
            // variable, so the caller's array keeps its length.
            enSendRC rc;
            bool isAck;
            // needCheckSum: wait for a reply at all; needAck, skipAck and needCk: a lone ACK, NULL
            // or NACK byte ends the wait; repCaduto: answer a framed reply with ACK or NACK.
            bool needCheckSum, needAck, needCk, skipAck, repCaduto;
            int retryCounter = 0;
            byte[] rxAskBuffer = new byte[BUFF_SIZE];
            byte[] rxRispostaFrame = new byte[BUFF_SIZE];
            needCheckSum = false; needAck = false; needCk = false; skipAck = false; repCaduto = true;
            int rxCnt = 0;

            if (_SerialPortHandle == null || _SerialPortHandle.IsOpen == false) return (enSendRC.SEND_CAR_ERROR);

            if (arbitraryPacket == false)
            {
                switch (msgToBeSend[0])
                {
                    // STX requests need at least four bytes ending in ETX. 'V' and 'C' commands
                    // are written without waiting for anything. '?' and 'G' accept only a framed
                    // reply and send nothing back; any other command also accepts a lone ACK or
                    // NACK and answers a framed reply.
                    case C_STX:
                        if (msgToBeSend.Length < 4) return enSendRC.SEND_CAR_ERROR1;
                        if (msgToBeSend[msgToBeSend.Length - 1] != C_ETX) return enSendRC.SEND_CAR_ERROR2;
                        AddCheckSum(ref msgToBeSend);
                        if (msgToBeSend[2] != 'V' && msgToBeSend[2] != 'C') // per Config non usare checksum
                        {
                            needCheckSum = true;
                            if (msgToBeSend[2] != '?' && msgToBeSend[2] != 'G')
                            {
                                needAck = true; needCk = true;
                            }
                            else
                            {
                                repCaduto = false;
                            }
                        }
                        break;
                    // An ENQ poll is exactly two bytes and gets no checksum; it accepts a framed
                    // reply or a lone NULL, and a framed reply is answered since repCaduto stays
                    // true.
                    case C_ENQ:
                        if (msgToBeSend.Length != 2) return enSendRC.SEND_CAR_ERROR1;
                        needCheckSum = true; skipAck = true;
                        break;
                    case C_NULL:
                        if (msgToBeSend.Length != 0) return enSendRC.SEND_CAR_ERROR1;
                        break;
                    // A lone ACK or NACK is written once and no reply is awaited, since
                    // needCheckSum stays false.
                    case C_ACK:
                        if (msgToBeSend.Length != 1) return enSendRC.SEND_CAR_ERROR1;
                        break;
                    case C_NACK:
                        if (msgToBeSend.Length != 1) return enSendRC.SEND_CAR_ERROR1;
                        break;
                    default: return enSendRC.SEND_CAR_ERROR3;
                }
            }
            else //case of arbitraryPacket = true, like for G protocol download code
            {
                // An arbitrary packet is written as given, without framing checks or checksum;
                // every reply form is accepted and a framed reply is answered.
                needCheckSum = true; skipAck = true; needAck = true; needCk = true; repCaduto = true;
            }

            do //retry loop
            {
                // A frame found on an earlier pass cut the buffer to its size.
                Array.Resize(ref rxAskBuffer, BUFF_SIZE);
                // Each attempt starts from empty buffers on both sides, so bytes left over from a
                // failed attempt cannot be mistaken for this attempt's echo or reply.
                Array.Clear(rxAskBuffer, 0, rxAskBuffer.Length);
                rxCnt = 0;
                rc = enSendRC.SEND_CAR_OK;
                isAck = false;
                retryCounter++;
                _SerialPortHandle.DiscardInBuffer();   //pulisce buffer di input
                _SerialPortHandle.DiscardOutBuffer();   //pulisce buffer di output

                if (msgToBeSend.Length > 0) //funziona con C_ENQ e C_STX
                {
                    try
                    {
                        _SerialPortHandle.Write(msgToBeSend, 0, msgToBeSend.Length); //write non acquisendo lock!! quashhhhh!!!!!
                    }
                    catch // attendo 50 ms e riprovo
                    {
                        Thread.Sleep(50);
                        rc = enSendRC.SEND_CAR_ERROR6;
                        // In a do-while, continue jumps to the loop condition, so a failed write
                        // uses up one attempt.
                        continue;
                    }
                }
                if (iPacketTimeout > 0)
                {
                    Thread.Sleep(iPacketTimeout);
                }

                //gestione receive
                DateTime t1, t2;
                TimeSpan t;
                // The Timeout clock starts only after the write and the optional pause.
                t1 = DateTime.Now;
                bool echoReceived = false;
                // Without an echo the first bytes read already belong to the reply.
                if (HaveEcho == false)
                    echoReceived = true;

                if (needCheckSum)
                {
                    do
                    {
                        t2 = DateTime.Now;
                        if (_SerialPortHandle.BytesToRead > 0)
                        {
                            // Appends to what this attempt has already read, limited to the space
                            // left in the buffer.
                            var readed = _SerialPortHandle.Read(rxAskBuffer, rxCnt, rxAskBuffer.Length - rxCnt);
                            if (readed > 0)
                            {
                                rxCnt += readed;

                                if (echoReceived == false)
                                {
                                    // Until the whole echo is found the bytes are not scanned for
                                    // a reply; continue goes straight to the loop condition,
                                    // skipping the timeout check on that pass.
                                    if (TestForEcho(msgToBeSend, ref rxAskBuffer, ref rxCnt))
                                        echoReceived = true;
                                    else
                                        continue;
                                }

                                // A reply is complete once the first ETX lies after the STX and
                                // both checksum characters have arrived; the frame is then moved
                                // to the front and the buffer cut to its length, so CheckSum and
                                // DecodeMessageEx see the frame alone. Until then the loop keeps
                                // reading.
                                var sp = Array.IndexOf(rxAskBuffer, C_STX);
                                if (sp >= 0 && sp < rxCnt)
                                {
                                    var endPos = Array.IndexOf(rxAskBuffer, C_ETX);
                                    if (endPos > sp && endPos < rxCnt && endPos + 2 < rxCnt && endPos + 2 < rxAskBuffer.Length)
                                    {  //primo frame completo di CSKM
                                        Array.Copy(rxAskBuffer, sp, rxAskBuffer, 0, endPos - sp + 1 + 2);
                                        Array.Resize(ref rxAskBuffer, endPos - sp + 1 + 2);
                                        isAck = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    // With no STX received, leading bytes are dropped one by one
                                    // until a lone byte the flags accept is at the front.
                                    while (rxCnt > 0)
                                    {
                                        if ((rxAskBuffer[0] == C_ACK && needAck) ||
                                            (rxAskBuffer[0] == C_NULL && skipAck) ||
                                            (rxAskBuffer[0] == C_NACK && needCk))
                                        {
                                            isAck = true;
                                            break;
                                        }
                                        // skip character and start search again
                                        Array.Copy(rxAskBuffer, 1, rxAskBuffer, 0, rxCnt - 1);
                                        rxCnt -= 1;
                                    }
                                }
                            }
                        }
                        if (isAck == false)
                        {
                            t = t2 - t1;
                            // isAck is set here only to leave the wait; rc carries ERROR13, which
                            // skips the checks below and fails the attempt.
                            if (t.TotalMilliseconds > Timeout && isAck == false)
                            {
                                isAck = true;
                                rc = enSendRC.SEND_CAR_ERROR13;
                                break;
                            }
                            // Polls every 10 ms while nothing complete has arrived.
                            Thread.Sleep(10);
                        }
                    }
                    while (isAck == false);
                }
                else
                    isAck = true;

                if (rc == enSendRC.SEND_CAR_OK)
                {
                    // An accepted lone ACK or NULL is a success and gets no answer.
                    if ((rxAskBuffer[0] == C_ACK && needAck) ||
                        (rxAskBuffer[0] == C_NULL && skipAck))
                    {
                        // ok
                    }
                    else if (needCheckSum)
                    {
                        // A lone NACK fails the attempt with ERROR9 and leads to a retry.
                        if (rxAskBuffer[0] == C_NACK && needCk)
                        {
                            isAck = false;
                            rc = enSendRC.SEND_CAR_ERROR9;
                        }
                        else
                        {
                            // Any other first byte starts a framed reply; a bad checksum fails
                            // with ERROR10 and is still answered with NACK below when repCaduto is
                            // set.
                            if (CheckSum(rxAskBuffer) != enCksRC.CHECK_OK)
                            {
                                isAck = false;
                                rc = enSendRC.SEND_CAR_ERROR10;
                            }
                            else
                            {
                                lock (_LockObject)
                                {
                                    // Passing a non-null array lets a 'G' reply decode as
                                    // DECODE_RDRAM; the decoded data is discarded and the whole
                                    // frame is returned in msgReceived instead.
                                    if (decodeGCommandResponse)
                                    {
                                        char[] trash = new char[1];
                                        var trash4Len = 0;
                                        var dRC = DecodeMessageEx(ref trash, ref trash4Len, rxAskBuffer);
                                        if (dRC != enDecRC.DECODE_OK)
                                        {
                                            if (dRC == enDecRC.DECODE_RDRAM)
                                            {
                                                msgReceived = rxAskBuffer;
                                                // Returning here skips the answer byte, the retry
                                                // condition and the offline bookkeeping below; the
                                                // lock is released on return.
                                                return enSendRC.SEND_CAR_OK;
                                            }
                                            else
                                            {
                                                isAck = false;
                                                rc = enSendRC.SEND_CAR_ERROR11;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (DecodeMessageEx(rxAskBuffer) != enDecRC.DECODE_OK)
                                        {
                                            isAck = false;
                                            rc = enSendRC.SEND_CAR_ERROR11;
                                        }
                                    }
                                }
                            }
                            if (repCaduto) //Invia risposta con indicazione ack/nack
                            {
                                // NACK after a failed checksum or decode, ACK after a good one;
                                // after a NACK isAck stays false, so the attempt is retried.
                                rxRispostaFrame[0] = (isAck == false) ? C_NACK : C_ACK;
                                try
                                {
                                    _SerialPortHandle.Write(rxRispostaFrame, 0, 1);
                                }
                                catch
                                {
                                    isAck = false;
                                    rc = enSendRC.SEND_CAR_ERROR12;
                                    // A failed write of the answer byte fails the attempt with
                                    // ERROR12 and retries.
                                    continue;
                                }
                                if (rc != enSendRC.SEND_CAR_OK)  //BIG error
                                {
                                    isAck = false;
                                }
                            } //fine invio risposta
                        }
                    }
                }
                else
                    isAck = false;
            }
            while ((isAck == false) && retryCounter <= MaxRetry); //fine retry loop

            // After a frame, rxAskBuffer holds just the frame and rxCnt is at least its length, so
            // the minimum copies exactly the frame: an 11-byte frame with rxCnt 14 yields 11
            // bytes. After a lone ACK or NULL every remaining byte is copied, that byte first;
            // with nothing awaited the result is empty.
            var receivedCount = Math.Min(rxCnt, rxAskBuffer.Length);
            msgReceived = new byte[receivedCount];
            Array.Copy(rxAskBuffer, 0, msgReceived, 0, receivedCount);
            lock (_LockObject)
            {
                // Each failed call, however many attempts it made, adds one to sh_error, and a
                // timeout also adds one to sh_frame_error. sh_cnt_offline climbs to
                // MAX_CNT_OFFLINE+1 and the next failure sets bool_offline: from 0, failures one
                // to five raise it to 5 and the sixth marks the peripheral offline. A success
                // clears the flag, sh_cnt_offline and sh_frame_error, not sh_error.
                if (rc != enSendRC.SEND_CAR_OK)
                {
                    if (rc == enSendRC.SEND_CAR_ERROR13)
                    {
                        _Db.sh_frame_error++;
                    }
                    _Db.sh_error++;
                    if (_Db.sh_cnt_offline <= MAX_CNT_OFFLINE)
                    {
                        _Db.sh_cnt_offline++;
                    }
                    else _Db.bool_offline = true; //periferica offline dopo MAX_CNT_OFFLINE errori sullo stesso comando
                }
                else
                {
                    _Db.bool_offline = false;
                    _Db.sh_cnt_offline = 0;
                    _Db.sh_frame_error = 0;
                }
            }
            return rc;
        }
        protected enRecRC ReceiveCarel(out byte[] rxMsg)
        {
            // Returns at most one message per call: a checksummed STX...ETX frame or a two-byte
            // ENQ poll. Each call makes one read after the bytes kept from earlier calls, so the
            // caller calls repeatedly; RECE_ERROR7 means nothing complete or valid yet, or a read
            // that returned nothing or threw.
            rxMsg = null;
            if (_SerialPortHandle == null || _SerialPortHandle.IsOpen == false) return (enRecRC.RECE_ERROR);

            int br = 0;
            try
            {
                br = _SerialPortHandle.Read(_rxBuffer, _rxBufferCount, _rxBuffer.Length - _rxBufferCount);
            }
            catch (Exception ex)
            {
                _LastSerialError = ex.Message;
                br = 0;
            }

            if (br == 0)
                return enRecRC.RECE_ERROR7;

            _rxBufferCount += br;

            // Frames take priority: ENQ is looked for only when no STX byte is present.
            var sp = Array.IndexOf(_rxBuffer, C_STX);
            if (sp >= 0)   //Find STX
            {
                var endPos = Array.IndexOf(_rxBuffer, C_ETX);
                if (endPos > sp && endPos < _rxBufferCount && endPos + 2 < _rxBufferCount)
                {  //primo frame completo di CSKM
                    rxMsg = new byte[endPos - sp + 3];
                    Array.Copy(_rxBuffer, sp, rxMsg, 0, rxMsg.Length);
                    // The frame leaves the buffer with the bytes before it, whatever its checksum,
                    // and parsing continues with what remains.
                    var consumed = endPos + 3;
                    Array.Copy(_rxBuffer, consumed, _rxBuffer, 0, _rxBufferCount - consumed);
                    _rxBufferCount -= consumed;
                    // A frame with a bad checksum is still returned in rxMsg, but with
                    // RECE_ERROR7.
                    if (CheckSum(rxMsg) == enCksRC.CHECK_OK)
                    {
                        return enRecRC.RECE_OK;
                    }
                }
            }
            else
            {
                sp = Array.IndexOf(_rxBuffer, C_ENQ);
                if (sp >= 0)
                {
                    // The ENQ and the byte after it are returned as they are; an ENQ that is the
                    // last byte received waits for the next call.
                    if ((sp + 1) < _rxBufferCount)  //per il momento non ho indicazioni di qualche possibile forma parziale di read
                    {
                        rxMsg = new byte[2];
                        rxMsg[0] = _rxBuffer[sp];
                        rxMsg[1] = _rxBuffer[sp + 1];
                        // The pair leaves the buffer with the bytes before it; the rest moves to the
                        // front.
                        Array.Copy(_rxBuffer, sp + 2, _rxBuffer, 0, _rxBufferCount - sp - 2);
                        _rxBufferCount -= sp + 2;
                        return enRecRC.RECE_OK;
                    }
                }
                else
                {
                    // With neither STX nor ENQ present, every buffered byte is discarded.
                    _rxBufferCount = 0; //probabilmente sono pacchetti doppi perche' non sono riconosciuti da nessuna parte
                }
            }
            return enRecRC.RECE_ERROR7;
        }
        protected enRdvRC Rdvalue(enVar tipo, int indice, ref short Valore)
        {
            // Reads the cache only, with no serial traffic, though the port must be open. For each
            // listed type Valore gets the stored value, and the result is RDVALUE_OK_R only if a
            // decoded reply flagged the slot since ResetFlag last cleared it; reading leaves the
            // flag set. TIPO_V and TIPO_M ignore indice apart from the range check, and TIPO_E
            // returns the failed-call count, always as OK_NR.
            enRdvRC rc = enRdvRC.RDVALUE_OK_NR;
            if (_SerialPortHandle == null || _SerialPortHandle.IsOpen == false) return (enRdvRC.RDVALUE_ERROR2);
            if (indice >= MAX_VAR)
                return enRdvRC.RDVALUE_ERROR5;

            lock (_LockObject)
            {
                switch (tipo)
                {
                    case enVar.TIPO_I:
                        Valore = _Db.sh_interi[indice];
                        if (_Db.bool_interi[indice])
                        {
                            rc = enRdvRC.RDVALUE_OK_R;
                        }
                        break;
                    case enVar.TIPO_A:
                        Valore = _Db.sh_analogici[indice];
                        if (_Db.bool_analogici[indice])
                        {
                            rc = enRdvRC.RDVALUE_OK_R;
                        }
                        break;
                    case enVar.TIPO_D:
                        Valore = _Db.sh_digitali[indice];
                        if (_Db.bool_digitali[indice])
                        {
                            rc = enRdvRC.RDVALUE_OK_R;
                        }
                        break;
                    case enVar.TIPO_D_BIT:
                        Valore = _Db.sh_digitali_bit[indice];
                        if (_Db.bool_digitali_bit[indice])
                        {
                            rc = enRdvRC.RDVALUE_OK_R;
                        }
                        break;
                    case enVar.TIPO_V:
                        Valore = _Db.sh_versione;
                        if (_Db.bool_ver_mac)
                        {
                            rc = enRdvRC.RDVALUE_OK_R;
                        }
                        break;
                    case enVar.TIPO_M:
                        Valore = _Db.sh_macchina;
                        if (_Db.bool_ver_mac)
                        {
                            rc = enRdvRC.RDVALUE_OK_R;
                        }
                        break;
                    case enVar.TIPO_E:
                        Valore = _Db.sh_error;
                        break;
                }
            }
            return rc;
        }
        protected enRdfRC ResetFlag(enVar tipo, int indice, int numvar)
        {
            // Clears only the freshness flags of numvar slots from indice on; the values stay, so
            // Rdvalue keeps returning them as RDVALUE_OK_NR until a new reply arrives. TIPO_V and
            // TIPO_M clear their one shared flag whatever the range, and TIPO_E changes nothing.
            enRdfRC rc = enRdfRC.RFLAG_OK;
            if (_SerialPortHandle == null || _SerialPortHandle.IsOpen == false) return (enRdfRC.RFLAG_ERROR2);
            // The range must end within MAX_VAR: indice 190 with numvar 10 is accepted, 191 is not.
            if ((indice >= MAX_VAR || indice + numvar > MAX_VAR))
                return enRdfRC.RFLAG_ERROR4;

            lock (_LockObject)
            {
                switch (tipo)
                {
                    case enVar.TIPO_I:
                        for (int i = 0; i < numvar; i++)
                        {
                            _Db.bool_interi[indice + i] = false;
                        }
                        break;
                    case enVar.TIPO_A:
                        for (int i = 0; i < numvar; i++)
                        {
                            _Db.bool_analogici[indice + i] = false;
                        }
                        break;
                    case enVar.TIPO_D:
                        for (int i = 0; i < numvar; i++)
                        {
                            _Db.bool_digitali[indice + i] = false;
                        }
                        break;
                    case enVar.TIPO_D_BIT:
                        for (int i = 0; i < numvar; i++)
                        {
                            _Db.bool_digitali_bit[indice + i] = false;
                        }
                        break;
                    case enVar.TIPO_V:
                    case enVar.TIPO_M:
                        _Db.bool_ver_mac = false;
                        break;
                    case enVar.TIPO_E:
                        break;
                }
            }
            return rc;
        }
        protected enWrvRC Wrvalue(enVar Tipo, int Indice, short Valore,
          int Address, ushort Timeout, int MaxRetry)
        {
            // Address and Indice go into bytes 1 and 3 as offsets from '0'. TIPO_I and TIPO_A send
            // the value as four uppercase hex digits read unsigned: -2 becomes "FFFE", giving STX,
            // address, 'I', index, 'F','F','F','E', ETX. TIPO_D and TIPO_D_BIT both send a 'D'
            // frame with '1' for any nonzero value and '0' for zero. Other types return
            // WRVALUE_ERROR4 without sending.
            byte[] txAskBuffer = new byte[BUFF_SIZE];
            byte[] rxMsg;

            txAskBuffer[0] = C_STX;
            txAskBuffer[1] = (byte)(Address + '0');
            txAskBuffer[3] = (byte)(Indice + '0');
            switch (Tipo)
            {
                case enVar.TIPO_I:
                    txAskBuffer[2] = (byte)'I';
                    Array.Copy(UTF8Encoding.ASCII.GetBytes(((ushort)Valore).ToString("X4")), 0, txAskBuffer, 4, 4);
                    txAskBuffer[8] = C_ETX;
                    txAskBuffer[9] = 0x00;
                    // Resizing to nine bytes ends the frame at ETX and drops the zero just written
                    // at 9.
                    Array.Resize(ref txAskBuffer, 9);
                    break;
                case enVar.TIPO_A:
                    txAskBuffer[2] = (byte)'A';
                    Array.Copy(UTF8Encoding.ASCII.GetBytes(((ushort)Valore).ToString("X4")), 0, txAskBuffer, 4, 4);
                    txAskBuffer[8] = C_ETX;
                    txAskBuffer[9] = 0x00;
                    Array.Resize(ref txAskBuffer, 9);
                    break;
                case enVar.TIPO_D:
                case enVar.TIPO_D_BIT:
                    txAskBuffer[2] = (byte)'D';
                    txAskBuffer[4] = (Valore != 0) ? (byte)'1' : (byte)'0';
                    txAskBuffer[5] = C_ETX;
                    Array.Resize(ref txAskBuffer, 6);
                    break;
                default: return enWrvRC.WRVALUE_ERROR4;
            }
            rxMsg = null;
            // SendCarel appends the checksum, and as 'I', 'A' and 'D' are neither '?' nor 'G', a
            // lone ACK or NACK ends the wait. The cast keeps the numeric code, so results map to
            // the enWrvRC members of equal value and a timeout arrives as 25.
            return (enWrvRC)SendCarel(txAskBuffer, ref rxMsg, Timeout, MaxRetry);
        }
        protected void ResetRx()
        {
            // Drops any partial message ReceiveCarel is holding; the bytes stay in _rxBuffer but
            // are no longer counted.
            _rxBufferCount = 0;
        }
        #endregion

        #region Public members

        /// <summary>
        /// Selects the table Rdvalue, ResetFlag and Wrvalue work on; MAXTIPO has the same value, 6,
        /// as TIPO_E.
        /// </summary>
        public enum enVar
        {
            TIPO_I,
            TIPO_A,
            TIPO_D,
            TIPO_D_BIT,
            TIPO_V,
            TIPO_M,
            TIPO_E,
            MAXTIPO = 6
        };
        public enum enOpenRC
        {
            OPEN_SER_OK = 0,
            COM_ALREADY_OPEN = 5,
            OPEN_SER_ERROR = 10,// C_ERR_OPEN_SER
            OPEN_SER_ERROR1 = 11,	//mancano helper dei serial port !! non c'e' addentrata per la classe (chiave fisica)
            OPEN_SER_ERROR2 = 12,
            OPEN_SER_ERROR3 = 13,
            OPEN_SER_ERROR4 = 14,
            OPEN_SER_ERROR5 = 15,
            OPEN_SER_ERROR6 = 16,
            OPEN_SER_ERROR7 = 17,
            OPEN_SER_ERROR8 = 18,	//Parametro funzione OpenSerG errato
            OPEN_SER_NO485DRV = 19,//CarelSerialPort->create_handle() ritorna false; no drivers 485
            OPEN_SER_ERROR10 = 20,
            OPEN_SER_485CONV_FAIL = 180,   //Configurazione convertitore USB/485 Fallita !!!
            OPEN_SER_232CONV_FAIL = 185   //Configurazione convertitore USB/232 Fallita !!!
        };
        public enum enRdvRC
        {
            RDVALUE_OK_NR = 0,//letta non aggiornata
            RDVALUE_OK_R = 1,//letta aggiornata
            RDVALUE_ERROR2 = 2,//Seriale SPU non aperta
            RDVALUE_ERROR3 = 3,//Lettura non valida
            RDVALUE_ERROR4 = 4,//Tipo var non valido
            RDVALUE_ERROR5 = 5,//Indice variabile non valido
        };
        public enum enRdfRC
        {
            RFLAG_OK = 0,
            RFLAG_ERROR1 = 1,//Typo varibile non gestito
            RFLAG_ERROR2 = 2,//Seriale Spu non aperta
            RFLAG_ERROR3 = 3,//reset Typo non gestito
            RFLAG_ERROR4 = 4,//indice >> MAX_VAR
        };
        public enum enCksRC
        {
            CHECK_OK = 0,
            CHECK_ERR0R = 10,//frame troppo corto
            CHECK_ERROR1 = 11,//checksum errato
        };
        public enum enDecRC
        {
            DECODE_OK = 0,
            DECODE_ERROR = 10,
            DECODE_RDRAM = 20 //after a command RDRAM a response is returned as an hex string (not ascii), format: STX?GNXXLLDATA CHK
        };
        public enum enRecRC
        {
            RECE_OK = 0,
            RECE_ERROR = 10,//codice errore ritornato
            RECE_ERROR1 = 11,//risposta receive non valida
            RECE_ERROR2 = 12,//seriale non aperta
            RECE_ERROR3 = 13,//timeout ricezione
            RECE_ERROR4 = 14,//seriale occupata da altro processo
            RECE_ERROR5 = 15,
            RECE_ERROR6 = 16,
            RECE_ERROR7 = 17,
        };
        public enum enSendRC
        {
            SEND_CAR_OK = 0,
            SEND_CAR_ERROR = 10,//codice errore ritornato
            SEND_CAR_ERROR1 = 11,//Lunghezza msg e' Nulla
            SEND_CAR_ERROR2 = 12,//C_ETX
            SEND_CAR_ERROR3 = 13,
            SEND_CAR_ERROR4 = 14,//Seriale non aperta.
            SEND_CAR_ERROR5 = 15,//Seriale occupata da altro processo.
            SEND_CAR_ERROR6 = 16,//errore di trasmissione riprovare.
            SEND_CAR_ERROR7 = 17,//mancata risposta perifierica
            SEND_CAR_ERROR8 = 18,//Comunicazione seriale cade interrotta da altro processo.
            SEND_CAR_ERROR9 = 19,//C_NACK
            SEND_CAR_ERROR10 = 20,//Controllo checksum non valido
            SEND_CAR_ERROR11 = 21,//risposta dato non valida
            SEND_CAR_ERROR12 = 22,
            SEND_CAR_EX_ERROR = 23,//Attenzione, si ha risposta della periferica errata
            SEND_CAR_EX_ERROR1 = 24,//Attenzione, mancata risposta dalla periferica per piu' di 10 volte
            SEND_CAR_ERROR13 = 25,//Errore nella ricezione delle risposte dalla periferica
        };
        /// <summary>
        /// Carries enSendRC's values 0 and 10-24 so Wrvalue can cast SendCarel's result, plus
        /// WRVALUE_ERROR4 for a type it cannot write.
        /// </summary>
        public enum enWrvRC
        {
            SEND_CAR_OK = 0,
            WRVALUE_ERROR4 = 4, // tipo variabile non valido
            SEND_CAR_ERROR = 10,//codice errore ritornato
            SEND_CAR_ERROR1 = 11,//Lunghezza msg e' Nulla
            SEND_CAR_ERROR2 = 12,//C_ETX
            SEND_CAR_ERROR3 = 13,
            SEND_CAR_ERROR4 = 14,//Seriale non aperta.
            SEND_CAR_ERROR5 = 15,//Seriale occupata da altro processo.
            SEND_CAR_ERROR6 = 16,//errore di trasmissione riprovare.
            SEND_CAR_ERROR7 = 17,//mancata risposta perifierica
            SEND_CAR_ERROR8 = 18,//Comunicazione seriale cade interrotta da altro processo.
            SEND_CAR_ERROR9 = 19,//C_NACK
            SEND_CAR_ERROR10 = 20,//Controllo checksum non valido
            SEND_CAR_ERROR11 = 21,
            SEND_CAR_ERROR12 = 22,
            SEND_CAR_EX_ERROR = 23,//Attenzione, si ha risposta della periferica errata
            SEND_CAR_EX_ERROR1 = 24,//Attenzione, mancata risposta dalla periferica per piu' di 10 volte
        };

        /// <summary>
        /// One value table and one flag table per kind, each MAX_VAR long, plus version, machine
        /// and error counters. Digital values are kept twice: as bytes in sh_digitali, where bits
        /// 1-8 fill slot 1, and as single bits in sh_digitali_bit.
        /// </summary>
        public class BD_CAREL
        {
            public short[] sh_interi;
            public short[] sh_analogici;
            public short[] sh_digitali;
            public short[] sh_digitali_bit;
            public bool[] bool_interi;
            public bool[] bool_analogici;
            public bool[] bool_digitali;
            public bool[] bool_digitali_bit;
            public short sh_versione;
            public short sh_macchina;
            public bool bool_ver_mac;
            public short sh_frame_error;
            public short sh_error;
            public bool bool_offline;
            public short sh_cnt_offline;
            public bool bool_slave_dead;
            public BD_CAREL()
            {
                // A new cache ends in Reset, so it starts marked offline until a SendCarel call
                // succeeds.
                sh_interi = new short[MAX_VAR];
                sh_analogici = new short[MAX_VAR];
                sh_digitali = new short[MAX_VAR];
                sh_digitali_bit = new short[MAX_VAR];
                bool_interi = new bool[MAX_VAR];
                bool_analogici = new bool[MAX_VAR];
                bool_digitali = new bool[MAX_VAR];
                bool_digitali_bit = new bool[MAX_VAR];
                sh_versione = 0;
                sh_macchina = 0;
                bool_ver_mac = false;
                sh_frame_error = 0;
                sh_error = 0;
                bool_offline = false;
                sh_cnt_offline = 0;
                bool_slave_dead = false;
                Reset();
            }
            public BD_CAREL(BD_CAREL src)
            {
                // Each array is copied with ToArray, so later changes to either instance do not
                // show in the other.
                sh_interi = src.sh_interi.ToArray();
                sh_analogici = src.sh_analogici.ToArray();
                sh_digitali = src.sh_digitali.ToArray();
                sh_digitali_bit = src.sh_digitali_bit.ToArray();
                bool_interi = src.bool_interi.ToArray();
                bool_analogici = src.bool_analogici.ToArray();
                bool_digitali = src.bool_digitali.ToArray();
                bool_digitali_bit = src.bool_digitali_bit.ToArray();
                sh_versione = src.sh_versione;
                sh_macchina = src.sh_macchina;
                bool_ver_mac = src.bool_ver_mac;
                sh_frame_error = src.sh_frame_error;
                sh_error = src.sh_error;
                bool_offline = src.bool_offline;
                sh_cnt_offline = src.sh_cnt_offline;
                bool_slave_dead = src.bool_slave_dead;
            }
            public void Reset()
            {
                // Clears every value and flag, sets sh_cnt_offline to MAX_CNT_OFFLINE and leaves
                // bool_offline set until the next successful SendCarel clears it.
                for (int i = 0; i < MAX_VAR; i++)
                {
                    sh_interi[i] = 0;
                    sh_analogici[i] = 0;
                    sh_digitali[i] = 0;
                    sh_digitali_bit[i] = 0;
                    bool_interi[i] = false;
                    bool_analogici[i] = false;
                    bool_digitali[i] = false;
                    bool_digitali_bit[i] = false;
                }
                sh_versione = 0;
                sh_macchina = 0;
                bool_ver_mac = false;
                sh_error = 0;
                bool_offline = true;
                sh_cnt_offline = MAX_CNT_OFFLINE;
                bool_slave_dead = false;
                sh_frame_error = 0;
            }
        }
        #endregion

        public bool IsOpen
        {
            get
            {
                // False while no handle exists, as after CloseSerPort or a failed OpenSerPort.
                if (_SerialPortHandle == null) return false;
                return _SerialPortHandle.IsOpen;
            }
        }
        /// <summary>
        /// Read by SendCarel at the start of every attempt, so a change applies from the next
        /// attempt on.
        /// </summary>
        public bool HaveEcho { get; set; }
    }
}
