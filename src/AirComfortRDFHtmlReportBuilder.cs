/*
 * Writes measurement items as rows of an HTML table. Serialize creates the file and writes the
 * page head and the column headings. Each AddItem call then appends one row, and Close writes the
 * closing tags and closes the file. The open writer _Fw is the state these calls share, and while
 * it is null AddItem and Close write nothing. Reading back is not supported: GetNextItem returns
 * null and Reload returns false.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;

namespace NorvoLix
{
	public class AirComfortRDFHtmlReportBuilder : AirComfortRLFReportBuilder
	{
		/// <summary>
		/// Bit set of AirComfortRDFReportFlags values. A situation column whose bit is clear shows
		/// "-" on every row.
		/// </summary>
		protected uint _Flags;
		protected TextWriter _Fw;
		protected int _MaxColLength;

		public AirComfortRDFHtmlReportBuilder(string fileName, AirComfortInfo info, uint flags) : base(fileName, info)
		{
			_Flags = flags;
			_FileName = Path.ChangeExtension(_FileName, ".html");
			_Fw = null;
			_MaxColLength = 0;
		}

		public override void AddItem(ref MeasurementItem item)
		{
			if (_Fw == null)
				return;

			// Any exception while reading the entries or writing the row drops that row and is not
			// passed on, so one bad item does not end the report.
			try
			{
				// The raw sensor value counts tenths, so 235 becomes 23.5.
				double value = (double)item["AIR_SENSOR4"].Value / 10.0;
				bool error = item["AIR_SENSOR4_ERROR"].Value == 0x01 ? true : false;
				// A situation value of zero is shown as On, and any other value as Off.
				bool siF = item["AIR_SITUATION_F"].Value == 0x00 ? true : false;
				bool siT = item["AIR_SITUATION_T"].Value == 0x00 ? true : false;
				bool siS = item["AIR_SITUATION_S"].Value == 0x00 ? true : false;

				// When the error entry is 1 the cell reads Err. instead of a number. The invariant
				// culture always writes a dot as the decimal separator.
				string sensor = error ? "Err." : value.ToString("0.0", CultureInfo.InvariantCulture);

				string dF = "-";
				if ((_Flags & (uint)AirComfortRDFReportFlags.SituationF) != 0x00)
					dF = siF ? "On" : "Off";

				string dT = "-";
				if ((_Flags & (uint)AirComfortRDFReportFlags.SituationT) != 0x00)
					dT = siT ? "On" : "Off";

				string dS = "-";
				if ((_Flags & (uint)AirComfortRDFReportFlags.SituationS) != 0x00)
					dS = siS ? "On" : "Off";

				string row = @"<tr bgcolor=""#eeeeee"">" + "\r\n";
				// The date cell uses the current culture's general format, so its text varies by
				// machine.
				row += @"<td width=""100"" class=""label"">" + item.ItemDateTime.ToString("G") + "</td>\r\n";
				row += @"<td width=""65"" class=""label"">" + sensor + "</td>\r\n";
				row += @"<td width=""65"" class=""label"">" + dF + "</td>\r\n";
				row += @"<td width=""65"" class=""label"">" + dT + "</td>\r\n";
				row += @"<td width=""65"" class=""label"">" + dS + "</td>\r\n";
				row += "</tr>\r\n";

				_Fw.Write(row);
			}
			catch
			{
			}
		}

		public override MeasurementItem GetNextItem()
		{
			return null;
		}

		/// <summary>
		/// If anything fails here, _Fw stays null, so later AddItem and Close calls write nothing,
		/// and the error is passed on.
		/// </summary>
		public override void Serialize()
		{
			try
			{
				string buffer = "<html>\r\n";

				buffer += "<head>\r\n";
				buffer += "<title>NorvoLix Chart " + DateTime.Now.ToString("G") + "</title>\r\n";
				buffer += "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n";
				buffer += "<style type=\"text/css\">\r\n";
				buffer += "<!--\r\n";
				buffer += ".label {  font-family: Arial, Helvetica, sans-serif; font-size: 9px; color: #000000; text-decoration: none; font-weight: bold}\r\n";
				buffer += ".Title {  font-family: Arial, Helvetica, sans-serif; font-size: 12px; font-weight: bold; color: #000000; text-decoration: none}\r\n";
				buffer += ".SubTitle {  font-family: Arial, Helvetica, sans-serif; font-size: 11px; font-weight: bold; color: #000000; text-decoration: none}\r\n";
				buffer += "-->\r\n";
				buffer += "</style>\r\n";
				buffer += "</head>\r\n";

				buffer += "<body bgcolor=\"#FFFFFF\" text=\"#000000\" leftmargin=\"0\" topmargin=\"0\" marginwidth=\"0\" marginheight=\"0\">\r\n";
				buffer += @"<table width=""100%"" border=""0"" cellspacing=""0"" cellpadding=""0"" height=""100%"" align=""center"">" + "\r\n";
				buffer += "<tr>\r\n";
				buffer += @"<td height=""100%"" align=""center"" valign=""middle"" bgcolor=""#FFFFFF"">" + "\r\n";
				buffer += @"<table width=""620"" border=""0"" cellspacing=""2"" cellpadding=""1"">" + "\r\n";
				buffer += "<tr>\r\n";
				buffer += @"<td colspan=""8""><b class=""Title"">NorvoLix Chart Report " + DateTime.Now.ToString("G") + "</b></td>\r\n";
				buffer += "</tr>\r\n";
				buffer += "<tr>\r\n";
				buffer += @"<td colspan=""8"">&nbsp;</td>" + "\r\n";
				buffer += "</tr>\r\n";
				buffer += @"<tr bgcolor=""#CCCCFF"">" + "\r\n";
				buffer += @"<td width=""100"" class=""SubTitle"">Date/Time</td>" + "\r\n";
				buffer += @"<td width=""65"" class=""SubTitle"">" + LocalizedStrings.Get("chartForm_lblSensor1") + "</td>\r\n";
				buffer += @"<td width=""65"" class=""SubTitle"">Sit. F</td>" + "\r\n";
				buffer += @"<td width=""65"" class=""SubTitle"">Sit. T</td>" + "\r\n";
				buffer += @"<td width=""65"" class=""SubTitle"">Sit. S</td>" + "\r\n";
				buffer += "</tr>\r\n";

				// The file is created only after the whole head text is built. File.Create
				// replaces any existing file of the same name.
				_Fw = new StreamWriter(File.Create(_FileName));
				_Fw.Write(buffer);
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

		public override void Close(bool serializeOnClose)
		{
			if (_Fw != null)
			{
				// Closes the inner table, its cell and row, and then the outer table opened by
				// Serialize, in reverse order of opening.
				string buffer = "</table>\r\n";
				buffer += "</td>\r\n";
				buffer += "</tr>\r\n";
				buffer += "</table>\r\n";
				buffer += "</body>\r\n";
				buffer += "</html>\r\n";

				_Fw.Write(buffer);
				_Fw.Close();
			}
			// _Fw is cleared even when it is already null, so a second Close writes nothing.
			_Fw = null;
		}

		public override bool Reload(ref uint parameter, ref string customer, ref string serialNumber, ref string unit)
		{
			return false;
		}
	};
}
