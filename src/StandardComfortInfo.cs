/*
 * Describes one device model as a set of named DeviceDataEntry objects held in the inherited
 * Parameters, ErrorWarningCounters, Temperatures, OperationTimes and StateParameters dictionaries,
 * all filled by the default constructor. Typed properties and the signaling indexer read and write
 * those entries, and several pack separate option fields into bit ranges of the single STD_OPTIONS
 * value. The Edit_ dictionaries index the same entry objects by enum value, so ChangeLanguage can
 * attach localized texts and the Refresh methods can turn raw counters into display numbers. Other
 * methods build report builder lists, snapshot sensor readings into a MeasurementItem and poll
 * state entries through DeviceProtocol.
 */
using System;
using System.Collections.Generic;


namespace NorvoLix
{
	/// <summary>
	/// Informazioni della norvolix per gli apparecchi Standard-Comfort
	/// </summary>
	public class StandardComfortInfo : DeviceInfo
	{
		/// <summary>
		/// Compared by IsThisModelType against a type value from outside. It is a mutable static,
		/// so a change here affects every instance.
		/// </summary>
		public static uint ModelType = 123;

		/// <summary>
		/// Enumerativo allarmi
		/// </summary>
		public enum enAlarm
		{
			/// <summary>
			/// Each member before NumOf is paired, in order, with STD_A01 to STD_A20 in
			/// Edit_ErrorWarningCounters. Its name is also the key ChangeLanguage passes to
			/// LocalizedStrings.
			/// </summary>
			DoorOpen,
			HighIndoorTemperature,
			Filter,
			LowHighAmbientTemperature,
			Antifreeze,
			HighPressure,
			RefrigerantLeakage,
			LevelOfWater,
			OutdoorFanOveload,
			IndoorFanOverload,
			CompressorOverload,
			CondensingTemperatureSensorBroken,
			AmbientTemperatureSensorBroken,
			AntifreezeTemperatureSensorBroken,
			LevelSensorBroken,
			IndoorTemperatureSensorBroken,
			PhaseRotationOrFailure,
			EEPromFailure,
			LocalLanFailure,
			PowerUp,
			/// <summary>
			/// Loop sentinel for ChangeLanguage. A member added before it needs its own
			/// Edit_ErrorWarningCounters entry, or the lookup in ChangeLanguage fails.
			/// </summary>
			NumOf
		}

		/// <summary>
		/// Enumerativo valori temperatura
		/// </summary>
		public enum enTemperature
		{
			/// <summary>
			/// Temperatura massima esterna
			/// </summary>
			MaxOutTmperature,
			/// <summary>
			/// Temperatura minima interna
			/// </summary>
			MinInTemperature,
			/// <summary>
			/// Loop sentinel. Each member before it must be a key in Edit_Temperatures.
			/// </summary>
			NumOf
		}

		/// <summary>
		/// Enumerativo tempi di funzionamento
		/// </summary>
		public enum enOperationTime
		{
			/// <summary>
			/// Unit reads STD_IFANOPTIME and Compressor reads STD_COMPOPTIME. Use reads
			/// STD_UTILIZATION, the only entry built with -1 as its third argument.
			/// </summary>
			Unit,
			Compressor,
			Use,
			/// <summary>
			/// Loop sentinel for ChangeLanguage. Each member before it must be a key in
			/// Edit_OperationTimes.
			/// </summary>
			NumOf
		}

		/// <summary>
		/// Enumerativo tipo di relay di allarme
		/// </summary>
		public enum enAlarmRelay { NormallyOn, NormallyOff, NumOf };

		/// <summary>
		/// Enumerativo password di acesso
		/// </summary>
		public enum enPasswordOffset 
		{
			/// <summary>
			/// The sixteen members match the sixteen values 0 to 15 that fit the four-bit field
			/// used by PasswordOffset.
			/// </summary>
			PO_0,		
			PO_1,		
			PO_2,		
			PO_3,		
			PO_4,		
			PO_5,		
			PO_6,		
			PO_7,		
			PO_8,		
			PO_9,		
			PO_10,		
			PO_11,		
			PO_12,		
			PO_13,		
			PO_14,		
			PO_15,		
			/// <summary>
			/// Value 16, which does not fit in that four-bit field.
			/// </summary>
			NumOf,
		};

		/// <summary>
		/// STD_MSADDRESS value is multiple of 10 (1..9) or (11..19)
		/// Accessor gets a incremented value if value >= 10
		/// </summary>
		public int MsAddress
		{
			get
			{
				// The getter has no null or key check, unlike the setter, so it needs
				// STD_MSADDRESS in Parameters.
				int val = (int)Parameters["STD_MSADDRESS"].Val;
				// Raw 11 and above map down by one, e.g. raw 11 gives 10. Raw 10 is returned
				// unchanged as 10, so raw 10 and 11 read the same.
				if (val > 10)
					val--;
				return val;
			}
			set
			{
				// A missing Parameters or key makes the write a silent no-op.
				if (Parameters != null && Parameters.ContainsKey("STD_MSADDRESS"))
				{
					int val = value;
					// Inverse of the getter. A value of 10 is stored as 11 and read back as 10,
					// while 9 is stored and read as 9, so the setter never writes raw 10.
					if (val > 9)
						val++;
					Parameters["STD_MSADDRESS"].Val = (uint)val;
				}
			}
		}

		/// <summary>
		/// Parametro derivato dall'opzione di sincronizzazione
		/// </summary>
		public override int LanSynchronization
		{
			// Bits 1 to 4 are returned in place, not shifted down. For example, STD_OPTIONS = 38
			// gives 38 & 30 = 6.
			get { return (int)(Parameters["STD_OPTIONS"].Val) & 30/* sync bits */; }
			set
			{
				if (Parameters == null || !Parameters.ContainsKey("STD_OPTIONS"))
					return;
				// Clears only bits 1 to 4 and leaves the other option bits intact.
				uint val = Parameters["STD_OPTIONS"].Val & ~30u;
				// The value is ORed in as given, matching the unshifted getter. It must therefore
				// already sit within mask 30, because any other set bit would land in a
				// neighbouring option.
				Parameters["STD_OPTIONS"].Val = val | (uint)value;
			}
		}

