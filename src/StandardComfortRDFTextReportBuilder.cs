/*
 * Writes measurement items as a plain-text table with fixed-width columns separated by '|', in a
 * .txt file. Serialize sets the sensor column width from the longest of the four localized sensor
 * labels. It then writes a title, its underline and the header row, and keeps the writer open in
 * _Fw. Each AddItem appends one line, and Close closes the file. Reading back is not supported:
 * GetNextItem returns null and Reload returns false.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Resources;


namespace NorvoLix
{
	/// <summary>
	/// Summary description for StandardComfortRDFTextReportBuilder.
	/// </summary>
	public class StandardComfortRDFTextReportBuilder : StandardComfortRLFReportBuilder
	{
        protected UInt32 _Flags;
        protected TextWriter _Fw;
        /// <summary>
        /// Width of each sensor column, set by Serialize and 0 until then.
        /// </summary>
        protected int _MaxColLength;

        public StandardComfortRDFTextReportBuilder(string fileName, StandardComfortInfo info, UInt32 flags) : base(fileName, info)
        {
            _Flags = flags;
            _FileName = Path.ChangeExtension(_FileName, ".txt");
            _Fw = null;
            _MaxColLength = 0;
        }

        /// <summary>
        /// This method has no handler, so a failed entry lookup or write reaches the caller.
        /// </summary>
        override public void AddItem(ref MeasurementItem item)
        {
            if (_Fw == null) return;

            // Tenths to units: a raw 235 prints as "23.5", with a dot in any culture. An error
            // entry of exactly 1 prints "Err." instead.
            double dS1 = (item["STD_SENSOR1"].Value / 10.0);
            double dS2 = (item["STD_SENSOR2"].Value / 10.0);
            double dS3 = (item["STD_SENSOR3"].Value / 10.0);
            double dS4 = (item["STD_SENSOR4"].Value / 10.0);
            int iERR1 = item["STD_SENSOR1_ERROR"].Value == 1 ? 1 : 0;
            bool bERR2 = item["STD_SENSOR2_ERROR"].Value == 1 ? true : false;
            bool bERR3 = item["STD_SENSOR3_ERROR"].Value == 1 ? true : false;
            bool bERR4 = item["STD_SENSOR4_ERROR"].Value == 1 ? true : false;
            // A situation entry of 0 shows On and anything else shows Off, but only for columns
            // enabled in _Flags; the others show a dash.
            bool f = item["STD_SITUATION_F"].Value != 0 ? false : true;
            bool t = item["STD_SITUATION_T"].Value != 0 ? false : true;
            bool s = item["STD_SITUATION_S"].Value != 0 ? false : true;
            string sF;
            string sT;
            string sS;

            string sDS1 = iERR1 != 0 ? "Err." : dS1.ToString("0.0", CultureInfo.InvariantCulture);
            string sDS2 = bERR2 == true ? "Err." : dS2.ToString("0.0", CultureInfo.InvariantCulture);
            string sDS3 = bERR3 == true ? "Err." : dS3.ToString("0.0", CultureInfo.InvariantCulture);
            string sDS4 = bERR4 == true ? "Err." : dS4.ToString("0.0", CultureInfo.InvariantCulture);

            // Ok, now have the required parameters
            sF = "-";
            sT = "-";
            sS = "-";
            if ((_Flags & 1) != 0)
                sF = f ? "On" : "Off";
            if ((_Flags & 2) != 0)
                sT = t ? "On" : "Off";
            if ((_Flags & 4) != 0)
                sS = s ? "On" : "Off";

            string strItem = "";
            // The date is padded to 21 characters. PadRight never truncates, so longer text pushes
            // the following columns to the right.
            strItem += item.ItemDateTime.ToString("G").PadRight(21, ' ') + "|";
            // With labels of at most 8 characters, "23.5" becomes "23.5    "; a value longer than
            // _MaxColLength widens the column on that line only.
            strItem += sDS1.PadRight(_MaxColLength, ' ') + "|";
            strItem += sDS2.PadRight(_MaxColLength, ' ') + "|";
            strItem += sDS3.PadRight(_MaxColLength, ' ') + "|";
            strItem += sDS4.PadRight(_MaxColLength, ' ') + "|";
            strItem += sF.PadRight(8, ' ') + "|";
            strItem += sT.PadRight(8, ' ') + "|";
            strItem += sS.PadRight(8, ' ') + "|\r\n";
            _Fw.Write(strItem);
        }
        override public MeasurementItem GetNextItem()
        {
            return (null);
        }
        override public void Serialize()
        {
            try
            {
                String sSensor1 = LocalizedStrings.Get("chartForm_lblSensor1");
                String sSensor2 = LocalizedStrings.Get("chartForm_lblSensor2");
                String sSensor3 = LocalizedStrings.Get("chartForm_lblSensor3");
                String sSensor4 = LocalizedStrings.Get("chartForm_lblSensor4");

                // Example: labels of 8, 9, 7 and 9 characters give a width of 9 for all four
                // sensor columns.
                _MaxColLength = sSensor1.Length;
                _MaxColLength = Math.Max(_MaxColLength, sSensor2.Length);
                _MaxColLength = Math.Max(_MaxColLength, sSensor3.Length);
                _MaxColLength = Math.Max(_MaxColLength, sSensor4.Length);

                String strText = "NorvoLix Chart Report " + DateTime.Now.ToString("G") + "\r\n";
                // Length - 2 leaves out the trailing CR LF, so the dashes match the visible title
                // exactly.
                strText += "".PadRight(strText.Length-2, '-') + "\r\n";
                strText += "\r\n";

                strText += "Date\\Time".PadRight(21, ' ') + "|";
                // Each label is padded up to the shared width; the longest label gets no padding.
                strText += sSensor1 + "".PadRight(_MaxColLength - sSensor1.Length, ' ') + "|";
                strText += sSensor2 + "".PadRight(_MaxColLength - sSensor2.Length, ' ') + "|";
                strText += sSensor3 + "".PadRight(_MaxColLength - sSensor3.Length, ' ') + "|";
                strText += sSensor4 + "".PadRight(_MaxColLength - sSensor4.Length, ' ') + "|";
                strText += "Sit. F".PadRight(8, ' ') + "|";
                strText += "Sit. T".PadRight(8, ' ') + "|";
                strText += "Sit. S".PadRight(8, ' ') + "|\r\n";
                // The rule covers the date, the four sensor columns, the three 8-wide situation
                // columns and the 8 separators, as long as the header row.
                strText += "".PadRight(21 + 4 * _MaxColLength + 24 + 8, '-') + "\r\n";

                // The file is created only after the header text is built; _Fw then stays open for
                // AddItem.
                _Fw = new StreamWriter(File.Create(_FileName));
                _Fw.Write(strText);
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
        /// <summary>
        /// Text output needs no footer. Repeated calls are harmless because _Fw is cleared.
        /// </summary>
        override public void Close(bool serializeOnClose)
        {
            if(_Fw != null)
            {
                _Fw.Close();
            }
            _Fw = null;
        }
        override public bool Reload(ref UInt32 parameter, ref string customer, ref string serialNumber, ref string unit)
        {
            return (false);
        }
	}
}
