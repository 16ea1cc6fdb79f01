/*
 * Writes measurement items as rows of an HTML table in a file with an .html extension. Serialize
 * must be called first: it builds the page head, styles and column header, creates the file and
 * keeps the writer in _Fw. Each AddItem call then appends one row, and Close appends the closing
 * tags and closes the file. Before Serialize or after Close, AddItem does nothing. Only writing is
 * supported: GetNextItem yields no items and Reload reports failure.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Resources;

namespace NorvoLix
{
	/// <summary>
	/// Summary description for StandardComfortRDFHtmlReportBuilder.
	/// </summary>
	public class StandardComfortRDFHtmlReportBuilder : StandardComfortRLFReportBuilder
	{
        /// <summary>
        /// Bits 1, 2 and 4 choose whether the F, T and S situation columns show On/Off or a dash.
        /// </summary>
        protected UInt32 _Flags;
        /// <summary>
        /// The writer is open between Serialize and Close; null means no file is open.
        /// </summary>
        protected TextWriter _Fw;
        protected int _MaxColLength;

        public StandardComfortRDFHtmlReportBuilder(string fileName, StandardComfortInfo info, UInt32 flags) : base(fileName, info)
        {
            _Flags = flags;
            _FileName = Path.ChangeExtension(_FileName, ".html");
            _Fw = null;
            _MaxColLength = 0;
        }
        /// <summary>
        /// Formats one item as a table row of eight cells: date/time, four sensors and three
        /// situations.
        /// </summary>
        override public void AddItem(ref MeasurementItem item)
        {
            if (_Fw == null) return;

            // Any exception while reading entries or writing is swallowed. That row is then not
            // completed, and later calls still proceed.
            try
            {
                // Raw sensor values are in tenths: a raw 235 becomes 23.5 and prints as "23.5".
                // The invariant culture makes the decimal separator a dot in any locale.
                double dS1 = (item["STD_SENSOR1"].Value / 10.0);
                double dS2 = (item["STD_SENSOR2"].Value / 10.0);
                double dS3 = (item["STD_SENSOR3"].Value / 10.0);
                double dS4 = (item["STD_SENSOR4"].Value / 10.0);
                // Only an error entry of exactly 1 marks a sensor as failed; its cell then shows
                // "Err." instead of the value.
                int iERR1 = item["STD_SENSOR1_ERROR"].Value == 1 ? 1 : 0;
                int iERR2 = item["STD_SENSOR2_ERROR"].Value == 1 ? 1 : 0;
                int iERR3 = item["STD_SENSOR3_ERROR"].Value == 1 ? 1 : 0;
                int iERR4 = item["STD_SENSOR4_ERROR"].Value == 1 ? 1 : 0;
                // A situation entry of 0 gives true, shown as On; any nonzero value shows Off.
                bool f = item["STD_SITUATION_F"].Value != 0 ? false : true;
                bool t = item["STD_SITUATION_T"].Value != 0 ? false : true;
                bool s = item["STD_SITUATION_S"].Value != 0 ? false : true;
                
                string sDS1 = iERR1 != 0 ? "Err." : dS1.ToString("0.0", CultureInfo.InvariantCulture);
                string sDS2 = iERR2 != 0 ? "Err." : dS2.ToString("0.0", CultureInfo.InvariantCulture);
                string sDS3 = iERR3 != 0 ? "Err." : dS3.ToString("0.0", CultureInfo.InvariantCulture);
                string sDS4 = iERR4 != 0 ? "Err." : dS4.ToString("0.0", CultureInfo.InvariantCulture);
                string sF = "-";
                string sT = "-";
                string sS = "-";

                // Ok, now have the required parameters
                if ((_Flags & 1) != 0)
                    sF = f ? "On" : "Off";
                if ((_Flags & 2) != 0)
                    sT = t ? "On" : "Off";
                if ((_Flags & 4) != 0)
                    sS = s ? "On" : "Off";

                string strItem = "<tr bgcolor=\"#eeeeee\">\r\n";
                // The date uses the current culture's general format, unlike the sensor values.
                strItem += "<td width=\"100\" class=\"label\">" + item.ItemDateTime.ToString("G") + "</td>\r\n";
                strItem += "<td width=\"65\" class=\"label\">" + sDS1 + "</td>\r\n";
                strItem += "<td width=\"65\" class=\"label\">" + sDS2 + "</td>\r\n";
                strItem += "<td width=\"65\" class=\"label\">" + sDS3 + "</td>\r\n";
                strItem += "<td width=\"65\" class=\"label\">" + sDS4 + "</td>\r\n";
                strItem += "<td width=\"65\" class=\"label\">" + sF + "</td>\r\n";
                strItem += "<td width=\"65\" class=\"label\">" + sT + "</td>\r\n";
                strItem += "<td width=\"65\" class=\"label\">" + sS + "</td>\r\n";
                strItem += "</tr>\r\n";

                _Fw.Write(strItem);
            }
            catch
            {
            }
        }
        override public MeasurementItem GetNextItem()
        {
            return (null);
        }
        /// <summary>
        /// Builds the whole head and header row in memory before creating the file, so a failure
        /// while building the text leaves no file behind.
        /// </summary>
        override public void Serialize()
        {
            try
            {
                string strHtml = "<html>\r\n";
                strHtml += "<head>\r\n";
                // The title and heading carry the time of serialization, not the time of any
                // measurement.
                strHtml += "<title>NorvoLix Chart " + DateTime.Now.ToString("G") + "</title>\r\n";
                // The page declares UTF-8, which matches the default encoding of StreamWriter.
                strHtml += "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n";
                strHtml += "<style type=\"text/css\">\r\n";
                strHtml += "<!--\r\n";
                strHtml += ".label {  font-family: Arial, Helvetica, sans-serif; font-size: 9px; color: #000000; text-decoration: none; font-weight: bold}\r\n";
                strHtml += ".Title {  font-family: Arial, Helvetica, sans-serif; font-size: 12px; font-weight: bold; color: #000000; text-decoration: none}\r\n";
                strHtml += ".SubTitle {  font-family: Arial, Helvetica, sans-serif; font-size: 11px; font-weight: bold; color: #000000; text-decoration: none}\r\n";
                strHtml += "-->\r\n";
                strHtml += "</style>\r\n";
                strHtml += "</head>\r\n";

                strHtml += "<body bgcolor=\"#FFFFFF\" text=\"#000000\" leftmargin=\"0\" topmargin=\"0\" marginwidth=\"0\" marginheight=\"0\">\r\n";
                strHtml += "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" height=\"100%\" align=\"center\">\r\n";
                strHtml += "<tr>\r\n";
                strHtml += "<td height=\"100%\" align=\"center\" valign=\"middle\" bgcolor=\"#FFFFFF\">\r\n";
                strHtml += "<table width=\"620\" border=\"0\" cellspacing=\"2\" cellpadding=\"1\">\r\n";
                strHtml += "<tr>\r\n";
                strHtml += "<td colspan=\"8\"><b class=\"Title\">NorvoLix Chart Report " + DateTime.Now.ToString("G") + "</b></td>\r\n";
                strHtml += "</tr>\r\n";
                strHtml += "<tr>\r\n";
                strHtml += "<td colspan=\"8\">&nbsp;</td>\r\n";
                strHtml += "</tr>\r\n";
                strHtml += "<tr bgcolor=\"#CCCCFF\">\r\n";
                strHtml += "<td width=\"100\" class=\"SubTitle\">Date/Time</td>\r\n";
                strHtml += "<td width=\"65\" class=\"SubTitle\">" + LocalizedStrings.Get("chartForm_lblSensor1") + "</td>\r\n";
                strHtml += "<td width=\"65\" class=\"SubTitle\">" + LocalizedStrings.Get("chartForm_lblSensor2") + "</td>\r\n";
                strHtml += "<td width=\"65\" class=\"SubTitle\">" + LocalizedStrings.Get("chartForm_lblSensor3") + "</td>\r\n";
                strHtml += "<td width=\"65\" class=\"SubTitle\">" + LocalizedStrings.Get("chartForm_lblSensor4") + "</td>\r\n";
                // The header lists F, T, S, the order the rows are written in.
                strHtml += "<td width=\"65\" class=\"SubTitle\">Sit. F</td>\r\n";
                strHtml += "<td width=\"65\" class=\"SubTitle\">Sit. T</td>\r\n";
                strHtml += "<td width=\"65\" class=\"SubTitle\">Sit. S</td>\r\n";
                strHtml += "</tr>\r\n";

                // _Fw stays open after this method returns; AddItem writes into it and Close
                // finishes the page.
                _Fw = new StreamWriter(File.Create(_FileName));
                _Fw.Write(strHtml);
            }
            catch
            {
                // On failure the writer is closed and cleared so that AddItem becomes a no-op, and
                // the exception is rethrown.
                if (_Fw != null)
                {
                    _Fw.Close();
                    _Fw = null;
                }
                throw;
            }
        }
        /// <summary>
        /// Appends closing tags matching the two tables, the body and the html element opened by
        /// Serialize, then closes the file. A second call finds _Fw null and does nothing.
        /// </summary>
        override public void Close(bool serializeOnClose)
        {
            if(_Fw != null)
            {
                string strHtml = "</table>\r\n";
                strHtml += "</td>\r\n";
                strHtml += "</tr>\r\n";
                strHtml += "</table>\r\n";
                strHtml += "</body>\r\n";
                strHtml += "</html>\r\n";
                _Fw.Write(strHtml);
                _Fw.Close();
            }
            _Fw = null;
        }
        /// <summary>
        /// This output has no reader, so nothing is reloaded and the ref arguments keep their
        /// values.
        /// </summary>
        override public bool Reload(ref UInt32 parameter, ref string customer, ref string serialNumber, ref string unit)
        {
            return (false);
        }
    }
}