		/// <summary>
		/// Parametro derivato dall'opzione della ventola interna
		/// </summary>
		public override int InternalFanFeature
		{
			// The internal fan feature is bit 0 of STD_OPTIONS and is returned as 0 or 1.
			get { return (int)(Parameters["STD_OPTIONS"].Val) & 1; }
			// Clears bit 0, then ORs the value in unshifted. Only 0 or 1 stays confined to this
			// bit.
			set
			{
				if (Parameters != null && Parameters.ContainsKey("STD_OPTIONS"))
					Parameters["STD_OPTIONS"].Val = (Parameters["STD_OPTIONS"].Val & ~((uint)1)) | (uint)value;
			}
		}

		/// <summary>
		/// Parametro derivato dall'opzione di Standby attivo
		/// </summary>
		public override int StandBy
		{
			// Bit 5 shifted down, so the result is 0 or 1.
			get { return ((int)(Parameters["STD_OPTIONS"].Val) & 32) >> 5; }
			set
			{
				// The value is shifted into bit 5 after the bit is cleared. Only 0 or 1 leaves the
				// other option bits untouched.
				if (Parameters != null && Parameters.ContainsKey("STD_OPTIONS"))
					Parameters["STD_OPTIONS"].Val = (Parameters["STD_OPTIONS"].Val & ~((uint)32)) | (uint)(value << 5);
			}
		}

		/// <summary>
		/// Parametro derivato dalle opzioni estese, 4 bit significativi
		/// </summary>
		public override int ExtendedOptions
		{
			// Bits 8 to 11 shifted down, giving 0 to 15. For example, STD_OPTIONS = 0x0A40 gives
			// (0x0A00) >> 8 = 10.
			get { return ((int)(Parameters["STD_OPTIONS"].Val) & 3840/*0x00000F00*/) >> 8; }
			set
			{
				// The value is shifted left by 8 into the cleared field. Only 0 to 15 stays inside
				// bits 8 to 11.
				if (Parameters != null && Parameters.ContainsKey("STD_OPTIONS"))
					Parameters["STD_OPTIONS"].Val = (Parameters["STD_OPTIONS"].Val & ~((uint)3840)/*0x00000F00*/) | (uint)(value << 8);
			}
		}

		/// <summary>
		/// REad/Write del tipo di contatto di allarme
		/// </summary>
		public enAlarmRelay AlarmRelay
		{
			// Bit 6 becomes 0 for NormallyOn or 1 for NormallyOff.
			get { return (enAlarmRelay)(((int)(Parameters["STD_OPTIONS"].Val) & 64) >> 6); }
			set
			{
				if (Parameters == null || !Parameters.ContainsKey("STD_OPTIONS"))
					return;
				// Bit 6 starts cleared, so NormallyOn, and any value other than NormallyOff,
				// leaves it at 0.
				uint val = Parameters["STD_OPTIONS"].Val & ~(uint)64;
				// Only NormallyOff sets bit 6, which makes it the single value that reads back as
				// 1.
				if ((int)value > 0 && value == enAlarmRelay.NormallyOff)
					val |= 64;
				Parameters["STD_OPTIONS"].Val = val;
			}
		}	// AlarmRelay
		
		/// <summary>
		/// Lettura / Scruittura offset password
		/// </summary>
		public enPasswordOffset PasswordOffset
		{
			// Bits 12 to 15 (mask 61440) shifted down, giving PO_0 to PO_15.
			get { return (enPasswordOffset)(((int)(Parameters["STD_OPTIONS"].Val) & 61440) >> 12); }
			set
			{
				if (Parameters == null || !Parameters.ContainsKey("STD_OPTIONS"))
					return;
				uint val = Parameters["STD_OPTIONS"].Val & ~(uint)61440;
				// The value is shifted into bits 12 to 15 after they are cleared. NumOf (16) would
				// land in bit 16, outside the cleared field.
				Parameters["STD_OPTIONS"].Val = val | (((uint)value) << 12);
			}
		}	// PasswordOffset

