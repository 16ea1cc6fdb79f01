/*
 * Binary record types that are written to and read back from a BinaryWriter or BinaryReader field
 * by field, in a fixed order. TChartPacket is one chart sample: two integers, four doubles and
 * three integers, 52 bytes in all. log_errors_record is a byte, a ushort and a nested TTimeStamp.
 * rlf_buffer is a large block of counts, temperatures, three 64-byte text fields, 270 error
 * records, settings and a 20-byte signalling area. Each Read must take fields in exactly the order
 * and widths its Write produces, because nothing in the stream marks where a field starts. Only
 * TChartPacket.Read catches failures; the other Read methods have no handler of their own.
 */
using System;
using System.IO;

namespace NorvoLix
{
    /// <summary>
    /// One chart sample as stored after the RDF file header; StandardComfortRDFReportBuilder fills
    /// it from a MeasurementItem and later turns it back into one.
    /// </summary>
    public class TChartPacket
    {
        /// <summary>
        /// Holds the Time and Date integers of a TTimeStamp, so new TTimeStamp(iTime, iDate)
        /// rebuilds the same moment.
        /// </summary>
        public int iTime;
        public int iDate;
        /// <summary>
        /// Sensor readings in whole units: the RDF builder stores the raw value divided by 10, so a
        /// raw 235 is kept as 23.5.
        /// </summary>
        public double dS1;
        public double dS2;
        public double dS3;
        public double dS4;
        /// <summary>
        /// Situation flags, stored as 0 or 1 by the RDF builder.
        /// </summary>
        public int iSitF;
        public int iSitT;
        public int iSitS;
    
        /// <summary>
        /// Writes 52 bytes in BinaryWriter's little-endian layout: 4 + 4 for time and date, 8 for
        /// each of the four doubles, then 4 for each situation flag.
        /// </summary>
        public void Write(System.IO.BinaryWriter fs)
        {
            fs.Write(iTime);
            fs.Write(iDate);
            fs.Write(dS1);
            fs.Write(dS2);
            fs.Write(dS3);
            fs.Write(dS4);
            fs.Write(iSitF);
            fs.Write(iSitT);
            fs.Write(iSitS);
        }
        /// <summary>
        /// Reads one packet in the same order Write uses and returns false instead of throwing when
        /// the stream fails; the RDF reader relies on this to detect the end of the file.
        /// </summary>
        public bool Read(System.IO.BinaryReader fs)
        {
            bool bRes = false;

            try
            {
                iTime = fs.ReadInt32();
                iDate = fs.ReadInt32();
                dS1 = fs.ReadDouble();
                dS2 = fs.ReadDouble();
                dS3 = fs.ReadDouble();
                dS4 = fs.ReadDouble();
                iSitF = fs.ReadInt32();
                iSitT = fs.ReadInt32();
                iSitS = fs.ReadInt32();

                // Set only after all nine fields were read. A packet cut short at the end of the
                // file has already overwritten the earlier fields, yet it still returns false.
                bRes = true;
            }
            catch
            {
            }

            return (bRes);
        }
    }

    /// <summary>
    /// One logged error: a system code, a delay counted from switch-on, and a time stamp.
    /// </summary>
    public class log_errors_record
    {
        public log_errors_record()
        {
        }
        /* Error System Code (See enumerative declared in SYSERR.h file) */
        public byte uc_SystemCode;               /* 1 Byte	 */
        /* Time delay in tens of seconds from the unit switch on */
        public ushort us_SCDelay;                 /* 2 Byte	 */
        /* Error reported Time Stamp */
        public TTimeStamp ts_TimeFromOrigin = new TTimeStamp();  /* 4 Byte	 */
        /// <summary>
        /// Writes the code (1 byte) and the delay (2 bytes), then hands the time stamp to
        /// TTimeStamp.Write, so the record's total size depends on that type.
        /// </summary>
        public void Write(System.IO.BinaryWriter fs)
        {
            fs.Write(uc_SystemCode);               /* 1 Byte	 */
            fs.Write(us_SCDelay);                 /* 2 Byte	 */
            ts_TimeFromOrigin.Write(fs);
        }    
        /// <summary>
        /// Mirror of Write. It reads into this object's existing fields, including the time stamp
        /// object created by the field initializer.
        /// </summary>
        public void Read(System.IO.BinaryReader fs)
        {
            uc_SystemCode = fs.ReadByte();              /* 1 Byte	 */
            us_SCDelay = fs.ReadUInt16();                 /* 2 Byte	 */
            ts_TimeFromOrigin.Read(fs);
        }
    }

