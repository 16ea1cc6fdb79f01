/*
 * Saves and restores an air unit's report as a binary .rlf file made of a four-byte header
 * followed by one rlf_buffer record. Writing copies texts, counters, temperatures, operation
 * times, parameters and the error/warning log from the AirComfortInfo director and the shared
 * DeviceProtocol instance into the record. Reloading reads the record back into those same two
 * objects. The _Serialized flag links the calls: Serialize sets it on success and Reload sets it
 * before reading. Dispose writes the file only while the flag is still false, and Close does so
 * only when also asked to. AddItem and GetNextItem do nothing, so measurement items take no part
 * in this format.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace NorvoLix
{
    /// <summary>
    /// base implementation of IReportBuilder for air unit binary report.
    /// builds .rlf files
    /// </summary>
    public class AirComfortRLFReportBuilder : IReportBuilder
    {
        /// <summary>
        /// Source of every value written to the record and target of every value reloaded from it.
        /// </summary>
        protected AirComfortInfo _Director;

        /// <summary>
        /// Report path, given the .rlf extension in the constructor.
        /// </summary>
        protected String _FileName;
        /// <summary>
        /// True once the file has been written or a reload has been attempted, which stops Dispose
        /// and Close from writing.
        /// </summary>
        protected bool _Serialized;
        /// <summary>
        /// Shared device protocol instance. Its firmware version and error/warning log are read
        /// when writing and replaced when reloading.
        /// </summary>
        protected DeviceProtocol _DeviceProtocolIstance;

        public AirComfortRLFReportBuilder(String fileName, AirComfortInfo info)
        {
            _Serialized = false;

            // Path.ChangeExtension replaces any existing extension, so report.txt becomes
            // report.rlf, and a name with no extension gains one.
            _FileName = Path.ChangeExtension(fileName, ".rlf");
            _Director = info;

            _DeviceProtocolIstance = DeviceProtocol.Istance;
        }

        #region IReportBuilder Members

        /// <summary>
        /// Disposing writes the file if nothing has been serialized yet, so an unused builder still
        /// produces a report; a builder used to reload never writes over its source.
        /// </summary>
        public virtual void Dispose()
        {
            if (!_Serialized)
            {
                Serialize();
            }
        }

        /// <summary>
        /// Copies the values into the record field by field. Numeric values are narrowed by casts,
        /// so in the default unchecked context a value above 65535 stored in a ushort field keeps
        /// only its low 16 bits (70000 becomes 4464).
        /// </summary>
        void FillRLFBuffer(ref rlf_buffer rlfBuffer)
        {
            rlfBuffer.ts_LastDownload.FromDateTime(_Director.LastDownload);

            rlfBuffer.us_Firmware_Ver = (ushort)_DeviceProtocolIstance.FirmwareVersion;

            // Zeroing first means text shorter than its field leaves trailing zero bytes after it.
            Array.Clear(rlfBuffer.str_Customer, 0, rlfBuffer.str_Customer.Length);
            Array.Clear(rlfBuffer.str_SerialNumber, 0, rlfBuffer.str_SerialNumber.Length);
            Array.Clear(rlfBuffer.str_Unit, 0, rlfBuffer.str_Unit.Length);

            // Only as many characters as the field holds are encoded, so longer text is cut; a
            // 20-character name going into a 16-byte field keeps its first 16 characters. The
            // ASCII encoding turns non-ASCII characters into '?'.
            Encoding.ASCII.GetBytes(_Director.Customer, 0, Math.Min(_Director.Customer.Length, rlfBuffer.str_Customer.Length), rlfBuffer.str_Customer, 0);
            Encoding.ASCII.GetBytes(_Director.SerialNumber, 0, Math.Min(_Director.SerialNumber.Length, rlfBuffer.str_SerialNumber.Length), rlfBuffer.str_SerialNumber, 0);
            Encoding.ASCII.GetBytes(_Director.Unit, 0, Math.Min(_Director.Unit.Length, rlfBuffer.str_Unit.Length), rlfBuffer.str_Unit, 0);

            rlfBuffer.us_N_S01 = (ushort)_Director.ErrorWarningCounters["AIR_A01"].Val;
            rlfBuffer.us_N_S02 = (ushort)_Director.ErrorWarningCounters["AIR_A02"].Val;
            rlfBuffer.us_N_S08 = (ushort)_Director.ErrorWarningCounters["AIR_A08"].Val;
            rlfBuffer.us_N_S10 = (ushort)_Director.ErrorWarningCounters["AIR_A10"].Val;
            rlfBuffer.us_N_S16 = (ushort)_Director.ErrorWarningCounters["AIR_A16"].Val;
            rlfBuffer.us_N_S17 = (ushort)_Director.ErrorWarningCounters["AIR_A17"].Val;
            rlfBuffer.us_N_S18 = (ushort)_Director.ErrorWarningCounters["AIR_A18"].Val;
            rlfBuffer.us_N_S19 = (ushort)_Director.ErrorWarningCounters["AIR_A19"].Val;
            rlfBuffer.us_N_S20 = (ushort)_Director.ErrorWarningCounters["AIR_A20"].Val;

            // Each temperature is written twice, into the us_ field and into the f_ field, both
            // from the same value narrowed to ushort.
            rlfBuffer.us_ExtMaxTemp = (ushort)_Director.Temperatures["AIR_EXTMAXTEMP"].Val;
            rlfBuffer.us_IntMinTemp = (ushort)_Director.Temperatures["AIR_INTMINTEMP"].Val;
            rlfBuffer.f_ExtMaxTemp = (ushort)_Director.Temperatures["AIR_EXTMAXTEMP"].Val;
            rlfBuffer.f_IntMinTemp = (ushort)_Director.Temperatures["AIR_INTMINTEMP"].Val;

            // Operation times are copied without a cast and keep their full width.
            rlfBuffer.ui_UnitTime = _Director.OperationTimes["AIR_IFANOPTIME"].Val;
            rlfBuffer.ui_CompressorTime = _Director.OperationTimes["AIR_COMPOPTIME"].Val;

            // ST, H1 and H2 are each written twice, to a us_ field and an f_ field, from the same
            // value narrowed to ushort.
            rlfBuffer.us_St_value = (ushort)_Director.Parameters["AIR_ST"].Val;
            rlfBuffer.us_H1_value = (ushort)_Director.Parameters["AIR_H1"].Val;
            rlfBuffer.us_H2_value = (ushort)_Director.Parameters["AIR_H2"].Val;
            rlfBuffer.f_St_value = (ushort)_Director.Parameters["AIR_ST"].Val;
            rlfBuffer.f_H1_value = (ushort)_Director.Parameters["AIR_H1"].Val;
            rlfBuffer.f_H2_value = (ushort)_Director.Parameters["AIR_H2"].Val;
            rlfBuffer.us_UnitDisplay = (ushort)_Director.Parameters["AIR_MEASUREUNIT"].Val;
            rlfBuffer.us_RegMode = (ushort)_Director.Parameters["AIR_REGMODE"].Val;
            rlfBuffer.us_Ad_value = (ushort)_Director.Parameters["AIR_MSADDRESS"].Val;

            // AIR_OPTIONS packs three settings into bit 0, bit 1 and bits 8–15. For 0x0A03 this
            // gives FANIFeature 1, LANSync 1 and CustExtension 0x0A; bits 2–7 are not stored.
            rlfBuffer.us_FANIFeature = (ushort)((_Director.Parameters["AIR_OPTIONS"].Val & 0x1) >> 0);
            rlfBuffer.us_LANSync = (ushort)((_Director.Parameters["AIR_OPTIONS"].Val & 0x2) >> 1);
            rlfBuffer.us_CustExtension = (ushort)((_Director.Parameters["AIR_OPTIONS"].Val & 0xFF00) >> 8);

            // Signalling slot n-1 holds parameter S(n). Slots with no parameter (2–6, 8, 10–14 and
            // 19) are written as zero.
            rlfBuffer.uc_Signalling[0] = (byte)_Director.Parameters["AIR_S01"].Val;
            rlfBuffer.uc_Signalling[1] = (byte)_Director.Parameters["AIR_S02"].Val;
            rlfBuffer.uc_Signalling[2] = 0;
            rlfBuffer.uc_Signalling[3] = 0;
            rlfBuffer.uc_Signalling[4] = 0;
            rlfBuffer.uc_Signalling[5] = 0;
            rlfBuffer.uc_Signalling[6] = 0;
            rlfBuffer.uc_Signalling[7] = (byte)_Director.Parameters["AIR_S08"].Val;
            rlfBuffer.uc_Signalling[8] = 0;
            rlfBuffer.uc_Signalling[9] = (byte)_Director.Parameters["AIR_S10"].Val;
            rlfBuffer.uc_Signalling[10] = 0;
            rlfBuffer.uc_Signalling[11] = 0;
            rlfBuffer.uc_Signalling[12] = 0;
            rlfBuffer.uc_Signalling[13] = 0;
            rlfBuffer.uc_Signalling[14] = 0;
            rlfBuffer.uc_Signalling[15] = (byte)_Director.Parameters["AIR_S16"].Val;
            rlfBuffer.uc_Signalling[16] = (byte)_Director.Parameters["AIR_S17"].Val;
            rlfBuffer.uc_Signalling[17] = (byte)_Director.Parameters["AIR_S18"].Val;
            rlfBuffer.uc_Signalling[18] = (byte)_Director.Parameters["AIR_S19"].Val;
            rlfBuffer.uc_Signalling[19] = 0;

            // The first 270 log slots are cleared so that slots past the current log read as
            // empty, since a zero system code marks where the reload stops.
            for (int i = 0; i < 270; ++i)
            {
                rlfBuffer.log_Errors_Array[i].uc_SystemCode = 0;
                rlfBuffer.log_Errors_Array[i].us_SCDelay = 0;
                rlfBuffer.log_Errors_Array[i].ts_TimeFromOrigin.Time = 0;
                rlfBuffer.log_Errors_Array[i].ts_TimeFromOrigin.Date = 0;
            }

            // Log entries are copied in order to the same index, with the code narrowed to byte
            // and the interval narrowed to ushort.
            for (int i = 0; i < _DeviceProtocolIstance.ErrorWarningLog.Count; ++i)
            {
                rlfBuffer.log_Errors_Array[i].uc_SystemCode = (byte)_DeviceProtocolIstance.ErrorWarningLog[i].SystemCode;
                rlfBuffer.log_Errors_Array[i].us_SCDelay = (ushort) _DeviceProtocolIstance.ErrorWarningLog[i].Interval;

                rlfBuffer.log_Errors_Array[i].ts_TimeFromOrigin.FromDateTime(_DeviceProtocolIstance.ErrorWarningLog[i].EventTime);
            }
        }

        /// <summary>
        /// Reverses FillRLFBuffer, overwriting the director's and protocol's current values with
        /// those in the record.
        /// </summary>
        void FillFromRLFBuffer(ref rlf_buffer rlfBuffer)
        {
            _DeviceProtocolIstance.FirmwareVersion = rlfBuffer.us_Firmware_Ver;
            // The trailing zero bytes of the fixed-length fields are not part of the texts.
            _Director.Customer = Encoding.ASCII.GetString(rlfBuffer.str_Customer).TrimEnd('\0');
            _Director.Unit = Encoding.ASCII.GetString(rlfBuffer.str_Unit).TrimEnd('\0');
            _Director.SerialNumber = Encoding.ASCII.GetString(rlfBuffer.str_SerialNumber).TrimEnd('\0');
            _Director.LastDownload = rlfBuffer.ts_LastDownload.ToDateTime();

            _Director.ErrorWarningCounters["AIR_A01"].Val = rlfBuffer.us_N_S01;
            _Director.ErrorWarningCounters["AIR_A02"].Val = rlfBuffer.us_N_S02;
            _Director.ErrorWarningCounters["AIR_A08"].Val = rlfBuffer.us_N_S08;
            _Director.ErrorWarningCounters["AIR_A10"].Val = rlfBuffer.us_N_S10;
            _Director.ErrorWarningCounters["AIR_A16"].Val = rlfBuffer.us_N_S16;
            _Director.ErrorWarningCounters["AIR_A17"].Val = rlfBuffer.us_N_S17;
            _Director.ErrorWarningCounters["AIR_A18"].Val = rlfBuffer.us_N_S18;
            _Director.ErrorWarningCounters["AIR_A19"].Val = rlfBuffer.us_N_S19;
            _Director.ErrorWarningCounters["AIR_A20"].Val = rlfBuffer.us_N_S20;

            // Each temperature is assigned twice, so the value that remains is the one read from
            // the f_ field.
            _Director.Temperatures["AIR_EXTMAXTEMP"].Val = rlfBuffer.us_ExtMaxTemp;
            _Director.Temperatures["AIR_INTMINTEMP"].Val = rlfBuffer.us_IntMinTemp;
            _Director.Temperatures["AIR_EXTMAXTEMP"].Val = (uint)rlfBuffer.f_ExtMaxTemp;
            _Director.Temperatures["AIR_INTMINTEMP"].Val = (uint)rlfBuffer.f_IntMinTemp;

            _Director.OperationTimes["AIR_IFANOPTIME"].Val = rlfBuffer.ui_UnitTime;
            _Director.OperationTimes["AIR_COMPOPTIME"].Val = rlfBuffer.ui_CompressorTime;

            // As with the temperatures, the second assignment from the f_ field is the value that
            // remains.
            _Director.Parameters["AIR_ST"].Val = rlfBuffer.us_St_value;
            _Director.Parameters["AIR_H1"].Val = rlfBuffer.us_H1_value;
            _Director.Parameters["AIR_H2"].Val = rlfBuffer.us_H2_value;
            _Director.Parameters["AIR_ST"].Val = (uint)rlfBuffer.f_St_value;
            _Director.Parameters["AIR_H1"].Val = (uint)rlfBuffer.f_H1_value;
            _Director.Parameters["AIR_H2"].Val = (uint)rlfBuffer.f_H2_value;
            _Director.Parameters["AIR_MEASUREUNIT"].Val = rlfBuffer.us_UnitDisplay;
            _Director.Parameters["AIR_REGMODE"].Val = rlfBuffer.us_RegMode;
            _Director.Parameters["AIR_MSADDRESS"].Val = rlfBuffer.us_Ad_value;
            // Rebuilds AIR_OPTIONS as the inverse of the split in FillRLFBuffer: CustExtension
            // 0x0A, LANSync 1 and FANIFeature 1 give 0x0A03. Each part is masked so a wider value
            // cannot spill into the other bits.
            UInt16 tmp_options = 0;
            tmp_options =(UInt16) ((rlfBuffer.us_CustExtension & 0xFF) << 8);
            tmp_options |= (UInt16)((rlfBuffer.us_LANSync & 0x01) << 1);
            tmp_options |= (UInt16)((rlfBuffer.us_FANIFeature) & 0x01);
            _Director.Parameters["AIR_OPTIONS"].Val = tmp_options;
            // Only the signalling slots that FillRLFBuffer fills from parameters are read back.
            _Director.Parameters["AIR_S01"].Val = rlfBuffer.uc_Signalling[0];
            _Director.Parameters["AIR_S02"].Val = rlfBuffer.uc_Signalling[1];
            _Director.Parameters["AIR_S08"].Val = rlfBuffer.uc_Signalling[7];
            _Director.Parameters["AIR_S10"].Val = rlfBuffer.uc_Signalling[9];
            _Director.Parameters["AIR_S16"].Val = rlfBuffer.uc_Signalling[15];
            _Director.Parameters["AIR_S17"].Val = rlfBuffer.uc_Signalling[16];
            _Director.Parameters["AIR_S18"].Val = rlfBuffer.uc_Signalling[17];
            _Director.Parameters["AIR_S19"].Val = rlfBuffer.uc_Signalling[18];

            int ewarCount;
            DateTime beginningDate;
            ulong delay;
            RawLogItemsCollection reloadedItems;
            // Counts the entries before the first zero system code, at most 270. If entries 0–4
            // are set and entry 5 is zero, ewarCount is 5.
            for (ewarCount = 0; ewarCount < 270; ++ewarCount)
            {
                if (rlfBuffer.log_Errors_Array[ewarCount].uc_SystemCode == 0)
                    break;
            }

            // The old log is cleared even when the record holds no entries, which leaves it empty.
            _DeviceProtocolIstance.ErrorWarningLog.Clear();
            // The log is rebuilt from the saved entries, however few.
            if (ewarCount > 0)
            {
                // The first entry's time seeds the collection with no gap before it, so it keeps
                // its saved time, and each entry is then added with its own delay.
                beginningDate = rlfBuffer.log_Errors_Array[0].ts_TimeFromOrigin.ToDateTime();
                reloadedItems = new RawLogItemsCollection(0, beginningDate);

                // Every index below ewarCount has a non-zero code, so the check inside this loop
                // passes for each of them.
                for (int i = 0; i < ewarCount; ++i)
                {
                    if (rlfBuffer.log_Errors_Array[i].uc_SystemCode > 0)
                    {
                        delay = rlfBuffer.log_Errors_Array[i].us_SCDelay;
                        reloadedItems.Add(rlfBuffer.log_Errors_Array[i].uc_SystemCode, delay);
                    }
                }
                _DeviceProtocolIstance.ErrorWarningLog.FillItemsCollectionFromReload(reloadedItems);
            }
                       
        }


        /// <summary>
        /// Does nothing, because the binary report holds no measurement items.
        /// </summary>
        public virtual void AddItem(ref MeasurementItem item)
        {
        }

        /// <summary>
        /// Always returns null, so a caller reading items gets none.
        /// </summary>
        public virtual MeasurementItem GetNextItem()
        {
            return null;
        }

        /// <summary>
        /// Writes the four-byte header "RLF" plus type 2 and then the record; on any error the
        /// partial file is removed and the exception is passed on to the caller.
        /// </summary>
        public virtual void Serialize()
        {
            BinaryWriter outFile = null;
            rlf_buffer rlfBuffer;

            try
            {
                // File.Create truncates any existing file with the same name.
                outFile = new BinaryWriter(System.IO.File.Create(_FileName));
                outFile.Write((byte)'R');
                outFile.Write((byte)'L');
                outFile.Write((byte)'F');// file signature, so we can recognize air rlf against normal ones
                outFile.Write((byte)2);// fixed, air report
                rlfBuffer = new rlf_buffer();
                FillRLFBuffer(ref rlfBuffer);
                // rlf_buffer.Write lays out the record after the header; Reload reads it back with
                // rlf_buffer.Read.
                rlfBuffer.Write(outFile);
                outFile.Close();
                // The flag is set only after the file is closed, so a failure leaves it false and
                // a later Dispose will try to write again.
                _Serialized = true;
            }
            catch
            {
                // outFile is still null when File.Create itself failed, and in that case nothing
                // is deleted.
                if (outFile != null)
                {
                    outFile.Close();
                    System.IO.File.Delete(_FileName);
                }
                throw;
            }

        }

        /// <summary>
        /// Writes only when asked to and nothing has been written yet; with the default false,
        /// writing is left to Dispose.
        /// </summary>
        public virtual void Close(bool serializeOnClose = false)
        {
            if (!_Serialized & serializeOnClose)
            {
                Serialize();
            }
        }

        /// <summary>
        /// Returns true only when the header reads "RLF" with type 2 and the record is read and
        /// applied. A wrong header, a missing or short file, or any exception gives false, and the
        /// exception is not passed on.
        /// </summary>
        public virtual bool Reload(ref uint parameter, ref string customer, ref string serialNumber, ref string unit)
        {
            BinaryReader inFile = null;
            rlf_buffer rlfBuffer;

            // A builder used to reload never writes its source, whether or not the reload succeeds.
            _Serialized = true;
            try
            {
                inFile = new BinaryReader(System.IO.File.OpenRead(_FileName));
                byte label1 = inFile.ReadByte();
                byte label2 = inFile.ReadByte();
                byte label3 = inFile.ReadByte();
                byte reportType = inFile.ReadByte();

                if (label1 == (byte)'R' && label2 == (byte)'L'
                    && label3 == (byte)'F' && reportType == 2)
                {
                    rlfBuffer = new rlf_buffer();
                    rlfBuffer.Read(inFile);
                    // The file is closed before the values are applied, so the director and
                    // protocol change only after a complete read.
                    inFile.Close();
                    FillFromRLFBuffer(ref rlfBuffer);
                    return true;
                }
                else
                {
                    inFile.Close();
                }
            }
            catch
            {
                if (inFile != null)
                    inFile.Close();
            }

            return false;
        }

        #endregion
    }
}
