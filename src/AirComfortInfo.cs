/*
 * Models one air-comfort device as a set of named raw entries: configuration parameters, alarm
 * counters, temperatures, operation times and live state values. All of them are created in the
 * constructor on the dictionaries inherited from DeviceInfo. Typed properties and the signaling
 * indexer convert between those unsigned values and usable ones through bit masks, tenth scaling
 * and address remapping. Enum-keyed Edit_ dictionaries point at the same entry objects, so
 * ChangeLanguage can attach localized text and the Refresh methods can compute display values.
 * Other members supply defaults, measurement snapshots decoded from state bits, and lists of
 * report builders.
 */
using System;
using System.Collections.Generic;

namespace NorvoLix
{
    /// <summary>
    /// Device description for the air-comfort model. Every property getter indexes Parameters
    /// directly, so it throws KeyNotFoundException if the entry is absent. Every setter first
    /// checks that the entry exists and silently does nothing otherwise.
    /// </summary>
    public class AirComfortInfo : DeviceInfo
    {
        /// <summary>
        /// Model code that IsThisModelType compares against.
        /// </summary>
        public static uint ModelType = 134;
        /// <summary>
        /// Each NumOf member is a sentinel that ends the loops in ChangeLanguage, so new members
        /// must be added before it.
        /// </summary>
        public enum enOperationTime { InternalFan, Valve, Utilization, NumOf }
        public enum enTemperature { InternalMax, InternalMin, NumOf };
        /// <summary>
        /// The order of these members pairs them, one by one, with the counters AIR_A01 through
        /// AIR_A20 in the constructor.
        /// </summary>
        public enum enAlarm { DoorOpen, HighInternalTemperature, LevelOfWater, InternalFanOverload, InternalTemperatureSensorBroken, PhaseRotationOrFailure, EEPromFailure, LocalLanFailure, PowerUp, NumOf }
        public enum enRegulationMode { Valve, Fan }