    /// <summary>
    /// Fixed-layout block of unit data. The constructor sets the array sizes, and those sizes
    /// decide how many bytes Read consumes and Write emits.
    /// </summary>
    public class rlf_buffer
    {
        public rlf_buffer()
        {
            // ts_LastDownload already exists here because field initializers run before the
            // constructor body.
            ts_LastDownload.Time = 0;
            ts_LastDownload.Date = 0;
            us_Firmware_Ver = 0;
            us_N_S01 = 0;
            us_N_S02 = 0;
            us_N_S03 = 0;
            us_N_S04 = 0;
            us_N_S05 = 0;
            us_N_S06 = 0;
            us_N_S07 = 0;
            us_N_S08 = 0;
            us_N_S09 = 0;
            us_N_S10 = 0;
            us_N_S11 = 0;
            us_N_S12 = 0;
            us_N_S13 = 0;
            us_N_S14 = 0;
            us_N_S15 = 0;
            us_N_S16 = 0;
            us_N_S17 = 0;
            us_N_S18 = 0;
            us_N_S19 = 0;
            us_N_S20 = 0;

            us_ExtMaxTemp = 0;
            us_IntMinTemp = 0;
            f_ExtMaxTemp = 0;
            f_IntMinTemp = 0;

            ui_UnitTime = 0;
            ui_CompressorTime = 0;

            // 64 bytes each for customer, unit and serial number. Write emits the whole array,
            // padding included, and Read asks for exactly this many bytes.
            str_Customer = new byte[64];
            str_Unit = new byte[64];
            str_SerialNumber = new byte[64];

            // All 270 records are created up front because Read fills existing records in place
            // rather than creating them; a null entry would make both Read and Write throw.
            log_Errors_Array = new log_errors_record[270];
            for (int i = 0; i < log_Errors_Array.Length; i++)
            {
                log_Errors_Array[i] = new log_errors_record();
            }

            us_St_value = 0;
            us_H1_value = 0;
            us_Fi_value = 0;
            us_H2_value = 0;
            f_St_value = 0;
            f_H1_value = 0;
            f_Fi_value = 0;
            f_H2_value = 0;

            us_UnitDisplay = 0;
            us_RegMode = 0;
            us_Ad_value = 0;
            us_FANIFeature = 0;
            us_LANSync = 0;
            us_CustExtension = 0;
            us_StandBy = 0;
            us_AlarmRelay = 0;
            us_PasswdOffset = 0;

            // The 20-byte signalling area is the last field in the stream.
            uc_Signalling = new byte[20];
        }
        // LAST DOWNLOAD DATE       
        public TTimeStamp ts_LastDownload = new TTimeStamp();
        // FIRMWARE VERSION	
        public ushort us_Firmware_Ver;
        // QUANTITY OF  S1 SAMPLES
        public ushort us_N_S01;
        // QUANTITY OF  S2 SAMPLES
        public ushort us_N_S02;
        // QUANTITY OF  S3 SAMPLES
        public ushort us_N_S03;
        // QUANTITY OF  S4 SAMPLES
        public ushort us_N_S04;
        // QUANTITY OF  S5 SAMPLES
        public ushort us_N_S05;
        // QUANTITY OF  S6 SAMPLES
        public ushort us_N_S06;
        // QUANTITY OF  S7 SAMPLES
        public ushort us_N_S07;
        // QUANTITY OF  S8 SAMPLES
        public ushort us_N_S08;
        // QUANTITY OF  S9 SAMPLES
        public ushort us_N_S09;
        // QUANTITY OF  S10 SAMPLES
        public ushort us_N_S10;
        // QUANTITY OF  S11 SAMPLES
        public ushort us_N_S11;
        // QUANTITY OF  S12 SAMPLES
        public ushort us_N_S12;
        // QUANTITY OF  S13 SAMPLES
        public ushort us_N_S13;
        // QUANTITY OF  S14 SAMPLES
        public ushort us_N_S14;
        // QUANTITY OF  S15 SAMPLES
        public ushort us_N_S15;
        // QUANTITY OF  S16 SAMPLES
        public ushort us_N_S16;
        // QUANTITY OF  S17 SAMPLES
        public ushort us_N_S17;
        // QUANTITY OF  S18 SAMPLES
        public ushort us_N_S18;
        // QUANTITY OF  S19 SAMPLES
        public ushort us_N_S19;
        // QUANTITY OF  S20 SAMPLES
        public ushort us_N_S20;