		/// <summary>
		/// Indicizzatore che restituisce la modalita di allarme per le 20 segnalazioni
		/// </summary>
		/// <param name="index">Index of the signaling</param>
		/// <returns>The enSignaling Mode for this signaling</returns>
		public override enSignalingMode this[enSignaling index]
		{
			// Nothing is checked before the dictionary lookups, so each STD_Sxx key used must
			// exist in Parameters.
			get
			{
				// Only the low three bits are decoded, so stored values read as modes 0 to 7.
				uint mask = 7;
				switch (index)
				{
					// A1 to A19 map one to one onto STD_S01 to STD_S19.
					case enSignaling.A1:
						return (enSignalingMode)(Parameters["STD_S01"].Val & mask);
					case enSignaling.A2:
						return (enSignalingMode)(Parameters["STD_S02"].Val & mask);
					case enSignaling.A3:
						return (enSignalingMode)(Parameters["STD_S03"].Val & mask);
					case enSignaling.A4:
						return (enSignalingMode)(Parameters["STD_S04"].Val & mask);
					case enSignaling.A5:
						return (enSignalingMode)(Parameters["STD_S05"].Val & mask);
					case enSignaling.A6:
						return (enSignalingMode)(Parameters["STD_S06"].Val & mask);
					case enSignaling.A7:
						return (enSignalingMode)(Parameters["STD_S07"].Val & mask);
					case enSignaling.A8:
						return (enSignalingMode)(Parameters["STD_S08"].Val & mask);
					case enSignaling.A9:
						return (enSignalingMode)(Parameters["STD_S09"].Val & mask);
					case enSignaling.A10:
						return (enSignalingMode)(Parameters["STD_S10"].Val & mask);
					case enSignaling.A11:
						return (enSignalingMode)(Parameters["STD_S11"].Val & mask);
					case enSignaling.A12:
						return (enSignalingMode)(Parameters["STD_S12"].Val & mask);
					case enSignaling.A13:
						return (enSignalingMode)(Parameters["STD_S13"].Val & mask);
					case enSignaling.A14:
						return (enSignalingMode)(Parameters["STD_S14"].Val & mask);
					case enSignaling.A15:
						return (enSignalingMode)(Parameters["STD_S15"].Val & mask);
					case enSignaling.A16:
						return (enSignalingMode)(Parameters["STD_S16"].Val & mask);
					case enSignaling.A17:
						return (enSignalingMode)(Parameters["STD_S17"].Val & mask);
					case enSignaling.A18:
						return (enSignalingMode)(Parameters["STD_S18"].Val & mask);
					case enSignaling.A19:
						return (enSignalingMode)(Parameters["STD_S19"].Val & mask);
					// Any index without a case here reads as DisableCode.
					default:
						return enSignalingMode.DisableCode;
				}
			}	// get
			set
			{
				// Writes are silently dropped when Parameters is null, the key is missing, or the
				// index is not A1 to A19.
				if (Parameters == null)
					return;
				switch (index)
				{
					default:
						return;

					case enSignaling.A1:
						if (Parameters.ContainsKey("STD_S01"))		
							Parameters["STD_S01"].Val = (uint)value;
						return;
					case enSignaling.A2:
						if (Parameters.ContainsKey("STD_S02"))		
							Parameters["STD_S02"].Val = (uint)value;
						return;
					case enSignaling.A3:
						if (Parameters.ContainsKey("STD_S03"))		
							Parameters["STD_S03"].Val = (uint)value;
						return;
					case enSignaling.A4:
						if (Parameters.ContainsKey("STD_S04"))		
							Parameters["STD_S04"].Val = (uint)value;
						return;
					case enSignaling.A5:
						if (Parameters.ContainsKey("STD_S05"))		
							Parameters["STD_S05"].Val = (uint)value;
						return;
					case enSignaling.A6:
						if (Parameters.ContainsKey("STD_S06"))		
							Parameters["STD_S06"].Val = (uint)value;
						return;
					case enSignaling.A7:
						if (Parameters.ContainsKey("STD_S07"))		
							Parameters["STD_S07"].Val = (uint)value;
						return;
					case enSignaling.A8:
						if (Parameters.ContainsKey("STD_S08"))		
							Parameters["STD_S08"].Val = (uint)value;
						return;
					case enSignaling.A9:
						if (Parameters.ContainsKey("STD_S09"))		
							Parameters["STD_S09"].Val = (uint)value;
						return;
					case enSignaling.A10:
						if (Parameters.ContainsKey("STD_S10"))		
							Parameters["STD_S10"].Val = (uint)value;
						return;
					case enSignaling.A11:
						if (Parameters.ContainsKey("STD_S11"))		
							Parameters["STD_S11"].Val = (uint)value;
						return;
					case enSignaling.A12:
						if (Parameters.ContainsKey("STD_S12"))		
							Parameters["STD_S12"].Val = (uint)value;
						return;
					case enSignaling.A13:
						if (Parameters.ContainsKey("STD_S13"))		
							Parameters["STD_S13"].Val = (uint)value;
						return;
					case enSignaling.A14:
						if (Parameters.ContainsKey("STD_S14"))		
							Parameters["STD_S14"].Val = (uint)value;
						return;
					case enSignaling.A15:
						if (Parameters.ContainsKey("STD_S15"))		
							Parameters["STD_S15"].Val = (uint)value;
						return;
					case enSignaling.A16:
						if (Parameters.ContainsKey("STD_S16"))		
							Parameters["STD_S16"].Val = (uint)value;
						return;
					case enSignaling.A17:
						if (Parameters.ContainsKey("STD_S17"))		
							Parameters["STD_S17"].Val = (uint)value;
						return;
					case enSignaling.A18:
						if (Parameters.ContainsKey("STD_S18"))		
							Parameters["STD_S18"].Val = (uint)value;
						return;
					case enSignaling.A19:
						if (Parameters.ContainsKey("STD_S19"))		
							Parameters["STD_S19"].Val = (uint)value;
						return;
				}
			}	// set
		}   // this[enSignaling index]

		///ST
		public int ST
		{
			// The value is stored in tenths, and the getter rounds to the nearest whole unit. For
			// example, raw 350 gives 355 / 10 = 35, raw 994 gives 99 and raw 995 gives 100.
			get { return (int)(Parameters["STD_ST"].Val + 5) / 10; }
			// Writes whole units as tenths, so 35 becomes 350. The product is cast to uint before
			// it is stored.
			set { if (Parameters != null && Parameters.ContainsKey("STD_ST")) Parameters["STD_ST"].Val = (uint)(value*10); }
		}

		///H1
		public int H1
		{
			// Same tenths-and-rounding scheme as ST. The default 50 reads as 5.
			get { return (int)(Parameters["STD_H1"].Val + 5) / 10; }
			set { if (Parameters != null && Parameters.ContainsKey("STD_H1")) Parameters["STD_H1"].Val = (uint)(value * 10); }
		}

		///H2
		public int H2
		{
			// Same tenths scheme as ST. The default 50 reads as 5.
			get { return (int)(Parameters["STD_H2"].Val + 5) / 10; }
			set { if (Parameters != null && Parameters.ContainsKey("STD_H2")) Parameters["STD_H2"].Val = (uint)(value * 10); }
		}

