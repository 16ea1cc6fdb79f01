/*
 * Saves a StandardComfortInfo and the device's error and warning log into a fixed-layout binary
 * file with the .rlf extension, and loads such a file back into the same objects. Serialize writes
 * a four-byte header and then the buffer that FillRLFBuffer fills. Reload checks that header,
 * reads the buffer, and has FillFromRLFBuffer copy it back into the info object and the shared
 * DeviceProtocol instance. The _Serialized flag links the two paths: once a save succeeds or a
 * reload starts, Dispose and Close no longer write the file. Both fill methods use the same
 * dictionary keys and the same options bit layout, so a change to one must be mirrored in the
 * other.
 */
namespace NorvoLix
{
    using System;
    using System.IO;

    /// <summary>
    /// Disposing an instance writes the file unless a save has already succeeded or a reload has
    /// been started.
    /// </summary>
    public class StandardComfortRLFReportBuilder : IReportBuilder
    {
        /// <summary>
        /// Read from when saving and overwritten field by field when reloading.
        /// </summary>
        protected StandardComfortInfo _Director;
        protected string _FileName;
        /// <summary>
        /// Becomes true after a successful Serialize or at the start of Reload, and stops Dispose
        /// and Close from writing again.
        /// </summary>
        protected bool _Serialized;

        /// <summary>
        /// A reference to the shared protocol object, taken once here; its firmware version and
        /// error log are read on save and replaced on reload.
        /// </summary>
        protected DeviceProtocol _DeviceProtocolIstance;

        public StandardComfortRLFReportBuilder(string fileName, StandardComfortInfo info)
        {
            _Serialized     = false;
            
            // Any extension the caller gives is replaced, so "report.txt" becomes "report.rlf" and
            // a name with no extension gets ".rlf" added.
            _FileName       = System.IO.Path.ChangeExtension(fileName, ".rlf");
            _Director       = info;
            _DeviceProtocolIstance = DeviceProtocol.Istance;

        }

        //-----------------------------------------------------------------------------------------------------
        public virtual void Dispose()
        {
            // If an earlier Serialize failed, the flag is still false and this call tries the save
            // again, so Dispose can throw.
            if (!_Serialized)
            {
                Serialize();
            }
        }

