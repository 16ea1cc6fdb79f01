// Stand-in for a NorvoLix unit (an Air or a Standard comfort controller) on the far end of the
// serial line, so the program's serial jobs can run without the hardware. Written from what the
// program's serial code sends and expects: it announces itself until the host connects, echoes
// every byte as a two-wire line does, answers connect, disconnect, force and writes with ACK and
// each enquiry with one data frame of its registers (its last byte a moment later, as a slow line
// delivers a frame in pieces), and keeps the register windows the host reads.
// Started by stubs/device.sh on one end of a socat pseudo-terminal pair.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;

namespace DeviceStandIn
{
    class Program
    {
        private const byte STX = 0x02, ETX = 0x03, ENQ = 0x05, ACK = 0x06, NACK = 0x07;
        // The data frames sent in turn, one per enquiry, each from index 1: integers 1-38, analogs
        // 1-8, digitals 1-45.
        private static readonly char[] _FrameTypes = { 'U', 'S', 'B' };
        private static readonly int[] _FrameCounts = { 38, 8, 45 };
        // Signallings (integers 4-22), each different from the program's defaults for both models
        // and among the three modes the forms offer while the system code option is off.
        private static readonly short[] _Signallings = { 2, 1, 1, 2, 2, 0, 1, 2, 0, 2, 0, 2, 0, 2, 0, 2, 0, 2, 1 };

        private static short[] _Integers = new short[200];
        private static short[] _Analogs = new short[200];
        private static bool[] _Digitals = new bool[200];
        // What the host last wrote to integers 26-33 (the register pairs of windows 58 and 100).
        private static short[] _Pairs = new short[200];
        private static int[] _Counters;
        private static List<int[]> _Log;
        private static int _SinceNewest = 95;
        private static int _HighestOutdoor = 412;
        private static int _LowestIndoor = 152;
        private static int _CompressorMinutes = 93217;
        private static int _UnitMinutes = 146530;
        private static bool _Connected;
        private static int _Rotation;
        private static Random _Random = new Random();

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: DeviceStandIn <port> [air|standard]");
                return;
            }
            bool air = args.Length < 2 || args[1] != "standard";
            _Integers[1] = (short)(air ? 134 : 123);
            _Integers[2] = 21;
            _Integers[3] = 2;
            Array.Copy(_Signallings, 0, _Integers, 4, _Signallings.Length);
            // Options: extended internal fan (bit 0) and stand-by (bit 5), LAN synchronization on.
            _Integers[23] = 0x21;
            _Integers[37] = 4;
            _Integers[38] = 1;
            // Set points and sensors in tenths of a degree Celsius (digital 1, the unit, stays 0 = °C).
            short[] analogs = { 0, 260, (short)(air ? 1 : 850), 30, 80, 315, 452, 128, 243 };
            Array.Copy(analogs, _Analogs, analogs.Length);
            _Counters = air ? new[] { 12, 3, 0, 0, 0, 0, 0, 1, 0, 2, 0, 0, 0, 0, 0, 1, 4, 0, 0, 27 }
                            : new[] { 9, 2, 5, 1, 0, 1, 0, 0, 0, 3, 2, 0, 0, 0, 0, 0, 1, 0, 0, 31 };
            // The log, oldest first: code and minutes since the entry before.
            _Log = air ? new List<int[]> { new[] { 17, 1440 }, new[] { 1, 310 }, new[] { 1, 2880 }, new[] { 2, 45 },
                                           new[] { 10, 4320 }, new[] { 1, 600 }, new[] { 8, 75 } }
                       : new List<int[]> { new[] { 3, 2000 }, new[] { 1, 300 }, new[] { 6, 1500 }, new[] { 11, 90 },
                                           new[] { 1, 4000 }, new[] { 4, 720 }, new[] { 2, 55 }, new[] { 13, 1300 } };

            var port = new SerialPort(args[0], 4800, Parity.None, 8, StopBits.Two);
            port.ReadTimeout = 20;
            port.WriteTimeout = 500;
            port.Open();
            Console.WriteLine("NorvoLix {0} stand-in on {1}, model {2}, firmware {3}",
                air ? "air" : "standard", args[0], _Integers[1], _Integers[2]);

