/*
 * Stores measurement items in a binary file and reads them back. The file holds a 204-byte header
 * followed by one record per item. Writing runs Serialize, which creates the file and writes the
 * header, then AddItem for each item, then Close. Reading runs Reload, which checks the header,
 * returns its flags and texts and leaves _Fr just past it, then GetNextItem until it returns null.
 * _Fw and _Fr keep the open streams between these calls.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace NorvoLix
{
	public class AirComfortRDFReportBuilder : AirComfortRLFReportBuilder
	{
		#region definizioni costanti private

		/// <summary>
		/// Eight fixed bytes at offsets 0 to 7 mark the file, and Reload rejects a file whose first
		/// eight bytes differ from them.
		/// </summary>
		const int RDF_HEADER_MAGIC1 = 0x52; // 0
		const int RDF_HEADER_MAGIC2 = 0x44; // 1
		const int RDF_HEADER_MAGIC3 = 0x46; // 2
		const int RDF_HEADER_MAGIC4 = 0x02; // 3
		const int RDF_HEADER_MAGIC5 = 0x41; // 4
		const int RDF_HEADER_MAGIC6 = 0x49; // 5
		const int RDF_HEADER_MAGIC7 = 0x52; // 6
		const int RDF_HEADER_MAGIC8 = 0x20; // 7

		/// <summary>
		/// Offsets 8, 9 and 10 hold one byte each for the F, T and S situation flags, and offset 11
		/// stays zero.
		/// </summary>
		const int RDF_HEADER_FLAGS = 8;

		const int RDF_HEADER_CUSTOMER_LENGTH = 64;
		/// <summary>
		/// The text fields follow the flags: customer at 12, serial number at 12 + 64 = 76 and unit
		/// at 76 + 64 = 140. Each is 64 bytes, so the header ends at 204.
		/// </summary>
		const int RDF_HEADER_CUSTOMER = 12;

		const int RDF_HEADER_SERIALN_LENGTH = 64;
		const int RDF_HEADER_SERIALN = RDF_HEADER_CUSTOMER + RDF_HEADER_CUSTOMER_LENGTH;

		const int RDF_HEADER_UNIT_LENGTH = 64;
		const int RDF_HEADER_UNIT = RDF_HEADER_SERIALN + RDF_HEADER_SERIALN_LENGTH;

		/// <summary>
		/// This must equal 12 + 3 * 64.
		/// </summary>
		const int RDF_HEADER_LENGTH = 204; // 12 + RDF_HEADER_CUSTOMER_LENGTH + RDF_HEADER_SERIALN_LENGTH + RDF_HEADER_UNIT_LENGTH

		#endregion

		/// <summary>
		/// Bit set of AirComfortRDFReportFlags values. Only the F, T and S bits are stored in the
		/// header.
		/// </summary>
		protected uint _Flags;
		protected BinaryWriter _Fw;
		protected BinaryReader _Fr;

		public AirComfortRDFReportBuilder(string fileName, AirComfortInfo info, uint flags) : base(fileName, info)
		{
			_Flags = flags;
			_FileName = Path.ChangeExtension(_FileName, ".rdf");
			_Fw = null;
			_Fr = null;
		}

		public override void AddItem(ref MeasurementItem item)
		{
			if (_Fw == null)
				return;

			#region codice

			TTimeStamp stamp = new TTimeStamp(item.ItemDateTime);

			// srive il rec0rd
			TChartPacket rec = new TChartPacket();
			rec.iTime = stamp.Time;
			rec.iDate = stamp.Date;
			// The raw value counts tenths, so 235 is stored as 23.5. The other three sensor slots
			// are written as zero.
			rec.dS1 = (double)item["AIR_SENSOR4"].Value / 10.0;
			rec.dS2 = 0;
			rec.dS3 = 0;
			rec.dS4 = 0;
			// Any nonzero situation value is stored as 1.
			rec.iSitF = item["AIR_SITUATION_F"].Value == 0x00 ? 0 : 1;
			rec.iSitT = item["AIR_SITUATION_T"].Value == 0x00 ? 0 : 1;
			rec.iSitS = item["AIR_SITUATION_S"].Value == 0x00 ? 0 : 1;
			rec.Write(_Fw);

			#endregion
		}

		public override MeasurementItem GetNextItem()
		{
			if (_Fr == null)
				return null;

			#region codice

			// legge il rec0rd
			TChartPacket rec = new TChartPacket();

			// Once no record can be read, the reader is closed and cleared, so this call and every
			// later one return null.
			if (rec.Read(_Fr) == false)
			{
				_Fr.Close();
				_Fr = null;
				return null;
			}

			TTimeStamp stamp = new TTimeStamp(rec.iTime, rec.iDate);
			MeasurementItem item = new MeasurementItem(stamp.ToDateTime());
			// Rounded, so a product just below a whole number keeps its tenth.
			item.Add("AIR_SENSOR4", new MeasurementEntry("AIR_SENSOR4", (uint)Math.Round(rec.dS1 * 10.0)));
			// The record holds only the sensor value and the three situation flags, so these four
			// entries are all that the item carries.
			item.Add("AIR_SITUATION_F", new MeasurementEntry("AIR_SITUATION_F", (uint)rec.iSitF));
			item.Add("AIR_SITUATION_T", new MeasurementEntry("AIR_SITUATION_T", (uint)rec.iSitT));
			item.Add("AIR_SITUATION_S", new MeasurementEntry("AIR_SITUATION_S", (uint)rec.iSitS));

			return item;

			#endregion
		}

		public override void Serialize()
		{
			try
			{
				// 12 + RDF_HEADER_CUSTOMER_LENGTH + RDF_HEADER_SERIALN_LENGTH + RDF_HEADER_UNIT_LENGTH
				byte[] header = new byte[RDF_HEADER_LENGTH];
				// Bytes that are not set below stay zero, including offset 11 and the tail of any
				// text shorter than its field.
				Array.Clear(header, 0, header.Length);

				header[0] = RDF_HEADER_MAGIC1;
				header[1] = RDF_HEADER_MAGIC2;
				header[2] = RDF_HEADER_MAGIC3;
				header[3] = RDF_HEADER_MAGIC4;
				header[4] = RDF_HEADER_MAGIC5;
				header[5] = RDF_HEADER_MAGIC6;
				header[6] = RDF_HEADER_MAGIC7;
				header[7] = RDF_HEADER_MAGIC8;

				// Each flag byte is 1 when its bit is set in _Flags, and 0 otherwise.
				header[RDF_HEADER_FLAGS + 0] = (byte)((_Flags & (uint)AirComfortRDFReportFlags.SituationF) == 0x00 ? 0x00 : 0x01);
				header[RDF_HEADER_FLAGS + 1] = (byte)((_Flags & (uint)AirComfortRDFReportFlags.SituationT) == 0x00 ? 0x00 : 0x01);
				header[RDF_HEADER_FLAGS + 2] = (byte)((_Flags & (uint)AirComfortRDFReportFlags.SituationS) == 0x00 ? 0x00 : 0x01);
				header[RDF_HEADER_FLAGS + 3] = 0x00;

				// The strings are written as ASCII at fixed offsets with no length prefix, cut to
				// their field length. Characters outside ASCII become '?'.
				Encoding.ASCII.GetBytes(_Director.Customer, 0, Math.Min(_Director.Customer.Length, RDF_HEADER_CUSTOMER_LENGTH), header, RDF_HEADER_CUSTOMER);
				Encoding.ASCII.GetBytes(_Director.SerialNumber, 0, Math.Min(_Director.SerialNumber.Length, RDF_HEADER_SERIALN_LENGTH), header, RDF_HEADER_SERIALN);
				Encoding.ASCII.GetBytes(_Director.Unit, 0, Math.Min(_Director.Unit.Length, RDF_HEADER_UNIT_LENGTH), header, RDF_HEADER_UNIT);

				// File.Create replaces any existing file. _Fw stays open after the header so
				// AddItem can append records until Close.
				_Fw = new BinaryWriter(File.Create(_FileName));
				_Fw.Write(header, 0, header.Length);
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
			// Close handles both modes, since either stream may be the open one.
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

		public override bool Reload(ref uint parameter, ref string customer, ref string serialNumber, ref string unit)
		{
			#region codice

			try
			{
				// On success _Fr stays open just past the header, so GetNextItem reads the records
				// that follow it.
				_Fr = new BinaryReader(File.OpenRead(_FileName));
				byte[] header = _Fr.ReadBytes(RDF_HEADER_LENGTH);
				// A file cut short inside the header makes ReadBytes return fewer bytes. Where the
				// code then reads past them it throws, and the catch returns false with no
				// message.
				if (header[0] == RDF_HEADER_MAGIC1 &&
					header[1] == RDF_HEADER_MAGIC2 &&
					header[2] == RDF_HEADER_MAGIC3 &&
					header[3] == RDF_HEADER_MAGIC4 &&
					header[4] == RDF_HEADER_MAGIC5 &&
					header[5] == RDF_HEADER_MAGIC6 &&
					header[6] == RDF_HEADER_MAGIC7 &&
					header[7] == RDF_HEADER_MAGIC8)
				{
					// decodifica parametri
					parameter = 0x00;
					// Only a byte of exactly 1 sets its flag, and parameter starts from zero, so
					// bits from the caller's value are dropped.
					parameter |= (header[RDF_HEADER_FLAGS + 0] == 0x01) ? (uint)AirComfortRDFReportFlags.SituationF : 0x00;
					parameter |= (header[RDF_HEADER_FLAGS + 1] == 0x01) ? (uint)AirComfortRDFReportFlags.SituationT : 0x00;
					parameter |= (header[RDF_HEADER_FLAGS + 2] == 0x01) ? (uint)AirComfortRDFReportFlags.SituationS : 0x00;

					customer = Encoding.ASCII.GetString(header, RDF_HEADER_CUSTOMER, RDF_HEADER_CUSTOMER_LENGTH);
					serialNumber = Encoding.ASCII.GetString(header, RDF_HEADER_SERIALN, RDF_HEADER_SERIALN_LENGTH);
					unit = Encoding.ASCII.GetString(header, RDF_HEADER_UNIT, RDF_HEADER_UNIT_LENGTH);

					return true;
				}
				else
				{
					_Fr.Close();
					_Fr = null;
					// A bad mark is the only failure that shows a message box.
					MessageBox.Show(LocalizedStrings.Get("RDF_Invalid"), LocalizedStrings.Get("RDF_Read"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch
			{
				// decodificata l'eccezione con _Fr.close
				if (_Fr != null)
					_Fr.Close();
				// Exceptions are swallowed here, so the caller sees only false.
				_Fr = null;
				// decodificata l'eccezione con _Fr.close
			}

			return false;

			#endregion
		}
	};
}