		///Fi
		public int Fi
		{
			// Same tenths scheme as ST. The default 990 reads as 99.
			get { return (int)(Parameters["STD_Fi"].Val + 5) / 10; }
			set { if (Parameters != null && Parameters.ContainsKey("STD_Fi")) Parameters["STD_Fi"].Val = (uint)(value * 10); }
		}



		#region Constructors
		/// <summary>
		/// Each collection is filled before anything that indexes it. OrderedParameters and the
		/// Edit_ dictionaries look up entries already added, and ChangeLanguage needs the Edit_
		/// dictionaries complete.
		/// </summary>
		public StandardComfortInfo()
		{
			Parameters.Add("STD_MEASUREUNIT", new DeviceDataEntry("STD_MEASUREUNIT", DeviceDataEntry.enDataType.Digital, 1, 0));
			// STD_OPTIONS starts at 0. The AlarmRelay setter below then sets bit 6, giving 64.
			Parameters.Add("STD_OPTIONS", new DeviceDataEntry("STD_OPTIONS", DeviceDataEntry.enDataType.Integer, 23, 0));
			// These setters write into STD_OPTIONS, so they come once it is in Parameters.
			AlarmRelay = enAlarmRelay.NormallyOff;
			PasswordOffset = enPasswordOffset.PO_0;
			// This Parameters entry is a different object from the STD_MSADDRESS entry added to
			// StateParameters later. MsAddress works on this one, while GetMeasurementItem reads
			// the state one.
			Parameters.Add("STD_MSADDRESS", new DeviceDataEntry("STD_MSADDRESS", DeviceDataEntry.enDataType.Integer, 3, 0));
			// These defaults are in tenths and match the values Default writes again: ST 35, H1 5,
			// Fi 99, H2 5.
			Parameters.Add("STD_ST", new DeviceDataEntry("STD_ST", DeviceDataEntry.enDataType.Analog, 1, 350));
			Parameters.Add("STD_H1", new DeviceDataEntry("STD_H1", DeviceDataEntry.enDataType.Analog, 3, 50));
			Parameters.Add("STD_Fi", new DeviceDataEntry("STD_Fi", DeviceDataEntry.enDataType.Analog, 2, 990));
			Parameters.Add("STD_H2", new DeviceDataEntry("STD_H2", DeviceDataEntry.enDataType.Analog, 4, 50));
			Parameters.Add("STD_S01", new DeviceDataEntry("STD_S01", DeviceDataEntry.enDataType.Integer, 4, 0));
			Parameters.Add("STD_S02", new DeviceDataEntry("STD_S02", DeviceDataEntry.enDataType.Integer, 5, 0));
			Parameters.Add("STD_S03", new DeviceDataEntry("STD_S03", DeviceDataEntry.enDataType.Integer, 6, 0));
			Parameters.Add("STD_S04", new DeviceDataEntry("STD_S04", DeviceDataEntry.enDataType.Integer, 7, 0));
			Parameters.Add("STD_S05", new DeviceDataEntry("STD_S05", DeviceDataEntry.enDataType.Integer, 8, 0));
			// The nonzero defaults for S06 to S17 are the same values Default restores.
			Parameters.Add("STD_S06", new DeviceDataEntry("STD_S06", DeviceDataEntry.enDataType.Integer, 9, 1));
			Parameters.Add("STD_S07", new DeviceDataEntry("STD_S07", DeviceDataEntry.enDataType.Integer, 10, 2));
			Parameters.Add("STD_S08", new DeviceDataEntry("STD_S08", DeviceDataEntry.enDataType.Integer, 11, 1));
			Parameters.Add("STD_S09", new DeviceDataEntry("STD_S09", DeviceDataEntry.enDataType.Integer, 12, 1));
			Parameters.Add("STD_S10", new DeviceDataEntry("STD_S10", DeviceDataEntry.enDataType.Integer, 13, 1));
			Parameters.Add("STD_S11", new DeviceDataEntry("STD_S11", DeviceDataEntry.enDataType.Integer, 14, 2));
			Parameters.Add("STD_S12", new DeviceDataEntry("STD_S12", DeviceDataEntry.enDataType.Integer, 15, 1));
			Parameters.Add("STD_S13", new DeviceDataEntry("STD_S13", DeviceDataEntry.enDataType.Integer, 16, 1));
			Parameters.Add("STD_S14", new DeviceDataEntry("STD_S14", DeviceDataEntry.enDataType.Integer, 17, 1));
			Parameters.Add("STD_S15", new DeviceDataEntry("STD_S15", DeviceDataEntry.enDataType.Integer, 18, 1));
			Parameters.Add("STD_S16", new DeviceDataEntry("STD_S16", DeviceDataEntry.enDataType.Integer, 19, 1));
			Parameters.Add("STD_S17", new DeviceDataEntry("STD_S17", DeviceDataEntry.enDataType.Integer, 20, 1));
			Parameters.Add("STD_S18", new DeviceDataEntry("STD_S18", DeviceDataEntry.enDataType.Integer, 21, 0));
			Parameters.Add("STD_S19", new DeviceDataEntry("STD_S19", DeviceDataEntry.enDataType.Integer, 22, 0));

			// Holds the same entry objects as Parameters in a fixed order, so writes through
			// either view are seen by both.
			OrderedParameters.Add(Parameters["STD_MEASUREUNIT"]);
			OrderedParameters.Add(Parameters["STD_OPTIONS"]);
			OrderedParameters.Add(Parameters["STD_MSADDRESS"]);
			OrderedParameters.Add(Parameters["STD_ST"]);
			OrderedParameters.Add(Parameters["STD_H1"]);
			OrderedParameters.Add(Parameters["STD_Fi"]);
			OrderedParameters.Add(Parameters["STD_H2"]);
			OrderedParameters.Add(Parameters["STD_S01"]);
			OrderedParameters.Add(Parameters["STD_S02"]);
			OrderedParameters.Add(Parameters["STD_S03"]);
			OrderedParameters.Add(Parameters["STD_S04"]);
			OrderedParameters.Add(Parameters["STD_S05"]);
			OrderedParameters.Add(Parameters["STD_S06"]);
			OrderedParameters.Add(Parameters["STD_S07"]);
			OrderedParameters.Add(Parameters["STD_S08"]);
			OrderedParameters.Add(Parameters["STD_S09"]);
			OrderedParameters.Add(Parameters["STD_S10"]);
			OrderedParameters.Add(Parameters["STD_S11"]);
			OrderedParameters.Add(Parameters["STD_S12"]);
			OrderedParameters.Add(Parameters["STD_S13"]);
			OrderedParameters.Add(Parameters["STD_S14"]);
			OrderedParameters.Add(Parameters["STD_S15"]);
			OrderedParameters.Add(Parameters["STD_S16"]);
			OrderedParameters.Add(Parameters["STD_S17"]);
			OrderedParameters.Add(Parameters["STD_S18"]);
			OrderedParameters.Add(Parameters["STD_S19"]);

			// Twenty counters, STD_A01 to STD_A20, one for each enAlarm member before NumOf.
			ErrorWarningCounters.Add("STD_A01", new DeviceDataEntry("STD_A01", DeviceDataEntry.enDataType.Integer, 1000, 0));
			ErrorWarningCounters.Add("STD_A02", new DeviceDataEntry("STD_A02", DeviceDataEntry.enDataType.Integer, 1001, 0));
			ErrorWarningCounters.Add("STD_A03", new DeviceDataEntry("STD_A03", DeviceDataEntry.enDataType.Integer, 1002, 0));
			ErrorWarningCounters.Add("STD_A04", new DeviceDataEntry("STD_A04", DeviceDataEntry.enDataType.Integer, 1003, 0));
			ErrorWarningCounters.Add("STD_A05", new DeviceDataEntry("STD_A05", DeviceDataEntry.enDataType.Integer, 1004, 0));
			ErrorWarningCounters.Add("STD_A06", new DeviceDataEntry("STD_A06", DeviceDataEntry.enDataType.Integer, 1005, 0));
			ErrorWarningCounters.Add("STD_A07", new DeviceDataEntry("STD_A07", DeviceDataEntry.enDataType.Integer, 1006, 0));
			ErrorWarningCounters.Add("STD_A08", new DeviceDataEntry("STD_A08", DeviceDataEntry.enDataType.Integer, 1007, 0));
			ErrorWarningCounters.Add("STD_A09", new DeviceDataEntry("STD_A09", DeviceDataEntry.enDataType.Integer, 1008, 0));
			ErrorWarningCounters.Add("STD_A10", new DeviceDataEntry("STD_A10", DeviceDataEntry.enDataType.Integer, 1009, 0));
			ErrorWarningCounters.Add("STD_A11", new DeviceDataEntry("STD_A11", DeviceDataEntry.enDataType.Integer, 1010, 0));
			ErrorWarningCounters.Add("STD_A12", new DeviceDataEntry("STD_A12", DeviceDataEntry.enDataType.Integer, 1011, 0));
			ErrorWarningCounters.Add("STD_A13", new DeviceDataEntry("STD_A13", DeviceDataEntry.enDataType.Integer, 1012, 0));
			ErrorWarningCounters.Add("STD_A14", new DeviceDataEntry("STD_A14", DeviceDataEntry.enDataType.Integer, 1013, 0));
			ErrorWarningCounters.Add("STD_A15", new DeviceDataEntry("STD_A15", DeviceDataEntry.enDataType.Integer, 1014, 0));
			ErrorWarningCounters.Add("STD_A16", new DeviceDataEntry("STD_A16", DeviceDataEntry.enDataType.Integer, 1015, 0));
			ErrorWarningCounters.Add("STD_A17", new DeviceDataEntry("STD_A17", DeviceDataEntry.enDataType.Integer, 1016, 0));
			ErrorWarningCounters.Add("STD_A18", new DeviceDataEntry("STD_A18", DeviceDataEntry.enDataType.Integer, 1017, 0));
			ErrorWarningCounters.Add("STD_A19", new DeviceDataEntry("STD_A19", DeviceDataEntry.enDataType.Integer, 1018, 0));
			ErrorWarningCounters.Add("STD_A20", new DeviceDataEntry("STD_A20", DeviceDataEntry.enDataType.Integer, 1019, 0));

			Temperatures.Add("STD_EXTMAXTEMP", new DeviceDataEntry("STD_EXTMAXTEMP", DeviceDataEntry.enDataType.Integer, 2000, 0));
			Temperatures.Add("STD_INTMINTEMP", new DeviceDataEntry("STD_INTMINTEMP", DeviceDataEntry.enDataType.Integer, 2001, 0));

			OperationTimes.Add("STD_COMPOPTIME", new DeviceDataEntry("STD_COMPOPTIME", DeviceDataEntry.enDataType.Integer, 3000, 0));
			OperationTimes.Add("STD_IFANOPTIME", new DeviceDataEntry("STD_IFANOPTIME", DeviceDataEntry.enDataType.Integer, 3001, 0));
			// Built with -1 as its third argument, unlike every other entry in this constructor.
			OperationTimes.Add("STD_UTILIZATION", new DeviceDataEntry("STD_UTILIZATION", DeviceDataEntry.enDataType.Integer, -1, 0));

			StateParameters.Add("STD_SENSOR1", new DeviceDataEntry("STD_SENSOR1", DeviceDataEntry.enDataType.Analog, 5, 0));
			StateParameters.Add("STD_SENSOR2", new DeviceDataEntry("STD_SENSOR2", DeviceDataEntry.enDataType.Analog, 6, 0));
			StateParameters.Add("STD_SENSOR3", new DeviceDataEntry("STD_SENSOR3", DeviceDataEntry.enDataType.Analog, 7, 0));
			StateParameters.Add("STD_SENSOR4", new DeviceDataEntry("STD_SENSOR4", DeviceDataEntry.enDataType.Analog, 8, 0));
			StateParameters.Add("STD_SENSOR1_ERROR", new DeviceDataEntry("STD_SENSOR1_ERROR", DeviceDataEntry.enDataType.Digital, 42, 0));
			StateParameters.Add("STD_SENSOR2_ERROR", new DeviceDataEntry("STD_SENSOR2_ERROR", DeviceDataEntry.enDataType.Digital, 43, 0));
			StateParameters.Add("STD_SENSOR3_ERROR", new DeviceDataEntry("STD_SENSOR3_ERROR", DeviceDataEntry.enDataType.Digital, 44, 0));
			StateParameters.Add("STD_SENSOR4_ERROR", new DeviceDataEntry("STD_SENSOR4_ERROR", DeviceDataEntry.enDataType.Digital, 45, 0));
			StateParameters.Add("STD_DOOR_SWITCH", new DeviceDataEntry("STD_DOOR_SWITCH", DeviceDataEntry.enDataType.Digital, 2, 0));
			// A second STD_MSADDRESS entry, separate from the one in Parameters.
			// GetMeasurementItem reads it together with STD_DATA_MASTER_SLAVE.
			StateParameters.Add("STD_MSADDRESS", new DeviceDataEntry("STD_MSADDRESS", DeviceDataEntry.enDataType.Integer, 3, 0));
			StateParameters.Add("STD_DATA_MASTER_SLAVE", new DeviceDataEntry("STD_DATA_MASTER_SLAVE", DeviceDataEntry.enDataType.Integer, 37, 0));
			StateParameters.Add("STD_DATA_SLAVE_MASTER", new DeviceDataEntry("STD_DATA_SLAVE_MASTER", DeviceDataEntry.enDataType.Integer, 38, 0));

			// These dictionaries store references to entries already created above, so a
			// description set through them appears on the named entries too.
			Edit_ErrorWarningCounters = new Dictionary<int, DeviceDataEntry>();
			Edit_ErrorWarningCounters.Add((int)enAlarm.DoorOpen, ErrorWarningCounters["STD_A01"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.HighIndoorTemperature, ErrorWarningCounters["STD_A02"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.Filter, ErrorWarningCounters["STD_A03"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.LowHighAmbientTemperature, ErrorWarningCounters["STD_A04"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.Antifreeze, ErrorWarningCounters["STD_A05"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.HighPressure, ErrorWarningCounters["STD_A06"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.RefrigerantLeakage, ErrorWarningCounters["STD_A07"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.LevelOfWater, ErrorWarningCounters["STD_A08"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.OutdoorFanOveload, ErrorWarningCounters["STD_A09"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.IndoorFanOverload, ErrorWarningCounters["STD_A10"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.CompressorOverload, ErrorWarningCounters["STD_A11"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.CondensingTemperatureSensorBroken, ErrorWarningCounters["STD_A12"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.AmbientTemperatureSensorBroken, ErrorWarningCounters["STD_A13"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.AntifreezeTemperatureSensorBroken, ErrorWarningCounters["STD_A14"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.LevelSensorBroken, ErrorWarningCounters["STD_A15"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.IndoorTemperatureSensorBroken, ErrorWarningCounters["STD_A16"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.PhaseRotationOrFailure, ErrorWarningCounters["STD_A17"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.EEPromFailure, ErrorWarningCounters["STD_A18"]);
			Edit_ErrorWarningCounters.Add((int)enAlarm.LocalLanFailure, ErrorWarningCounters["STD_A19"]);
			// The last alarm, PowerUp, pairs with STD_A20, keeping enum order and counter
			// numbering aligned.
			Edit_ErrorWarningCounters.Add((int)enAlarm.PowerUp, ErrorWarningCounters["STD_A20"]);

			Edit_Temperatures = new Dictionary<int, DeviceDataEntry>();
			Edit_Temperatures.Add((int)enTemperature.MaxOutTmperature, Temperatures["STD_EXTMAXTEMP"]);
			Edit_Temperatures.Add((int)enTemperature.MinInTemperature, Temperatures["STD_INTMINTEMP"]);

			Edit_OperationTimes = new Dictionary<int, DeviceDataEntry>();
			// Unit is paired with STD_IFANOPTIME and Compressor with STD_COMPOPTIME, not in the
			// order the entries were added.
			Edit_OperationTimes.Add((int)enOperationTime.Unit, OperationTimes["STD_IFANOPTIME"]);
			Edit_OperationTimes.Add((int)enOperationTime.Compressor, OperationTimes["STD_COMPOPTIME"]);
			Edit_OperationTimes.Add((int)enOperationTime.Use, OperationTimes["STD_UTILIZATION"]);
			
			// All four sensor error flags start at 1 until a real reading overwrites them.
			StateParameters["STD_SENSOR1_ERROR"].Val = 1;
			StateParameters["STD_SENSOR2_ERROR"].Val = 1;
			StateParameters["STD_SENSOR3_ERROR"].Val = 1;
			StateParameters["STD_SENSOR4_ERROR"].Val = 1;

			// Runs last because it indexes every Edit_ dictionary by enum value.
			ChangeLanguage();
		}	// Costructor

		/// copy constructor
		public StandardComfortInfo(StandardComfortInfo src) : base(src)
		{
			// Re-applied from src after the base copy, through the setters, so the option bits
			// match the source.
			AlarmRelay = src.AlarmRelay;
			PasswordOffset = src.PasswordOffset;
			// ChangeLanguage indexes the Edit_ dictionaries, so they need to be populated at this
			// point.
			ChangeLanguage();
		}	// copy Constructor

		#endregion	// Constructors

		/// <summary>
		/// Test if this istance is the model specified
		/// </summary>
		/// <param name="testValue">Value to confront with</param>
		/// <returns>true if the type match</returns>
		public override bool IsThisModelType(uint testValue)
		{
			return testValue == ModelType;
		}	// IsThisModelType
		
		/// <summary>
		/// Returns { Unit hours, Compressor hours, Compressor share of Unit in percent }.
		/// STD_UTILIZATION is not read here.
		/// </summary>
		public override double[] RefreshOperationTimesValues()
		{
			double[] retValue = new double[3];
			// Raw counts are divided by 60. For example, Unit 6000 gives 100 and Compressor 1500
			// gives 25.
			retValue[0] = (double)Edit_OperationTimes[(int)enOperationTime.Unit].Val / 60;
			retValue[1] = (double)Edit_OperationTimes[(int)enOperationTime.Compressor].Val / 60;
			// With a zero Unit time the share is reported as 0 instead of dividing by zero.
			// Otherwise 25 / 100 * 100 gives 25 percent.
			if (retValue[0] != 0)
				retValue[2] = retValue[1] / retValue[0] * 100;
			else
				retValue[2] = 0;
			return retValue;
		}	// RefreshAll

		/// <summary>
		/// Returns { max outdoor, min indoor } in degrees, each stored in tenths.
		/// </summary>
		public override double[] RefreshTemperatureValues()
		{
			double[] retValue = new double[2];
			// The cast to short reads the low 16 bits as signed before scaling. For example, raw
			// 65486 becomes -50, which gives -5.0.
			retValue[0] = (double)((short)Edit_Temperatures[(int)enTemperature.MaxOutTmperature].Val) / 10.0d;
			retValue[1] = (double)((short)Edit_Temperatures[(int)enTemperature.MinInTemperature].Val) / 10.0d;
			// A min indoor reading of exactly 90.0 (raw 900) is returned as NaN.
			if (retValue[1] == 90)
				retValue[1] = double.NaN;
			return retValue;
		}	// RefreshAll



		public override void ChangeLanguage()
		{
			// Enum values step by one up to NumOf, so every member between them needs an Edit_
			// entry. The member name is the localization key.
			for (enAlarm x = enAlarm.DoorOpen; x != enAlarm.NumOf; x++)
			{
				Edit_ErrorWarningCounters[(int)x].Description = LocalizedStrings.Get(x.ToString());
			}
			for (enTemperature x = enTemperature.MaxOutTmperature; x != enTemperature.NumOf; x++)
			{
				DeviceDataEntry val = Edit_Temperatures[(int)x];
				val.Description = LocalizedStrings.Get(x.ToString());
				// The unit text is looked up with the member name plus "UM".
				val.MeasureUnit = LocalizedStrings.Get(x.ToString() + "UM");
			}
			for (enOperationTime x = enOperationTime.Unit; x != enOperationTime.NumOf; x++)
			{
				DeviceDataEntry val = Edit_OperationTimes[(int)x];
				val.Description = LocalizedStrings.Get(x.ToString());
				val.MeasureUnit = LocalizedStrings.Get(x.ToString() + "UM");
			}
		}	// ChangeLanguge

		public override void Updated()
		{
			// IsCelsius is a static on DeviceInfo, so this sets it for all instances. Raw 0 means
			// Celsius, matching SaveMeasureUnit. It is set before base.Updated runs, so the flag
			// is already current during that call.
			DeviceInfo.IsCelsius = Parameters["STD_MEASUREUNIT"].Val == 0;
			base.Updated();
		}

		/// <summary>
		/// Assegna i valori di default
		/// </summary>
		public override void Default()
		{
			// The base defaults are applied first, then overwritten with this model's values.
			// These match the constructor's initial values, and STD_OPTIONS is not changed here.
			base.Default();
			Parameters["STD_ST"].Val = 350;
			Parameters["STD_H1"].Val = 50;
			Parameters["STD_H2"].Val = 50;
			Parameters["STD_Fi"].Val = 990;
			Parameters["STD_S01"].Val = 0;
			Parameters["STD_S02"].Val = 0;
			Parameters["STD_S03"].Val = 0;
			Parameters["STD_S04"].Val = 0;
			Parameters["STD_S05"].Val = 0;
			Parameters["STD_S06"].Val = 1;
			Parameters["STD_S07"].Val = 2;
			Parameters["STD_S08"].Val = 1;
			Parameters["STD_S09"].Val = 1;
			Parameters["STD_S10"].Val = 1;
			Parameters["STD_S11"].Val = 2;
			Parameters["STD_S12"].Val = 1;
			Parameters["STD_S13"].Val = 1;
			Parameters["STD_S14"].Val = 1;
			Parameters["STD_S15"].Val = 1;
			Parameters["STD_S16"].Val = 1;
			Parameters["STD_S17"].Val = 1;
			Parameters["STD_S18"].Val = 0;
			Parameters["STD_S19"].Val = 0;
			// A raw 0 here reads as 0 through MsAddress.
			Parameters["STD_MSADDRESS"].Val = 0;
			Parameters["STD_MEASUREUNIT"].Val = 0;
		}	//	Default()

		#region Report Builders

		/// <summary>
		/// Crea i report da generare ogni volta che arriva una lettura dei parametri
		/// </summary>
		/// <param name="fileName">path del report da creare</param>
		/// <returns>Lista di Report richiesti per la configurazione dela macchina</returns>
		public override ReportBuilderList CreateConfigurationReportBuilders(string fileName)
		{
			// Builds RLF, XML, text and HTML builders in that order, all sharing fileName and this
			// instance.
			ReportBuilderList retList = new ReportBuilderList();
			IReportBuilder rb = new StandardComfortRLFReportBuilder(fileName, this);
			retList.Add(rb);			
			rb = new StandardComfortXMLReportBuilder(fileName, this);
			retList.Add(rb);
			rb = new StandardComfortTextReportBuilder(fileName, this);
			retList.Add(rb);
			rb = new StandardComfortHTMLReportBuilder(fileName, this);
			retList.Add(rb);
			return retList;
		}	// CreateReportBuilders

		/// <summary>
		/// Riporta la lista di replort builder da caricare per recuperare un report.
		/// </summary>
		/// <param name="fileName">nome del file da ricostruire</param>
		/// <returns>Report builder list to classify, open and create reports</returns>
		public override ReportBuilderList ReloadConfigurationReportBuilders(string fileName)
		{
			// Reloading uses only the RLF builder, not the other three formats.
			ReportBuilderList retList = new ReportBuilderList();
			IReportBuilder rb = new StandardComfortRLFReportBuilder(fileName, this);
			retList.Add(rb);
			return retList;
		}	// ReloaConfigurationRB

		/// <summary>
		/// Crea i report da generare per la misurazione
		/// </summary>
		/// <param name="fileName">path del report da creare</param>
		/// <param name="flags">flags (3 bit) to enable report creation in the MeasurementViewer</param>
		/// <returns>Lista di Report richiesti per la misurazione dela macchina</returns>
		public override ReportBuilderList CreateMeasurementLogReportBuilders(string fileName, uint flags)
		{
			// The same fileName, this instance and flags go to the three RDF-based builders.
			ReportBuilderList retList = new ReportBuilderList();
			IReportBuilder rb = new StandardComfortRDFReportBuilder(fileName, this, flags);
			retList.Add(rb);
			rb = new StandardComfortRDFTextReportBuilder(fileName, this, flags);
			retList.Add(rb);
			rb = new StandardComfortRDFHtmlReportBuilder(fileName, this, flags);
			retList.Add(rb);
			return retList;
		}
		#endregion	// Report Builders

		public override MeasurementItem GetMeasurementItem(DateTime itemTime)
		{
			// Copies the current raw values of the four sensors and their error flags, under the
			// same keys as StateParameters.
			MeasurementItem retValue = new MeasurementItem(itemTime)
			{
				{ "STD_SENSOR1", new MeasurementEntry("STD_SENSOR1", StateParameters["STD_SENSOR1"].Val)},
				{ "STD_SENSOR2", new MeasurementEntry("STD_SENSOR2", StateParameters["STD_SENSOR2"].Val)},
				{ "STD_SENSOR3", new MeasurementEntry("STD_SENSOR3", StateParameters["STD_SENSOR3"].Val)},
				{ "STD_SENSOR4", new MeasurementEntry("STD_SENSOR4", StateParameters["STD_SENSOR4"].Val) },
				{ "STD_SENSOR1_ERROR", new MeasurementEntry("STD_SENSOR1_ERROR", StateParameters["STD_SENSOR1_ERROR"].Val) },
				{ "STD_SENSOR2_ERROR", new MeasurementEntry("STD_SENSOR2_ERROR", StateParameters["STD_SENSOR2_ERROR"].Val) },
				{ "STD_SENSOR3_ERROR", new MeasurementEntry("STD_SENSOR3_ERROR", StateParameters["STD_SENSOR3_ERROR"].Val) },
				{ "STD_SENSOR4_ERROR", new MeasurementEntry("STD_SENSOR4_ERROR", StateParameters["STD_SENSOR4_ERROR"].Val) },
			};

			uint msAddress;
			// A state address above 10 supplies the situation bits itself. Otherwise they come
			// from STD_DATA_MASTER_SLAVE.
			if (StateParameters["STD_MSADDRESS"].Val > 10)
				msAddress = StateParameters["STD_MSADDRESS"].Val;
			else
				msAddress = StateParameters["STD_DATA_MASTER_SLAVE"].Val;

			// The door bit is set by either bit 0 of the door switch or bit 1 of msAddress. For
			// example, msAddress 11 (binary 1011) gives T = 1 whatever the switch reads.
			uint doorTriggered = (StateParameters["STD_DOOR_SWITCH"].Val | ((msAddress & 0x02) >> 1)) & 0x01;
			// Bit 0 of msAddress. For 11 this gives S = 1.
			uint situationS = msAddress & 0x01;
			// The shift binds tighter than the AND, so this is bit 2 of msAddress. For 11 this
			// gives F = 0.
			uint situationF = (msAddress & 0x04) >> 2& 0x01;
			retValue.Add("STD_SITUATION_T", new MeasurementEntry("STD_SITUATION_T", doorTriggered));
			retValue.Add("STD_SITUATION_S", new MeasurementEntry("STD_SITUATION_S", situationS));
			retValue.Add("STD_SITUATION_F", new MeasurementEntry("STD_SITUATION_F", situationF));
			return retValue;
		}	// CreateMeasurementItem

		public override void RefreshStateParameters()
		{
			// Reads every state entry through the shared protocol instance, in dictionary
			// enumeration order, one call per entry.
			foreach (var par in StateParameters)
			{
				DeviceProtocol.Istance.RdValue(par.Value, false);
			}
		}

		/// <summary>
		/// Stores 0 for Celsius and 1 otherwise. IsCelsius only changes when Updated runs.
		/// </summary>
		public void SaveMeasureUnit(bool celsius)
		{
			// A missing Parameters or key makes the call a silent no-op.
			if (Parameters != null && Parameters.ContainsKey("STD_MEASUREUNIT"))
				Parameters["STD_MEASUREUNIT"].Val = (uint)(celsius ? 0 : 1);
		}


	}	// StandardComfortInfo
}	// NorvoLix