        public enRegulationMode RegulationMode 
        { 
            // A stored 0 means Valve and any other value means Fan. The setter writes only 0 or 1.
            get { return Parameters["AIR_REGMODE"].Val == 0 ? enRegulationMode.Valve : enRegulationMode.Fan; } 
            set { if (Parameters != null && Parameters.ContainsKey("AIR_REGMODE")) Parameters["AIR_REGMODE"].Val = (uint)((value == enRegulationMode.Valve) ? 0 : 1); } 
        }
        public int MsAddress 
        {  
            // Stored addresses skip 10, so any stored value above 10 is shifted down by one. For
            // example, stored 11 reads as 10 and stored 9 reads as 9.
            get { int v = (int)(Parameters["AIR_MSADDRESS"].Val); if (v > 10) v--; return v; } 
            // Inverse of the getter: values of 10 and above are shifted up by one, so 10 is stored
            // as 11. A round trip through the getter then returns 10.
            set { if (Parameters != null && Parameters.ContainsKey("AIR_MSADDRESS")) { int v = value; if (v > 9) v++; Parameters["AIR_MSADDRESS"].Val = (uint)v; } } 
        }
        public override int InternalFanFeature 
        { 
            // Bit 0 of AIR_OPTIONS.
            get { return (int)(Parameters["AIR_OPTIONS"].Val & 1u); } 
            // Clears bit 0 and ORs in the value. Only 0 or 1 keeps the other option bits intact.
            set { if (Parameters != null && Parameters.ContainsKey("AIR_OPTIONS")) Parameters["AIR_OPTIONS"].Val = (Parameters["AIR_OPTIONS"].Val & ~1u) | (uint)value; } 
        }
        public override int LanSynchronization 
        {  
            // Bits 1–4 of AIR_OPTIONS (mask 30) are returned in place, not shifted down. A stored
            // 6 therefore reads as 6, not 3.
            get { return (int)(Parameters["AIR_OPTIONS"].Val & 30u); } 
            // The value is ORed in without shifting, so callers pass it already aligned to bits
            // 1–4, as the getter returns it.
            set { if (Parameters != null && Parameters.ContainsKey("AIR_OPTIONS")) { uint val = (Parameters["AIR_OPTIONS"].Val & ~30u); val = val | (uint)value; Parameters["AIR_OPTIONS"].Val = val; } } 
        }
        public override int StandBy 
        {
            // Bit 5 of AIR_OPTIONS, shifted down to 0 or 1.
            get { return ((int)(Parameters["AIR_OPTIONS"].Val & 32u) >> 5); } 
            set { if (Parameters != null && Parameters.ContainsKey("AIR_OPTIONS")) Parameters["AIR_OPTIONS"].Val = (Parameters["AIR_OPTIONS"].Val & ~32u) | (uint)(value << 5); } 
        }
        /// <summary>
        /// The high byte of the low 16 bits of AIR_OPTIONS (mask 65280, bits 8–15).
        /// </summary>
        public override int ExtendedOptions 
        {
            // For example, a stored 0x0317 gives 0x03.
            get { return ((int)(Parameters["AIR_OPTIONS"].Val & 65280u) >> 8); } 
            // Clears bits 8–15 and inserts the value shifted up by 8. Only values 0–255 stay
            // inside that field.
            set { if (Parameters != null && Parameters.ContainsKey("AIR_OPTIONS")) Parameters["AIR_OPTIONS"].Val = (Parameters["AIR_OPTIONS"].Val & ~65280u) | (uint)(value << 8); } 
        }
        //CSP
        public int ST
        { 
            // Stored in tenths and rounded to the nearest whole unit on read: 354 reads as 35, and
            // 355 reads as 36.
            get { return (int)(Parameters["AIR_ST"].Val + 5) / 10; } 
            // Writes whole units as tenths, so 35 is stored as 350.
            set { if (Parameters != null && Parameters.ContainsKey("AIR_ST")) Parameters["AIR_ST"].Val = (uint)(value * 10); } 
        }
        public int H1
        { 
            // Same tenths rounding as ST.
            get { return (int)(Parameters["AIR_H1"].Val + 5) / 10; } 
            set { if (Parameters != null && Parameters.ContainsKey("AIR_H1")) Parameters["AIR_H1"].Val = (uint)(value * 10); } 
        }
        public int H2
        { 
            // Same tenths rounding as ST.
            get { return (int)(Parameters["AIR_H2"].Val + 5) / 10; } 
            set { if (Parameters != null && Parameters.ContainsKey("AIR_H2")) Parameters["AIR_H2"].Val = (uint)(value * 10); } 
        }

