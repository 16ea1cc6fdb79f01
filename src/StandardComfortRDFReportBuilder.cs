/*
 * Stores measurement items in a binary RDF file and reads them back. Serialize writes a 204-byte
 * header (signature, three situation flag bytes and three 64-byte ASCII text fields) and leaves
 * _Fw open. Each AddItem then appends one 52-byte TChartPacket until Close. For reading, Reload
 * opens the file, checks the signature, returns the flags and texts, and leaves _Fr positioned at
 * the first packet. Each GetNextItem then turns one packet back into a MeasurementItem until the
 * data runs out.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace NorvoLix
{
	/// <summary>
	/// Summary description for StandardComfortRDFReportBuilder.
	/// </summary>
	public class StandardComfortRDFReportBuilder : StandardComfortRLFReportBuilder
	{
        /// <summary>
        /// Bits 1, 2 and 4 become header bytes 8, 9 and 10.
        /// </summary>
        protected UInt32 _Flags;
        protected BinaryWriter _Fw;
        /// <summary>
        /// Opened by Reload and consumed by GetNextItem; null once the data ends or a read fails.
        /// </summary>
        protected BinaryReader _Fr;

        public StandardComfortRDFReportBuilder(string fileName, StandardComfortInfo info, UInt32 flags) : base(fileName, info)
        {
            _Flags = flags;
            _FileName = Path.ChangeExtension(_FileName, ".rdf");
            _Fw = null;
            _Fr = null;
        }
        override public void AddItem(ref MeasurementItem item)
        {
            if (_Fw == null) return;

            // Date and time go through TTimeStamp so they can be stored as the two integers of a
            // packet.
            TTimeStamp ts = new TTimeStamp(item.ItemDateTime);

            TChartPacket pkt = new TChartPacket();
            pkt.iTime = ts.Time;
            pkt.iDate = ts.Date;
            pkt.dS1 = (item["STD_SENSOR1"].Value / 10.0);
            pkt.dS2 = (item["STD_SENSOR2"].Value / 10.0);
            pkt.dS3 = (item["STD_SENSOR3"].Value / 10.0);
            pkt.dS4 = (item["STD_SENSOR4"].Value / 10.0);
            // Any nonzero situation value is stored as 1.
            pkt.iSitF = item["STD_SITUATION_F"].Value == 0 ? 0 : 1;
            pkt.iSitT = item["STD_SITUATION_T"].Value == 0 ? 0 : 1;
            pkt.iSitS = item["STD_SITUATION_S"].Value == 0 ? 0 : 1;

            pkt.Write(_Fw);            
        }
        override public MeasurementItem GetNextItem()
        {
            // Without a successful Reload there is nothing to read.
            if (_Fr == null) return (null);

            TChartPacket pkt = new TChartPacket();
            // Read returns false at the end of the file or on a truncated packet. The reader is
            // then closed and cleared, so later calls return null at once.
            if (pkt.Read(_Fr) == false)
            {
                _Fr.Close();
                _Fr = null;
                return (null);
            }

            TTimeStamp ts = new TTimeStamp(pkt.iTime, pkt.iDate);

            MeasurementItem Item = new MeasurementItem(ts.ToDateTime());
            // Multiplied back and rounded, so a double just below the whole value keeps its step.
            Item.Add("STD_SENSOR1", new MeasurementEntry("STD_SENSOR1", (UInt32)Math.Round(pkt.dS1 * 10.0)));
            Item.Add("STD_SENSOR2", new MeasurementEntry("STD_SENSOR2", (UInt32)Math.Round(pkt.dS2 * 10.0)));
            Item.Add("STD_SENSOR3", new MeasurementEntry("STD_SENSOR3", (UInt32)Math.Round(pkt.dS3 * 10.0)));
            Item.Add("STD_SENSOR4", new MeasurementEntry("STD_SENSOR4", (UInt32)Math.Round(pkt.dS4 * 10.0)));
            // Items rebuilt here carry only the four sensor entries and the three situation
            // entries; sensor error entries are not part of a packet.
            Item.Add("STD_SITUATION_F", new MeasurementEntry("STD_SITUATION_F", (UInt32) pkt.iSitF));
            Item.Add("STD_SITUATION_T", new MeasurementEntry("STD_SITUATION_T", (UInt32)pkt.iSitT));
            Item.Add("STD_SITUATION_S", new MeasurementEntry("STD_SITUATION_S", (UInt32)pkt.iSitS));

            return (Item);
        }

        override public void Serialize()
        {
            try
            {
                // Layout: bytes 0-7 signature, 8-10 flags, 11 zero, 12-75 customer, 76-139 serial
                // number, 140-203 unit, so 12 + 3 × 64 = 204.
                byte[] binData = new byte[204];
                Array.Clear(binData, 0, binData.Length);

                binData[0] = 0x52;            // RDF
                binData[1] = 0x44;
                binData[2] = 0x46;
                binData[3] = 0x02;
                binData[4] = 0x53;            // STD
                binData[5] = 0x54;
                binData[6] = 0x44;
                binData[7] = 0x20;
                binData[8] = (_Flags & 1) != 0 ? (byte)0x01 : (byte)0x00;
                binData[9] = (_Flags & 2) != 0 ? (byte)0x01 : (byte)0x00;
                binData[10] = (_Flags & 4) != 0 ? (byte)0x01 : (byte)0x00;
                binData[11] = 0x00;
                // Text longer than 64 characters is cut to its field; shorter text leaves zero bytes
                // as padding.
                System.Text.Encoding.ASCII.GetBytes(_Director.Customer, 0, Math.Min(_Director.Customer.Length, 64), binData, 12);
                System.Text.Encoding.ASCII.GetBytes(_Director.SerialNumber, 0, Math.Min(_Director.SerialNumber.Length, 64), binData, 12 + 64);
                System.Text.Encoding.ASCII.GetBytes(_Director.Unit, 0, Math.Min(_Director.Unit.Length, 64), binData, 12 + 128);

                // The header reaches the file before any packet; AddItem appends after it while
                // _Fw stays open.
                _Fw = new BinaryWriter(File.Create(_FileName));
                _Fw.Write(binData, 0, binData.Length);
            }
            catch
            {
                if (_Fw != null)
                {
                    _Fw.Close();
                    _Fw = null;
                }
                throw;
            }
        }
        override public void Close(bool serializeOnClose)
        {
            if (_Fw != null)
            {
                _Fw.Close();
                _Fw = null;
            }
            if (_Fr != null)
            {
                _Fr.Close();
                _Fr = null;
            }
        }

        /// <summary>
        /// Returns true with the reader left open at the first packet. Returns false if the file
        /// can't be opened or read, or if the signature differs; only the signature case shows a
        /// message box.
        /// </summary>
        override public bool Reload(ref UInt32 parameter, ref string customer, ref string serialNumber, ref string unit)
        {
            try
            {
                _Fr = new BinaryReader(File.OpenRead(_FileName));
                // A file shorter than 204 bytes yields a shorter array, so the index checks below
                // throw and the catch returns false without a message.
                byte[] binData = _Fr.ReadBytes(204);

                if (binData[0] == 0x52 &&
                    binData[1] == 0x44 &&
                    binData[2] == 0x46 &&
                    binData[3] == 0x02 &&
                    binData[4] == 0x53 &&
                    binData[5] == 0x54 &&
                    binData[6] == 0x44 &&
                    binData[7] == 0x20)
                {
                    parameter = 0;
                    // Only a byte equal to exactly 1 sets its bit, reversing Serialize: header
                    // bytes 1, 0, 1 give a parameter of 5.
                    parameter |= (UInt32) (binData[8] == 1 ? 1 : 0);
                    parameter |= (UInt32) (binData[9] == 1 ? 2 : 0);
                    parameter |= (UInt32) (binData[10] == 1 ? 4 : 0);

                    // GetString takes all 64 bytes, so the zero padding comes back as trailing
                    // '\0' characters in the strings.
                    customer = System.Text.Encoding.ASCII.GetString(binData, 12, 64);
                    serialNumber = System.Text.Encoding.ASCII.GetString(binData, 12 + 64, 64);
                    unit = System.Text.Encoding.ASCII.GetString(binData, 12 + 128, 64);

                    return (true);
                }
                _Fr.Close();
                _Fr = null;
                // Invalid RDF
                MessageBox.Show(LocalizedStrings.Get("RDF_Invalid"), LocalizedStrings.Get("RDF_Read"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            catch
            {
                if (_Fr != null)
                    _Fr.Close();
                _Fr = null;
            }
            return (false);
        }
    }
}