        public ushort us_ExtMaxTemp;
        public ushort us_IntMinTemp;
        public float f_ExtMaxTemp;
        public float f_IntMinTemp;

        // Unit Time (Minutes From Origin)
        public uint ui_UnitTime;
        // UNIT COMPRESSOR WORKING TIME (MINUTES)
        public uint ui_CompressorTime;

        public byte[] str_Customer;
        public byte[] str_Unit;
        public byte[] str_SerialNumber;

        // ARRAY OF LOGGED ERROR RECORDS
        public log_errors_record[] log_Errors_Array;

        // SET POINT VALUE (VALUE, DINAMYC RANGE, ACTUAL VALUE, STEP)
        public ushort us_St_value;
        public ushort us_H1_value;
        public ushort us_Fi_value;
        public ushort us_H2_value;
        public float f_St_value;
        public float f_H1_value;
        public float f_Fi_value;
        public float f_H2_value;

        // DISPLAY UNIT FOR MEASUREMENT 1 2 and REGULATING
        public ushort us_UnitDisplay;
        // REGULATION MODE
        public ushort us_RegMode;
        // DISPLAY SENSIBILITY
        public ushort us_Ad_value;
        // FANI SPEED
        public ushort us_FANIFeature;
        // MASTER SLAVE 
        public ushort us_LANSync;
        // CUST EXT REGISTER
        public ushort us_CustExtension;
        // STAND BY MODE
        public ushort us_StandBy;
        // ALARM ACTIVATION
        public ushort us_AlarmRelay; /* 2 Byte	 */
        // Password Key Offset.
        public ushort us_PasswdOffset; /* 2 Byte	 */

        // SIGNALLING RECORD
        public byte[] uc_Signalling; /* 20 Byte	 */