            var rx = new List<byte>();
            var buffer = new byte[256];
            DateTime lastTraffic = DateTime.Now, lastDrift = DateTime.Now;
            while (true)
            {
                int n = 0;
                try
                {
                    n = port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                }
                if (n > 0)
                {
                    // The echo goes out before any answer, as the line returns the host's own bytes.
                    Send(port, buffer, n);
                    for (int i = 0; i < n; i++)
                        rx.Add(buffer[i]);
                    Process(port, rx);
                    lastTraffic = DateTime.Now;
                }
                else if (!_Connected && (DateTime.Now - lastTraffic).TotalMilliseconds >= 100)
                {
                    Send(port, new byte[] { ENQ, (byte)'&' }, 2);
                    lastTraffic = DateTime.Now;
                }
                else if (_Connected && (DateTime.Now - lastTraffic).TotalSeconds >= 5)
                {
                    // A connected host enquires at least twice a second: one that has gone quiet
                    // (a program ended without disconnecting) loses the session.
                    _Connected = false;
                    Console.WriteLine("host silent, disconnected");
                }
                if ((DateTime.Now - lastDrift).TotalSeconds >= 3)
                {
                    for (int i = 5; i <= 8; i++)
                        _Analogs[i] = (short)Math.Max(analogs[i] - 30,
                            Math.Min(analogs[i] + 30, _Analogs[i] + _Random.Next(-2, 3)));
                    lastDrift = DateTime.Now;
                }
            }
        }

        private static void Send(SerialPort port, byte[] data, int count)
        {
            try
            {
                port.Write(data, 0, count);
            }
            catch (TimeoutException)
            {
                // Nobody reads the other end: the announcement is lost, as on an open line.
            }
        }

        private static void Process(SerialPort port, List<byte> rx)
        {
            while (rx.Count > 0)
            {
                if (rx[0] == ENQ)
                {
                    if (rx.Count < 2) return;
                    if (rx[1] == '1')
                    {
                        // The last checksum character follows a moment later: on a slow line a
                        // frame reaches the host in pieces.
                        byte[] frame = DataFrame(_FrameTypes[_Rotation], _FrameCounts[_Rotation]);
                        Send(port, frame, frame.Length - 1);
                        System.Threading.Thread.Sleep(30);
                        Send(port, new[] { frame[frame.Length - 1] }, 1);
                    }
                    rx.RemoveRange(0, 2);
                }
                else if (rx[0] == STX)
                {
                    int end = rx.IndexOf(ETX);
                    if (end < 0 || rx.Count < end + 3) return;
                    byte[] frame = rx.GetRange(0, end + 3).ToArray();
                    rx.RemoveRange(0, end + 3);
                    Send(port, new[] { Answer(frame) }, 1);
                }
                else
                {
                    // The host acknowledges each data frame; a NACK has the same frame sent again.
                    if (rx[0] == ACK)
                        _Rotation = (_Rotation + 1) % _FrameTypes.Length;
                    rx.RemoveAt(0);
                }
            }
        }

        private static byte Answer(byte[] frame)
        {
            int n = frame.Length - 2;
            byte[] cks = Checksum(frame, n);
            if (cks[0] != frame[n] || cks[1] != frame[n + 1])
                return NACK;
            string body = Encoding.ASCII.GetString(frame, 1, n - 2);
            if (body == "&P535043")
            {
                _Connected = true;
                Console.WriteLine("connected");
            }
            else if (body == "1P454>44")
            {
                _Connected = false;
                Console.WriteLine("disconnected");
            }
            else if (body == "1F1")
            {
                _Rotation = 0;
            }
            else if (body.Length == 7 && (body[1] == 'I' || body[1] == 'A'))
            {
                int index = body[2] - '0';
                short value = (short)Convert.ToUInt16(body.Substring(3), 16);
                Console.WriteLine("write {0}{1} = {2}", body[1], index, value);
                if (body[1] == 'A')
                    _Analogs[index] = value;
                else if (index == 25)
                    SelectWindow(value);
                else if (index >= 26 && index <= 33)
                    _Pairs[index] = value;
                else
                    _Integers[index] = value;
            }
            else if (body.Length == 4 && body[1] == 'D')
            {
                int index = body[2] - '0';
                _Digitals[index] = body[3] == '1';
                Console.WriteLine("write D{0} = {1}", index, body[3]);
            }
            else
                return NACK;
            return ACK;
        }

        /// <summary>
        /// Integer 25 selects what integers 26-35 show: the log (1-54), the counters (55, 56), the
        /// operating times and extreme temperatures (57), the pair last written (58), or, for 100,
        /// the clear that the pairs written before it ask for.
        /// </summary>
        private static void SelectWindow(int window)
        {
            var w = new int[10];
            if (window >= 1 && window <= 54)
            {
                for (int j = 0; j < 5; j++)
                {
                    int e = 5 * (window - 1) + j;
                    w[2 * j] = e < _Log.Count ? _Log[e][0] : 0xFF;
                    w[2 * j + 1] = e < _Log.Count ? _Log[e][1] : 0xFFFF;
                }
            }
            else if (window == 55 || window == 56)
                Array.Copy(_Counters, (window - 55) * 10, w, 0, 10);
            else if (window == 57)
            {
                w[0] = (1966079 - _CompressorMinutes) / 60;
                w[1] = (1966079 - _CompressorMinutes) % 60;
                w[2] = (1966079 - _UnitMinutes) / 60;
                w[3] = (1966079 - _UnitMinutes) % 60;
                w[4] = _HighestOutdoor;
                w[5] = _LowestIndoor;
                w[8] = _SinceNewest;
            }
            else if (window == 58)
            {
                w[0] = _Pairs[26];
                w[1] = _Pairs[27];
            }
            else if (window == 100)
            {
                w[6] = _Log.Count > 0 ? _Log[_Log.Count - 1][0] : 0xFF;
                w[7] = _Log.Count > 0 ? _SinceNewest : 0xFFFF;
                if (_Pairs[26] == 165 && _Pairs[27] == -166)
                    Array.Clear(_Counters, 0, _Counters.Length);
                if (_Pairs[28] == 85 && _Pairs[29] == -86)
                {
                    _Log.Clear();
                    _SinceNewest = 0;
                }
                if (_Pairs[30] == 170 && _Pairs[31] == -171)
                {
                    _HighestOutdoor = 0;
                    _LowestIndoor = 900;
                }
                for (int j = 0; j < 6; j++)
                    w[j] = _Pairs[26 + j];
                Array.Clear(_Pairs, 26, 8);
            }
            _Integers[25] = (short)window;
            for (int j = 0; j < 10; j++)
                _Integers[26 + j] = (short)w[j];
        }

        /// <summary>
        /// STX, address '1', type, '0' + first index (1), '0' + count, the data, ETX and the checksum:
        /// four hex digits per integer or analog, the digitals packed eight to two hex digits.
        /// </summary>
        private static byte[] DataFrame(char type, int count)
        {
            var s = new StringBuilder();
            s.Append((char)STX).Append("1").Append(type).Append('1').Append((char)('0' + count));
            for (int i = 0; i < count; i += (type == 'B' ? 8 : 1))
            {
                if (type == 'B')
                {
                    int b = 0;
                    for (int k = 0; k < 8 && i + k < count; k++)
                        if (_Digitals[1 + i + k]) b |= 1 << k;
                    s.Append(b.ToString("X2"));
                }
                else
                    s.Append(((ushort)(type == 'U' ? _Integers : _Analogs)[1 + i]).ToString("X4"));
            }
            s.Append((char)ETX);
            byte[] frame = Encoding.ASCII.GetBytes(s.ToString());
            byte[] cks = Checksum(frame, frame.Length);
            Array.Resize(ref frame, frame.Length + 2);
            Array.Copy(cks, 0, frame, frame.Length - 2, 2);
            return frame;
        }

        /// <summary>
        /// The byte sum of the first n bytes as '0' + high nibble, '0' + low nibble.
        /// </summary>
        private static byte[] Checksum(byte[] data, int n)
        {
            byte sum = 0;
            for (int i = 0; i < n; i++)
                sum += data[i];
            return new[] { (byte)('0' + (sum >> 4)), (byte)('0' + (sum & 0x0F)) };
        }
    }
}