        /// <summary>
        /// Maps each supported signal to its AIR_Sxx parameter.
        /// </summary>
        public override enSignalingMode this[enSignaling index]
        {
            get
            {
                // Only the low 3 bits hold the mode. Higher bits are dropped on read.
                uint sigMask = 7;
                switch (index)
                {
                    case enSignaling.A1: return (enSignalingMode)(Parameters["AIR_S01"].Val & sigMask);
                    case enSignaling.A2: return (enSignalingMode)(Parameters["AIR_S02"].Val & sigMask);
                    case enSignaling.A8: return (enSignalingMode)(Parameters["AIR_S08"].Val & sigMask);
                    case enSignaling.A10: return (enSignalingMode)(Parameters["AIR_S10"].Val & sigMask);
                    case enSignaling.A16: return (enSignalingMode)(Parameters["AIR_S16"].Val & sigMask);
                    case enSignaling.A17: return (enSignalingMode)(Parameters["AIR_S17"].Val & sigMask);
                    case enSignaling.A18: return (enSignalingMode)(Parameters["AIR_S18"].Val & sigMask);
                    case enSignaling.A19: return (enSignalingMode)(Parameters["AIR_S19"].Val & sigMask);
                }

                // Signals this model has no parameter for read as DisableCode.
                return enSignalingMode.DisableCode;
            }

            set
            {
                // The setter writes the mode value unmasked. Signals without a case are ignored.
                if (Parameters == null) return;

                switch (index)
                {
                    case enSignaling.A1:
                        if (Parameters.ContainsKey("AIR_S01"))
                            Parameters["AIR_S01"].Val = (uint)value;
                        break;
                    case enSignaling.A2:
                        if (Parameters.ContainsKey("AIR_S02"))
                            Parameters["AIR_S02"].Val = (uint)value;
                        break;
                    case enSignaling.A8:
                        if (Parameters.ContainsKey("AIR_S08"))
                            Parameters["AIR_S08"].Val = (uint)value;
                        break;
                    case enSignaling.A10:
                        if (Parameters.ContainsKey("AIR_S10"))
                            Parameters["AIR_S10"].Val = (uint)value;
                        break;
                    case enSignaling.A16:
                        if (Parameters.ContainsKey("AIR_S16"))
                            Parameters["AIR_S16"].Val = (uint)value;
                        break;
                    case enSignaling.A17:
                        if (Parameters.ContainsKey("AIR_S17"))
                            Parameters["AIR_S17"].Val = (uint)value;
                        break;
                    case enSignaling.A18:
                        if (Parameters.ContainsKey("AIR_S08"))
                            Parameters["AIR_S18"].Val = (uint)value;
                        break;
                    case enSignaling.A19:
                        if (Parameters.ContainsKey("AIR_S19"))
                            Parameters["AIR_S19"].Val = (uint)value;
                        break;
                }
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public AirComfortInfo()
            :base()
        {
            //Paramètres de configuration
            Parameters.Add("AIR_MEASUREUNIT", new DeviceDataEntry("AIR_MEASUREUNIT", DeviceDataEntry.enDataType.Digital, 1, 0));

            // Each entry is registered under the same key it carries as its name. The last
            // argument is the value it starts with, which Default later restores for the analog
            // and signaling entries.
            Parameters.Add("AIR_OPTIONS", new DeviceDataEntry("AIR_OPTIONS", DeviceDataEntry.enDataType.Integer, 23, 0));
            Parameters.Add("AIR_MSADDRESS", new DeviceDataEntry("AIR_MSADDRESS", DeviceDataEntry.enDataType.Integer, 3, 0));

            // The tenths defaults 350, 50 and 100 read back through ST, H1 and H2 as 35, 5 and 10.
            Parameters.Add("AIR_ST", new DeviceDataEntry("AIR_ST", DeviceDataEntry.enDataType.Analog, 1, 350));
            Parameters.Add("AIR_H1", new DeviceDataEntry("AIR_H1", DeviceDataEntry.enDataType.Analog, 3, 50));
            Parameters.Add("AIR_H2", new DeviceDataEntry("AIR_H2", DeviceDataEntry.enDataType.Analog, 4, 100));
            Parameters.Add("AIR_REGMODE", new DeviceDataEntry("AIR_REGMODE", DeviceDataEntry.enDataType.Analog, 2, 0));

            Parameters.Add("AIR_S01", new DeviceDataEntry("AIR_S01", DeviceDataEntry.enDataType.Integer, 4, 0));
            Parameters.Add("AIR_S02", new DeviceDataEntry("AIR_S02", DeviceDataEntry.enDataType.Integer, 5, 0));
            Parameters.Add("AIR_S08", new DeviceDataEntry("AIR_S08", DeviceDataEntry.enDataType.Integer, 11, 1));
            Parameters.Add("AIR_S10", new DeviceDataEntry("AIR_S10", DeviceDataEntry.enDataType.Integer, 13, 1));
            Parameters.Add("AIR_S16", new DeviceDataEntry("AIR_S16", DeviceDataEntry.enDataType.Integer, 19, 1));
            Parameters.Add("AIR_S17", new DeviceDataEntry("AIR_S17", DeviceDataEntry.enDataType.Integer, 20, 1));
            Parameters.Add("AIR_S18", new DeviceDataEntry("AIR_S18", DeviceDataEntry.enDataType.Integer, 21, 0));
            Parameters.Add("AIR_S19", new DeviceDataEntry("AIR_S19", DeviceDataEntry.enDataType.Integer, 22, 0));
            // OrderedParameters holds the same entry objects as Parameters, in a fixed sequence,
            // so a change through either collection is seen by the other.
            OrderedParameters.Add(Parameters["AIR_MEASUREUNIT"]);
            OrderedParameters.Add(Parameters["AIR_OPTIONS"]);
            OrderedParameters.Add(Parameters["AIR_MSADDRESS"]);
            OrderedParameters.Add(Parameters["AIR_ST"]);
            OrderedParameters.Add(Parameters["AIR_H1"]);
            OrderedParameters.Add(Parameters["AIR_H2"]);
            OrderedParameters.Add(Parameters["AIR_REGMODE"]);
            OrderedParameters.Add(Parameters["AIR_S01"]);
            OrderedParameters.Add(Parameters["AIR_S02"]);
            OrderedParameters.Add(Parameters["AIR_S08"]);
            OrderedParameters.Add(Parameters["AIR_S10"]);
            OrderedParameters.Add(Parameters["AIR_S16"]);
            OrderedParameters.Add(Parameters["AIR_S17"]);
            OrderedParameters.Add(Parameters["AIR_S18"]);
            OrderedParameters.Add(Parameters["AIR_S19"]);

            //Parametri di stato
            ErrorWarningCounters.Add("AIR_A01", new DeviceDataEntry("AIR_A01", DeviceDataEntry.enDataType.Integer, 1000, 0));
            // The counters skip some numbers, following the alarm numbers A01, A02, A08 and so on,
            // and each is paired with an enAlarm member below.
            ErrorWarningCounters.Add("AIR_A02", new DeviceDataEntry("AIR_A02", DeviceDataEntry.enDataType.Integer, 1001, 0));
            ErrorWarningCounters.Add("AIR_A08", new DeviceDataEntry("AIR_A08", DeviceDataEntry.enDataType.Integer, 1007, 0));
            ErrorWarningCounters.Add("AIR_A10", new DeviceDataEntry("AIR_A10", DeviceDataEntry.enDataType.Integer, 1009, 0));
            ErrorWarningCounters.Add("AIR_A16", new DeviceDataEntry("AIR_A16", DeviceDataEntry.enDataType.Integer, 1015, 0));
            ErrorWarningCounters.Add("AIR_A17", new DeviceDataEntry("AIR_A17", DeviceDataEntry.enDataType.Integer, 1016, 0));
            ErrorWarningCounters.Add("AIR_A18", new DeviceDataEntry("AIR_A18", DeviceDataEntry.enDataType.Integer, 1017, 0));
            ErrorWarningCounters.Add("AIR_A19", new DeviceDataEntry("AIR_A19", DeviceDataEntry.enDataType.Integer, 1018, 0));
            ErrorWarningCounters.Add("AIR_A20", new DeviceDataEntry("AIR_A20", DeviceDataEntry.enDataType.Integer, 1019, 0));
            
            Temperatures.Add("AIR_EXTMAXTEMP", new DeviceDataEntry("AIR_EXTMAXTEMP", DeviceDataEntry.enDataType.Integer, 2000, 0));
            Temperatures.Add("AIR_INTMINTEMP", new DeviceDataEntry("AIR_INTMINTEMP", DeviceDataEntry.enDataType.Integer, 2001, 0));
            
            OperationTimes.Add("AIR_COMPOPTIME", new DeviceDataEntry("AIR_COMPOPTIME", DeviceDataEntry.enDataType.Integer, 3000, 0));
            OperationTimes.Add("AIR_IFANOPTIME", new DeviceDataEntry("AIR_IFANOPTIME", DeviceDataEntry.enDataType.Integer, 3001, 0));
            // The utilization entry is never used for the value: RefreshOperationTimesValues
            // computes it from the other two times.
            OperationTimes.Add("AIR_UTILIZATION", new DeviceDataEntry("AIR_UTILIZATION", DeviceDataEntry.enDataType.Integer, -1, 0));

            //Parametri di utilizzo
            StateParameters.Add("AIR_SENSOR4", new DeviceDataEntry("AIR_SENSOR4", DeviceDataEntry.enDataType.Analog, 8, 0));
            // Starts at 1 through the assignment after the Edit_ maps are built, not through this
            // constructor argument.
            StateParameters.Add("AIR_SENSOR4_ERROR", new DeviceDataEntry("AIR_SENSOR4_ERROR", DeviceDataEntry.enDataType.Digital, 45, 0));
            StateParameters.Add("AIR_DOOR_SWITCH", new DeviceDataEntry("AIR_DOOR_SWITCH", DeviceDataEntry.enDataType.Digital, 2, 0));

            // Separate entry from the configuration AIR_MSADDRESS. GetMeasurementItem reads this
            // live copy, and it is not remapped as MsAddress is.
            StateParameters.Add("AIR_MSADDRESS", new DeviceDataEntry("AIR_MSADDRESS", DeviceDataEntry.enDataType.Integer, 3, 0));
            StateParameters.Add("AIR_DATA_MASTER_SLAVE", new DeviceDataEntry("AIR_DATA_MASTER_SLAVE", DeviceDataEntry.enDataType.Integer, 37, 0));
            StateParameters.Add("AIR_DATA_SLAVE_MASTER", new DeviceDataEntry("AIR_DATA_SLAVE_MASTER", DeviceDataEntry.enDataType.Integer, 38, 0));

            // The Edit_ maps let the enum-driven code in this class find entries by enum index
            // instead of by key string.
            Edit_ErrorWarningCounters = new Dictionary<int, DeviceDataEntry>();
            Edit_ErrorWarningCounters.Add((int)enAlarm.DoorOpen, ErrorWarningCounters["AIR_A01"]);
            Edit_ErrorWarningCounters.Add((int)enAlarm.HighInternalTemperature, ErrorWarningCounters["AIR_A02"]);
            Edit_ErrorWarningCounters.Add((int)enAlarm.LevelOfWater, ErrorWarningCounters["AIR_A08"]);
            Edit_ErrorWarningCounters.Add((int)enAlarm.InternalFanOverload, ErrorWarningCounters["AIR_A10"]);
            Edit_ErrorWarningCounters.Add((int)enAlarm.InternalTemperatureSensorBroken, ErrorWarningCounters["AIR_A16"]);
            Edit_ErrorWarningCounters.Add((int)enAlarm.PhaseRotationOrFailure, ErrorWarningCounters["AIR_A17"]);
            Edit_ErrorWarningCounters.Add((int)enAlarm.EEPromFailure, ErrorWarningCounters["AIR_A18"]);
            Edit_ErrorWarningCounters.Add((int)enAlarm.LocalLanFailure, ErrorWarningCounters["AIR_A19"]);
            Edit_ErrorWarningCounters.Add((int)enAlarm.PowerUp, ErrorWarningCounters["AIR_A20"]);

            Edit_Temperatures = new Dictionary<int, DeviceDataEntry>();
            Edit_Temperatures.Add((int)enTemperature.InternalMax, Temperatures["AIR_EXTMAXTEMP"]);
            Edit_Temperatures.Add((int)enTemperature.InternalMin, Temperatures["AIR_INTMINTEMP"]);

            Edit_OperationTimes = new Dictionary<int, DeviceDataEntry>();
            Edit_OperationTimes.Add((int)enOperationTime.InternalFan, OperationTimes["AIR_IFANOPTIME"]);
            Edit_OperationTimes.Add((int)enOperationTime.Valve, OperationTimes["AIR_COMPOPTIME"]);
            Edit_OperationTimes.Add((int)enOperationTime.Utilization, OperationTimes["AIR_UTILIZATION"]);

            // Goes through the property setter, which writes 0 to AIR_REGMODE.
            RegulationMode = enRegulationMode.Valve;
            StateParameters["AIR_SENSOR4_ERROR"].Val = 1;

            // Runs last because it indexes the Edit_ maps built above.
            ChangeLanguage();
        }
        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="src"></param>
        public AirComfortInfo(AirComfortInfo src)
            : base(src)
        {
            // Reads src through its getter, so src must contain AIR_REGMODE. If this copy lacks
            // the entry, the setter does nothing.
            RegulationMode = src.RegulationMode;
            // Reapplies the localized descriptions and units to this instance's entries.
            ChangeLanguage();
        }
        public override bool IsThisModelType(uint testValue)
        {
            return testValue == ModelType;
        }

        /// <summary>
        /// Returns {fan time / 60, valve time / 60, valve as a percentage of fan}.
        /// </summary>
        public override double[] RefreshOperationTimesValues()
        {
            double[] vals = new double[3];

            vals[0] = (double)Edit_OperationTimes[(int)enOperationTime.InternalFan].Val / 60.0;
            vals[1] = (double)Edit_OperationTimes[(int)enOperationTime.Valve].Val / 60.0;
            // Guards against division by zero. For example, fan 6000 and valve 3000 give 100, 50
            // and a ratio of 50.
            if (vals[0] != 0)
                vals[2] = vals[1] / vals[0] * 100;
            else
                vals[2] = 0;

            return vals;

        }

        public override double[] RefreshTemperatureValues()
        {
            double[] vals = new double[2];
            
            // Only the low 16 bits are used, and they are read as signed tenths. For example, 254
            // gives 25.4 and 65484 gives -5.2.
            vals[0] = (double)(short)Edit_Temperatures[(int)enTemperature.InternalMax].Val / 10.0;
            // Uses the same signed-tenths decoding as the line above.
            vals[1] = (double)(short)Edit_Temperatures[(int)enTemperature.InternalMin].Val / 10.0;

            // A minimum that decodes to exactly 90.0 (raw 900) is reported as NaN instead of a
            // temperature.
            if (vals[1] == 90)
                vals[1] = double.NaN;

            return vals;
        }

        /// <summary>
        /// Looks up localized text by each enum member's name, and the unit by that name plus "UM".
        /// </summary>
        public override void ChangeLanguage()
        {
            // Indexes directly, so every alarm member before NumOf must have an entry in
            // Edit_ErrorWarningCounters.
            for (enAlarm index = enAlarm.DoorOpen; index != enAlarm.NumOf; index++)
                Edit_ErrorWarningCounters[(int)index].Description = LocalizedStrings.Get(index.ToString());

            for (enTemperature index = enTemperature.InternalMax; index != enTemperature.NumOf; index++)
            {
                DeviceDataEntry curr = Edit_Temperatures[(int)index];
                curr.Description = LocalizedStrings.Get(index.ToString());
                curr.MeasureUnit = LocalizedStrings.Get(index.ToString() + "UM");
            }

            for (enOperationTime index = enOperationTime.InternalFan; index != enOperationTime.NumOf; index++)
            {
                // Unlike the two loops above, this one skips indices that have no entry.
                if (Edit_OperationTimes.ContainsKey((int)index))
                {
                    DeviceDataEntry curr = Edit_OperationTimes[(int)index];
                    curr.Description = LocalizedStrings.Get(index.ToString());
                    curr.MeasureUnit = LocalizedStrings.Get(index.ToString() + "UM");
                }
            }
        }

        public override void Updated()
        {
            // Sets a static flag on DeviceInfo, shared by every device instance, where 0 means
            // Celsius, as SaveMeasureUnit also uses. It is set before base.Updated runs.
            DeviceInfo.IsCelsius = (Parameters["AIR_MEASUREUNIT"].Val == 0);

            base.Updated();
        }

        /// <summary>
        /// Set to default the configurarion attributes
        /// </summary>
        public override void Default()
        {
            // The base resets first, so the values below override whatever it sets for these keys.
            base.Default();

            // These values repeat the defaults given in the constructor.
            this.Parameters["AIR_REGMODE"].Val = 0;
            this.Parameters["AIR_ST"].Val = 350;
            this.Parameters["AIR_H1"].Val = 50;
            this.Parameters["AIR_H2"].Val = 100;

            Parameters["AIR_S01"].Val = 0;
            Parameters["AIR_S02"].Val = 0;
            Parameters["AIR_S08"].Val = 1;
            Parameters["AIR_S10"].Val = 1;
            Parameters["AIR_S16"].Val = 1;
            Parameters["AIR_S17"].Val = 1;
            Parameters["AIR_S18"].Val = 0;
            Parameters["AIR_S19"].Val = 0;

            // Writes the raw stored address directly, without the MsAddress remapping.
            this.Parameters["AIR_MSADDRESS"].Val = 0;
            this.Parameters["AIR_MEASUREUNIT"].Val = 0;
        }

        /// <summary>
        /// Gestione dei Report di Testo
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override ReportBuilderList CreateConfigurationReportBuilders(string fileName)
        {
            // Builds one builder per output format for the configuration, all on the same file
            // name and device.
            ReportBuilderList rr = new ReportBuilderList();
            IReportBuilder curr = new AirComfortRLFReportBuilder(fileName, this); rr.Add(curr);
            curr = new AirComfortXMLReportBuilder(fileName, this); rr.Add(curr);
            curr = new AirComfortTextReportBuilder(fileName, this); rr.Add(curr);
            curr = new AirComfortHTMLReportBuilder(fileName, this); rr.Add(curr);

            return rr;
        }
        /// <summary>
        /// Only the RLF builder is returned for reloading a configuration.
        /// </summary>
        public override ReportBuilderList ReloadConfigurationReportBuilders(string fileName)
        {
            ReportBuilderList rr = new ReportBuilderList();
            IReportBuilder curr = new AirComfortRLFReportBuilder(fileName, this); rr.Add(curr);

            return rr;
        }
        /// <summary>
        /// The flags value is passed unchanged to each of the three measurement-log builders.
        /// </summary>
        public override ReportBuilderList CreateMeasurementLogReportBuilders(string fileName, uint flags)
        {
            ReportBuilderList rr = new ReportBuilderList();
            IReportBuilder curr = new AirComfortRDFReportBuilder(fileName, this, flags); rr.Add(curr);
            curr = new AirComfortRDFTextReportBuilder(fileName, this, flags); rr.Add(curr);
            curr = new AirComfortRDFHtmlReportBuilder(fileName, this, flags); rr.Add(curr);

            return rr;
        }

        public override MeasurementItem GetMeasurementItem(DateTime itemTime)
        {
            // Snapshot of the current state values, taken under the given timestamp.
            MeasurementItem ret = new MeasurementItem(itemTime);
            ret.Add("AIR_SENSOR4", new MeasurementEntry("AIR_SENSOR4", StateParameters["AIR_SENSOR4"].Val));
            ret.Add("AIR_SENSOR4_ERROR", new MeasurementEntry("AIR_SENSOR4_ERROR", StateParameters["AIR_SENSOR4_ERROR"].Val));

            uint slaveMaster;
            // A raw live address above 10 selects the slave-to-master data word. Otherwise the
            // master-to-slave word is used.
            if (StateParameters["AIR_MSADDRESS"].Val > 10)
                slaveMaster = StateParameters["AIR_DATA_SLAVE_MASTER"].Val;
            else
                slaveMaster = StateParameters["AIR_DATA_MASTER_SLAVE"].Val;

            //Situation_T
            uint signal = (StateParameters["AIR_DOOR_SWITCH"].Val | ((slaveMaster & 2u) >> 1)) & 1u;
            // T is 1 if bit 0 of the door switch or bit 1 of the selected word is set. With door 0
            // and word 6 (binary 110), T = 1.
            ret.Add("AIR_SITUATION_T", new MeasurementEntry("AIR_SITUATION_T", signal));

            //Situation_S
            signal = (slaveMaster & 1u);
            // S is bit 0 of the word. For word 6 it is 0.
            ret.Add("AIR_SITUATION_S", new MeasurementEntry("AIR_SITUATION_S", signal));

            //Situation_F
            signal = ((slaveMaster & 4u) >> 2) & 1u;
            // F is bit 2 of the word. For word 6 it is 1.
            ret.Add("AIR_SITUATION_F", new MeasurementEntry("AIR_SITUATION_F", signal));

            return ret;

        }

        public override void RefreshStateParameters()
        {
            // Reads every live state entry through the shared protocol instance, one call per
            // entry in dictionary order, passing false each time.
            foreach (var curr in this.StateParameters)
                DeviceProtocol.Istance.RdValue(curr.Value, false);
        }

        public void SaveMeasureUnit(bool celsius)
        {
            // Stores 0 for Celsius and 1 otherwise, the encoding Updated reads back into
            // DeviceInfo.IsCelsius.
            if (Parameters != null && Parameters.ContainsKey("AIR_MEASUREUNIT"))
                Parameters["AIR_MEASUREUNIT"].Val = (uint)(celsius ? 0 : 1);
        }
    }
}