        /// <summary>
        /// Writes every field in declaration order. The byte arrays and the error records add their
        /// full current lengths, so changing any size in the constructor changes the layout for
        /// both directions.
        /// </summary>
        public void Write(System.IO.BinaryWriter fs)
        {
            ts_LastDownload.Write(fs);
            fs.Write(us_Firmware_Ver);
            fs.Write(us_N_S01);
            fs.Write(us_N_S02);
            fs.Write(us_N_S03);
            fs.Write(us_N_S04);
            fs.Write(us_N_S05);
            fs.Write(us_N_S06);
            fs.Write(us_N_S07);
            fs.Write(us_N_S08);
            fs.Write(us_N_S09);
            fs.Write(us_N_S10);
            fs.Write(us_N_S11);
            fs.Write(us_N_S12);
            fs.Write(us_N_S13);
            fs.Write(us_N_S14);
            fs.Write(us_N_S15);
            fs.Write(us_N_S16);
            fs.Write(us_N_S17);
            fs.Write(us_N_S18);
            fs.Write(us_N_S19);
            fs.Write(us_N_S20);

            fs.Write(us_ExtMaxTemp);
            fs.Write(us_IntMinTemp);
            fs.Write(f_ExtMaxTemp);
            fs.Write(f_IntMinTemp);

            fs.Write(ui_UnitTime);
            fs.Write(ui_CompressorTime);

            // The three text fields go out in the order Customer, Unit, SerialNumber, and Read
            // takes them in the same order.
            fs.Write(str_Customer, 0, str_Customer.Length);
            fs.Write(str_Unit, 0, str_Unit.Length);
            fs.Write(str_SerialNumber, 0, str_SerialNumber.Length);

            // Every one of the 270 records is written, used or not, which keeps the fields after
            // them at a fixed offset.
            foreach (log_errors_record logError in log_Errors_Array)
            {
                logError.Write(fs);
            }

            fs.Write(us_St_value);
            fs.Write(us_H1_value);
            fs.Write(us_Fi_value);
            fs.Write(us_H2_value);
            fs.Write(f_St_value);
            fs.Write(f_H1_value);
            fs.Write(f_Fi_value);
            fs.Write(f_H2_value);

            fs.Write(us_UnitDisplay);
            fs.Write(us_RegMode);
            fs.Write(us_Ad_value);
            fs.Write(us_FANIFeature);
            fs.Write(us_LANSync);
            fs.Write(us_CustExtension);
            fs.Write(us_StandBy);
            fs.Write(us_AlarmRelay);
            fs.Write(us_PasswdOffset);

            fs.Write(uc_Signalling, 0, uc_Signalling.Length);
        }
        /// <summary>
        /// Reads fields in the order Write emits them. The ReadUInt16, ReadSingle and ReadUInt32
        /// calls throw at the end of the stream, while ReadBytes returns whatever is left.
        /// </summary>
        public void Read(System.IO.BinaryReader fs)
        {
            ts_LastDownload.Read(fs);
            us_Firmware_Ver = fs.ReadUInt16();
            us_N_S01 = fs.ReadUInt16();
            us_N_S02 = fs.ReadUInt16();
            us_N_S03 = fs.ReadUInt16();
            us_N_S04 = fs.ReadUInt16();
            us_N_S05 = fs.ReadUInt16();
            us_N_S06 = fs.ReadUInt16();
            us_N_S07 = fs.ReadUInt16();
            us_N_S08 = fs.ReadUInt16();
            us_N_S09 = fs.ReadUInt16();
            us_N_S10 = fs.ReadUInt16();
            us_N_S11 = fs.ReadUInt16();
            us_N_S12 = fs.ReadUInt16();
            us_N_S13 = fs.ReadUInt16();
            us_N_S14 = fs.ReadUInt16();
            us_N_S15 = fs.ReadUInt16();
            us_N_S16 = fs.ReadUInt16();
            us_N_S17 = fs.ReadUInt16();
            us_N_S18 = fs.ReadUInt16();
            us_N_S19 = fs.ReadUInt16();
            us_N_S20 = fs.ReadUInt16();

            us_ExtMaxTemp = fs.ReadUInt16();
            us_IntMinTemp = fs.ReadUInt16();

            f_ExtMaxTemp = fs.ReadSingle();
            f_IntMinTemp = fs.ReadSingle();

            ui_UnitTime = fs.ReadUInt32();
            ui_CompressorTime = fs.ReadUInt32();

            // ReadBytes replaces each array with a new one sized by what was actually read. That
            // is normally the constructor's 64, fewer only if the stream ends first, and the new
            // length is what later Read and Write calls use.
            str_Customer = fs.ReadBytes(str_Customer.Length);
            str_Unit = fs.ReadBytes(str_Unit.Length);
            str_SerialNumber = fs.ReadBytes(str_SerialNumber.Length);

            // Records are read into the existing objects, so the number read always equals
            // log_Errors_Array.Length.
            foreach (log_errors_record logError in log_Errors_Array)
            {
                logError.Read(fs);
            }

            us_St_value = fs.ReadUInt16();
            us_H1_value = fs.ReadUInt16();
            us_Fi_value = fs.ReadUInt16();
            us_H2_value = fs.ReadUInt16();
            f_St_value = fs.ReadSingle();
            f_H1_value = fs.ReadSingle();
            f_Fi_value = fs.ReadSingle();
            f_H2_value = fs.ReadSingle();

            us_UnitDisplay = fs.ReadUInt16();
            us_RegMode = fs.ReadUInt16();
            us_Ad_value = fs.ReadUInt16();
            us_FANIFeature = fs.ReadUInt16();
            us_LANSync = fs.ReadUInt16();
            us_CustExtension = fs.ReadUInt16();
            us_StandBy = fs.ReadUInt16();
            us_AlarmRelay = fs.ReadUInt16();
            us_PasswdOffset = fs.ReadUInt16();

            // Sized by the current array, 20 bytes as set by the constructor.
            uc_Signalling = fs.ReadBytes(uc_Signalling.Length);
        }
    }
}