        /// <summary>
        /// Copies every saved value into the buffer. The keys used here must exist in the info
        /// dictionaries, because each lookup is made without a check.
        /// </summary>
        private void FillRLFBuffer(ref rlf_buffer rlfBuffer)
        {
            rlfBuffer.ts_LastDownload.FromDateTime(_Director.LastDownload);
            rlfBuffer.us_Firmware_Ver = (UInt16)_DeviceProtocolIstance.FirmwareVersion;
            // The text fields are zeroed first, so a shorter string is followed by zero bytes that
            // FillFromRLFBuffer trims off on reload.
            System.Array.Clear(rlfBuffer.str_Customer, 0, rlfBuffer.str_Customer.Length);
            System.Array.Clear(rlfBuffer.str_SerialNumber, 0, rlfBuffer.str_SerialNumber.Length);
            System.Array.Clear(rlfBuffer.str_Unit, 0, rlfBuffer.str_Unit.Length);
            // At most the field's length in characters is encoded, and ASCII gives one byte per
            // character, so a longer string is cut to fit. Characters outside ASCII become '?'.
            System.Text.Encoding.ASCII.GetBytes(_Director.Customer, 0, Math.Min(_Director.Customer.Length, rlfBuffer.str_Customer.Length), rlfBuffer.str_Customer, 0);
            System.Text.Encoding.ASCII.GetBytes(_Director.SerialNumber, 0, Math.Min(_Director.SerialNumber.Length, rlfBuffer.str_SerialNumber.Length), rlfBuffer.str_SerialNumber, 0);
            System.Text.Encoding.ASCII.GetBytes(_Director.Unit, 0, Math.Min(_Director.Unit.Length, rlfBuffer.str_Unit.Length), rlfBuffer.str_Unit, 0);
            // The ushort cast keeps only the low 16 bits in an unchecked context, so a counter of
            // 70000 would be saved as 4464.
            rlfBuffer.us_N_S01 = (ushort)_Director.ErrorWarningCounters["STD_A01"].Val;
            rlfBuffer.us_N_S02 = (ushort)_Director.ErrorWarningCounters["STD_A02"].Val;
            rlfBuffer.us_N_S03 = (ushort)_Director.ErrorWarningCounters["STD_A03"].Val;
            rlfBuffer.us_N_S04 = (ushort)_Director.ErrorWarningCounters["STD_A04"].Val;
            rlfBuffer.us_N_S05 = (ushort)_Director.ErrorWarningCounters["STD_A05"].Val;
            rlfBuffer.us_N_S06 = (ushort)_Director.ErrorWarningCounters["STD_A06"].Val;
            rlfBuffer.us_N_S07 = (ushort)_Director.ErrorWarningCounters["STD_A07"].Val;
            rlfBuffer.us_N_S08 = (ushort)_Director.ErrorWarningCounters["STD_A08"].Val;
            rlfBuffer.us_N_S09 = (ushort)_Director.ErrorWarningCounters["STD_A09"].Val;
            rlfBuffer.us_N_S10 = (ushort)_Director.ErrorWarningCounters["STD_A10"].Val;
            rlfBuffer.us_N_S11 = (ushort)_Director.ErrorWarningCounters["STD_A11"].Val;
            rlfBuffer.us_N_S12 = (ushort)_Director.ErrorWarningCounters["STD_A12"].Val;
            rlfBuffer.us_N_S13 = (ushort)_Director.ErrorWarningCounters["STD_A13"].Val;
            rlfBuffer.us_N_S14 = (ushort)_Director.ErrorWarningCounters["STD_A14"].Val;
            rlfBuffer.us_N_S15 = (ushort)_Director.ErrorWarningCounters["STD_A15"].Val;
            rlfBuffer.us_N_S16 = (ushort)_Director.ErrorWarningCounters["STD_A16"].Val;
            rlfBuffer.us_N_S17 = (ushort)_Director.ErrorWarningCounters["STD_A17"].Val;
            rlfBuffer.us_N_S18 = (ushort)_Director.ErrorWarningCounters["STD_A18"].Val;
            rlfBuffer.us_N_S19 = (ushort)_Director.ErrorWarningCounters["STD_A19"].Val;
            rlfBuffer.us_N_S20 = (ushort)_Director.ErrorWarningCounters["STD_A20"].Val;

            rlfBuffer.us_ExtMaxTemp = (ushort)_Director.Temperatures["STD_EXTMAXTEMP"].Val;
            rlfBuffer.us_IntMinTemp = (ushort)_Director.Temperatures["STD_INTMINTEMP"].Val;
            // The f_ fields receive the same ushort-truncated value as the us_ fields above them,
            // so both copies in the file hold the same whole number.
            rlfBuffer.f_ExtMaxTemp = (ushort)_Director.Temperatures["STD_EXTMAXTEMP"].Val;
            rlfBuffer.f_IntMinTemp = (ushort)_Director.Temperatures["STD_INTMINTEMP"].Val;

            rlfBuffer.ui_UnitTime = _Director.OperationTimes["STD_IFANOPTIME"].Val;
            rlfBuffer.ui_CompressorTime = _Director.OperationTimes["STD_COMPOPTIME"].Val;

            rlfBuffer.us_St_value = (ushort)_Director.Parameters["STD_ST"].Val;
            rlfBuffer.us_H1_value = (ushort)_Director.Parameters["STD_H1"].Val;
            rlfBuffer.us_Fi_value = (ushort)_Director.Parameters["STD_Fi"].Val;
            rlfBuffer.us_H2_value = (ushort)_Director.Parameters["STD_H2"].Val;
            rlfBuffer.f_St_value = (ushort)_Director.Parameters["STD_ST"].Val;
            rlfBuffer.f_H1_value = (ushort)_Director.Parameters["STD_H1"].Val;
            rlfBuffer.f_Fi_value = (ushort)_Director.Parameters["STD_Fi"].Val;
            rlfBuffer.f_H2_value = (ushort)_Director.Parameters["STD_H2"].Val;

            rlfBuffer.us_UnitDisplay = (ushort)_Director.Parameters["STD_MEASUREUNIT"].Val;
            rlfBuffer.us_Ad_value = (ushort)_Director.Parameters["STD_MSADDRESS"].Val;


            // STD_OPTIONS is split into fields: bit 0, bit 1, bit 5, bit 6, bits 8–11 and bits
            // 12–15. Bits 2–4 and 7 are not stored, so 0x0085 reloads as 0x0001.
            rlfBuffer.us_FANIFeature = (ushort)(_Director.Parameters["STD_OPTIONS"].Val & 0x0001);
            rlfBuffer.us_LANSync = (ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0x0002) >> 1);
            rlfBuffer.us_CustExtension = (ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0x0F00) >> 8);
            rlfBuffer.us_StandBy = (ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0x0020) >> 5);
            rlfBuffer.us_AlarmRelay = (ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0x0040) >> 6);
            rlfBuffer.us_PasswdOffset = (ushort)((_Director.Parameters["STD_OPTIONS"].Val & 0xF000) >> 12);

            // Each signalling parameter is cast to a byte, so only its low 8 bits are saved.
            rlfBuffer.uc_Signalling[0] = (byte)_Director.Parameters["STD_S01"].Val;
            rlfBuffer.uc_Signalling[1] = (byte)_Director.Parameters["STD_S02"].Val;
            rlfBuffer.uc_Signalling[2] = (byte)_Director.Parameters["STD_S03"].Val;
            rlfBuffer.uc_Signalling[3] = (byte)_Director.Parameters["STD_S04"].Val;
            rlfBuffer.uc_Signalling[4] = (byte)_Director.Parameters["STD_S05"].Val;
            rlfBuffer.uc_Signalling[5] = (byte)_Director.Parameters["STD_S06"].Val;
            rlfBuffer.uc_Signalling[6] = (byte)_Director.Parameters["STD_S07"].Val;
            rlfBuffer.uc_Signalling[7] = (byte)_Director.Parameters["STD_S08"].Val;
            rlfBuffer.uc_Signalling[8] = (byte)_Director.Parameters["STD_S09"].Val;
            rlfBuffer.uc_Signalling[9] = (byte)_Director.Parameters["STD_S10"].Val;
            rlfBuffer.uc_Signalling[10] = (byte)_Director.Parameters["STD_S11"].Val;
            rlfBuffer.uc_Signalling[11] = (byte)_Director.Parameters["STD_S12"].Val;
            rlfBuffer.uc_Signalling[12] = (byte)_Director.Parameters["STD_S13"].Val;
            rlfBuffer.uc_Signalling[13] = (byte)_Director.Parameters["STD_S14"].Val;
            rlfBuffer.uc_Signalling[14] = (byte)_Director.Parameters["STD_S15"].Val;
            rlfBuffer.uc_Signalling[15] = (byte)_Director.Parameters["STD_S16"].Val;
            rlfBuffer.uc_Signalling[16] = (byte)_Director.Parameters["STD_S17"].Val;
            rlfBuffer.uc_Signalling[17] = (byte)_Director.Parameters["STD_S18"].Val;
            rlfBuffer.uc_Signalling[18] = (byte)_Director.Parameters["STD_S19"].Val;
            // Nineteen parameters fill slots 0–18, and the last slot is always written as zero.
            rlfBuffer.uc_Signalling[19] = 0;

            // All 270 log slots are zeroed first. The unused tail therefore has system code 0,
            // which FillFromRLFBuffer treats as the end of the log.
            for (int i = 0; i < 270; i++)
            {
                rlfBuffer.log_Errors_Array[i].uc_SystemCode = 0;
                rlfBuffer.log_Errors_Array[i].us_SCDelay = 0;
                rlfBuffer.log_Errors_Array[i].ts_TimeFromOrigin.Time = 0;
                rlfBuffer.log_Errors_Array[i].ts_TimeFromOrigin.Date = 0;

            }
            // The live log entries overwrite the first slots in order, and each one's event time
            // is stored with it.
            for (int i = 0; i < _DeviceProtocolIstance.ErrorWarningLog.Count; i++)
            {
                rlfBuffer.log_Errors_Array[i].uc_SystemCode = (byte)_DeviceProtocolIstance.ErrorWarningLog[i].SystemCode;
                rlfBuffer.log_Errors_Array[i].us_SCDelay = (ushort)_DeviceProtocolIstance.ErrorWarningLog[i].Interval;
                rlfBuffer.log_Errors_Array[i].ts_TimeFromOrigin.FromDateTime(_DeviceProtocolIstance.ErrorWarningLog[i].EventTime);
            }
        }
        /// <summary>
        /// Reverses FillRLFBuffer, writing into both the info object and the shared protocol
        /// instance, so a reload also changes the state other code sees through
        /// DeviceProtocol.Istance.
        /// </summary>
        private void FillFromRLFBuffer(ref rlf_buffer rlfBuffer)
        {
            _DeviceProtocolIstance.FirmwareVersion = rlfBuffer.us_Firmware_Ver;
            // The fixed-size fields are decoded whole and their zero padding is trimmed off.
            _Director.Customer = System.Text.Encoding.ASCII.GetString(rlfBuffer.str_Customer).TrimEnd('\0');
            _Director.Unit = System.Text.Encoding.ASCII.GetString(rlfBuffer.str_Unit).TrimEnd('\0');
            _Director.SerialNumber = System.Text.Encoding.ASCII.GetString(rlfBuffer.str_SerialNumber).TrimEnd('\0');

            _Director.LastDownload = rlfBuffer.ts_LastDownload.ToDateTime();
            _Director.ErrorWarningCounters["STD_A01"].Val = rlfBuffer.us_N_S01;
            _Director.ErrorWarningCounters["STD_A02"].Val = rlfBuffer.us_N_S02;
            _Director.ErrorWarningCounters["STD_A03"].Val = rlfBuffer.us_N_S03;
            _Director.ErrorWarningCounters["STD_A04"].Val = rlfBuffer.us_N_S04;
            _Director.ErrorWarningCounters["STD_A05"].Val = rlfBuffer.us_N_S05;
            _Director.ErrorWarningCounters["STD_A06"].Val = rlfBuffer.us_N_S06;
            _Director.ErrorWarningCounters["STD_A07"].Val = rlfBuffer.us_N_S07;
            _Director.ErrorWarningCounters["STD_A08"].Val = rlfBuffer.us_N_S08;
            _Director.ErrorWarningCounters["STD_A09"].Val = rlfBuffer.us_N_S09;
            _Director.ErrorWarningCounters["STD_A10"].Val = rlfBuffer.us_N_S10;
            _Director.ErrorWarningCounters["STD_A11"].Val = rlfBuffer.us_N_S11;
            _Director.ErrorWarningCounters["STD_A12"].Val = rlfBuffer.us_N_S12;
            _Director.ErrorWarningCounters["STD_A13"].Val = rlfBuffer.us_N_S13;
            _Director.ErrorWarningCounters["STD_A14"].Val = rlfBuffer.us_N_S14;
            _Director.ErrorWarningCounters["STD_A15"].Val = rlfBuffer.us_N_S15;
            _Director.ErrorWarningCounters["STD_A16"].Val = rlfBuffer.us_N_S16;
            _Director.ErrorWarningCounters["STD_A17"].Val = rlfBuffer.us_N_S17;
            _Director.ErrorWarningCounters["STD_A18"].Val = rlfBuffer.us_N_S18;
            _Director.ErrorWarningCounters["STD_A19"].Val = rlfBuffer.us_N_S19;
            _Director.ErrorWarningCounters["STD_A20"].Val = rlfBuffer.us_N_S20;

            // Each temperature is set twice, and the later assignment from the f_ field is the
            // value that remains.
            _Director.Temperatures["STD_EXTMAXTEMP"].Val = rlfBuffer.us_ExtMaxTemp;
            _Director.Temperatures["STD_INTMINTEMP"].Val = rlfBuffer.us_IntMinTemp;
            _Director.Temperatures["STD_EXTMAXTEMP"].Val = (uint)rlfBuffer.f_ExtMaxTemp;
            _Director.Temperatures["STD_INTMINTEMP"].Val = (uint)rlfBuffer.f_IntMinTemp;

            _Director.OperationTimes["STD_IFANOPTIME"].Val = rlfBuffer.ui_UnitTime;
            _Director.OperationTimes["STD_COMPOPTIME"].Val = rlfBuffer.ui_CompressorTime;

            _Director.Parameters["STD_ST"].Val = rlfBuffer.us_St_value;
            _Director.Parameters["STD_H1"].Val = rlfBuffer.us_H1_value;
            _Director.Parameters["STD_Fi"].Val = rlfBuffer.us_Fi_value;
            _Director.Parameters["STD_H2"].Val = rlfBuffer.us_H2_value;
            // As with the temperatures, the f_ values assigned here replace the us_ values set
            // just above.
            _Director.Parameters["STD_ST"].Val = (uint)rlfBuffer.f_St_value;
            _Director.Parameters["STD_H1"].Val = (uint)rlfBuffer.f_H1_value;
            _Director.Parameters["STD_Fi"].Val = (uint)rlfBuffer.f_Fi_value;
            _Director.Parameters["STD_H2"].Val = (uint)rlfBuffer.f_H2_value;

            _Director.Parameters["STD_MEASUREUNIT"].Val = rlfBuffer.us_UnitDisplay;
            _Director.Parameters["STD_MSADDRESS"].Val = rlfBuffer.us_Ad_value;


            // Rebuilds STD_OPTIONS from the same bit positions used in FillRLFBuffer. Each field
            // is masked to its width first, so a stray high bit cannot spill into a neighbouring
            // field.
            UInt16 temp = 0;
            temp = (UInt16)((rlfBuffer.us_CustExtension & 0xF) << 8);
            temp |= (UInt16)((rlfBuffer.us_LANSync & 0x01) << 1);
            temp |= (UInt16)(rlfBuffer.us_FANIFeature & 0x01);
            temp |= (UInt16)((rlfBuffer.us_StandBy & 0x01) << 5);
            temp |= (UInt16)((rlfBuffer.us_AlarmRelay & 0x01) << 6);
            temp |= (UInt16)((rlfBuffer.us_PasswdOffset & 0x0F) << 12);
            _Director.Parameters["STD_OPTIONS"].Val = temp; 

            _Director.Parameters["STD_S01"].Val = rlfBuffer.uc_Signalling[0];
            _Director.Parameters["STD_S02"].Val = rlfBuffer.uc_Signalling[1];
            _Director.Parameters["STD_S03"].Val = rlfBuffer.uc_Signalling[2];
            _Director.Parameters["STD_S04"].Val = rlfBuffer.uc_Signalling[3];
            _Director.Parameters["STD_S05"].Val = rlfBuffer.uc_Signalling[4];
            _Director.Parameters["STD_S06"].Val = rlfBuffer.uc_Signalling[5];
            _Director.Parameters["STD_S07"].Val = rlfBuffer.uc_Signalling[6];
            _Director.Parameters["STD_S08"].Val = rlfBuffer.uc_Signalling[7];
            _Director.Parameters["STD_S09"].Val = rlfBuffer.uc_Signalling[8];
            _Director.Parameters["STD_S10"].Val = rlfBuffer.uc_Signalling[9];
            _Director.Parameters["STD_S11"].Val = rlfBuffer.uc_Signalling[10];
            _Director.Parameters["STD_S12"].Val = rlfBuffer.uc_Signalling[11];
            _Director.Parameters["STD_S13"].Val = rlfBuffer.uc_Signalling[12];
            _Director.Parameters["STD_S14"].Val = rlfBuffer.uc_Signalling[13];
            _Director.Parameters["STD_S15"].Val = rlfBuffer.uc_Signalling[14];
            _Director.Parameters["STD_S16"].Val = rlfBuffer.uc_Signalling[15];
            _Director.Parameters["STD_S17"].Val = rlfBuffer.uc_Signalling[16];
            _Director.Parameters["STD_S18"].Val = rlfBuffer.uc_Signalling[17];
            _Director.Parameters["STD_S19"].Val = rlfBuffer.uc_Signalling[18];

            // Counts the leading entries with a nonzero system code and stops at the first zero or
            // after 270. Entries after a zero slot are ignored.
            int elementCount = 0;
            for (; elementCount < 270; elementCount++)
            {
                if (rlfBuffer.log_Errors_Array[elementCount].uc_SystemCode == 0)
                    break;
            }
            // The live log is emptied before reloading, so an empty saved log ends as an empty
            // live log.
            _DeviceProtocolIstance.ErrorWarningLog.Clear();
            // An empty log leaves the log cleared; any saved entry, even a single one, is reloaded.
            if (elementCount > 0)
            {
                // The first entry's time seeds the collection with no gap before it, so it keeps
                // its saved time; the loop below then adds every entry, including entry 0.
                DateTime dt = rlfBuffer.log_Errors_Array[0].ts_TimeFromOrigin.ToDateTime();
                ulong temp_ul;
                RawLogItemsCollection errorItemsCollection = new RawLogItemsCollection(0, dt);

                for (int i = 0; i < elementCount; i++)
                {
                    if (rlfBuffer.log_Errors_Array[i].uc_SystemCode > 0)
                    {
                        // For entries other than the first, only the system code and the saved
                        // delay are passed on; their stored timestamps are not read.
                        temp_ul = rlfBuffer.log_Errors_Array[i].us_SCDelay;
                        errorItemsCollection.Add(rlfBuffer.log_Errors_Array[i].uc_SystemCode, temp_ul);
                    }
                }
                // Replaces the live log contents with the rebuilt collection.
                _DeviceProtocolIstance.ErrorWarningLog.FillItemsCollectionFromReload(errorItemsCollection);
            }
        }

        public virtual void AddItem(ref MeasurementItem item)
        {

        }

        public virtual MeasurementItem GetNextItem()
        {
            return null;
        }

        public virtual void Serialize()
        {
            // Declared outside the try so the catch block can close the writer and remove the
            // partly written file.
            BinaryWriter bw = null;
            try
            {
                // File.Create replaces any file that already exists with this name.
                bw = new BinaryWriter(File.Create(_FileName));
                bw.Write((byte)'R');
                bw.Write((byte)'L');
                bw.Write((byte)'F');
                // The four-byte header is the letters R, L, F followed by layout version 2, which
                // Reload checks before reading anything else.
                bw.Write((byte)2);

                rlf_buffer HeadBuffer = new rlf_buffer();
                FillRLFBuffer(ref HeadBuffer);
                // The whole buffer is written in one call, so the file is the header plus one
                // fixed-size record.
                HeadBuffer.Write(bw);

                bw.Close();
                _Serialized = true;
            }
            catch
            {
                // If File.Create itself failed, the writer is null, so nothing is closed or
                // deleted and the error still propagates.
                if (bw != null)
                {
                    bw.Close();
                    File.Delete(_FileName);
                }
                // The exception is rethrown and _Serialized stays false, so a later Dispose or
                // Close(true) will try the save again.
                throw;
            }
        }

        public virtual void Close(bool serializeOnClose = false)
        {
            // With the default false this call writes nothing, but a later Dispose still saves if
            // no save has succeeded yet.
            if (!_Serialized & serializeOnClose)
            {
                Serialize();
            }
        }

        /// <summary>
        /// Returns true only when the header matches and the buffer is read and applied. A wrong
        /// header or any exception returns false, and an exception raised while filling can leave
        /// some fields already changed.
        /// </summary>
        public virtual bool Reload(ref UInt32 parameter, ref string customer, ref string serialNumber, ref string unit)
        {
            BinaryReader br = null;
            // Set before reading, so a builder used to reload never writes over its source, even
            // when the reload fails.
            _Serialized = true;
            try
            {
                br = new BinaryReader(File.OpenRead(_FileName));

                byte label1 = br.ReadByte();
                byte label2 = br.ReadByte();
                byte label3 = br.ReadByte();
                byte lblVersion = br.ReadByte();

                // A file with a different version byte or different letters is rejected before the
                // info object or the log is touched.
                if ((label1 == (byte)'R') && (label2 == (byte)'L') && (label3 == (byte)'F') && (lblVersion == 2))
                {

                    rlf_buffer HeadBuffer = new rlf_buffer();
                    HeadBuffer.Read(br);

                    // The reader is closed before the fill, so the file is released even if
                    // applying the data throws.
                    br.Close();
                    FillFromRLFBuffer(ref HeadBuffer);
                    return true;
                }

                br.Close();
                return false;
            }
            catch
            {
                // Exceptions are swallowed here rather than rethrown, so callers learn of a
                // failure only from the false result.
                if (br != null)
                {
                    br.Close();
                }
            }
            return false;
        }
    }
}
