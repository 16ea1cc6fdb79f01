/*
 * Writes measurement items as a plain-text table with space-padded columns separated by |.
 * Serialize creates the file and writes the title, the column headings and a dashed rule. Each
 * AddItem call appends one row, and Close closes the file. The sensor column width is set in
 * Serialize from the localized heading, and AddItem writes nothing until Serialize has opened _Fw.
 * Reading back is not supported.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;

namespace NorvoLix
{
	public class AirComfortRDFTextReportBuilder : AirComfortRLFReportBuilder
	{
		protected uint _Flags;
		protected TextWriter _Fw;
		protected int _MaxColLength;

		public AirComfortRDFTextReportBuilder(string fileName, AirComfortInfo info, uint flags) : base(fileName, info)
		{
			_Flags = flags;
			_FileName = Path.ChangeExtension(_FileName, ".txt");
			_Fw = null;
			_MaxColLength = 0;
		}

		public override void AddItem(ref MeasurementItem item)
		{
			if (_Fw == null)
				return;

			// The raw value counts tenths, so 235 prints as 23.5, or as Err. when the error entry
			// is 1.
			double value = (double)item["AIR_SENSOR4"].Value / 10.0;
			bool error = item["AIR_SENSOR4_ERROR"].Value == 0x01 ? true : false;
			// A situation value of zero prints On and any other value prints Off. A column whose
			// flag bit is clear shows "-".
			bool siF = item["AIR_SITUATION_F"].Value == 0x00 ? true : false;
			bool siT = item["AIR_SITUATION_T"].Value == 0x00 ? true : false;
			bool siS = item["AIR_SITUATION_S"].Value == 0x00 ? true : false;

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


			string row = "";
			row += item.ItemDateTime.ToString("G").PadRight(21, ' ') + "|";
			// PadRight never cuts text, so a value longer than the heading pushes the later
			// separators to the right.
			row += sensor.PadRight(_MaxColLength, ' ') + "|";
			row += dF.PadRight(8, ' ') + "|";
			row += dT.PadRight(8, ' ') + "|";
			row += dS.PadRight(8, ' ') + "|\r\n";

			_Fw.Write(row);
		}

		public override MeasurementItem GetNextItem()
		{
			return null;
		}

		public override void Serialize()
		{
			try
			{
				string title;
				string columnsTitle;
				string columnTitleSensor = LocalizedStrings.Get("chartForm_lblSensor1");

				// The sensor column is exactly as wide as its localized heading.
				_MaxColLength = columnTitleSensor.Length;

				title = "NorvoLix Chart Report " + DateTime.Now.ToString("G") + "\r\n";
				// Length minus 2 leaves out the line break, so the dashes match the title text
				// exactly.
				title += "".PadRight(title.Length - 2, '-') + "\r\n";
				title += "\r\n";

				columnsTitle = "Date\\Time".PadRight(21, ' ') + "|";
				columnsTitle += columnTitleSensor + "".PadRight(_MaxColLength - columnTitleSensor.Length, ' ') + "|";
				columnsTitle += "Sit. F".PadRight(8, ' ') + "|";
				columnsTitle += "Sit. T".PadRight(8, ' ') + "|";
				columnsTitle += "Sit. S".PadRight(8, ' ') + "|\r\n";
				// The rule is 21 for the date, plus the sensor width, plus 24 for three 8-wide
				// flag columns, plus 5 separators. A sensor title of 8 characters gives 58 dashes.
				columnsTitle += "".PadRight(21 + _MaxColLength + 24 + 5, '-') + "\r\n";

				_Fw = new StreamWriter(File.Create(_FileName));
				_Fw.Write(title + columnsTitle);
			}
			catch
			{
				// decodificata l'eccezione con _Fw
				if (_Fw != null)
				{
					_Fw.Close();
					_Fw = null;
				}
				// decodificata l'eccezione con _Fw
				throw;
			}
		}

		public override void Close(bool serializeOnClose)
		{
			if (_Fw != null)
			{
				_Fw.Close();
				_Fw = null;
			}
		}

		public override bool Reload(ref uint parameter, ref string customer, ref string serialNumber, ref string unit)
		{
			return false;
		}
	};
}
