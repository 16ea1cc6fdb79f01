/*
 * Holds one device's data as DeviceDataEntry objects in string-keyed maps: configuration
 * parameters, counters, temperatures, operation times and state values, plus signaling modes
 * reached through an abstract indexer. DeviceInfo is abstract; a subclass supplies the indexer,
 * model detection, value refresh, language change and the report builders that SaveReports
 * serializes. Temperature keeps its reading in tenths in the unsigned Val field. Updated raises
 * OnUpDated for listeners, and the static IsCelsius and ListOfEvents are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace NorvoLix
{
    /// <summary>
    /// A single device value identified by Key and Index. Val holds the raw unsigned number, and
    /// Description and MeasureUnit start empty.
    /// </summary>
    public class DeviceDataEntry
    {
        public enum enDataType { Analog = 256, Integer = 257, Digital = 258 }
        public string Key { get; private set; }
        public enDataType Type { get; private set; }
        public int Index { get; private set; }
        public uint Val { get; set; }

        public string Description { get; set; }

        public string MeasureUnit { get; set; }

        public DeviceDataEntry(string key, enDataType type, int index, uint value = 0)
        {
            Key = key;
            Type = type;
            Index = index;
            Val = value;
            Description = "";
            MeasureUnit = "";
        }
        /// <summary>
        /// Copies every field of src into a new entry, so the copy's Val can change on its own.
        /// </summary>
        public DeviceDataEntry(DeviceDataEntry src) : this(src.Key, src.Type, src.Index, src.Val)
        {
            this.Description = src.Description;
            this.MeasureUnit = src.MeasureUnit;
        }
        /// <summary>
        /// Formats the raw number with the invariant culture, so the text does not depend on
        /// regional settings.
        /// </summary>
        public override string ToString()
        {
            return Val.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Entries are keyed by string with the default comparer. The copy constructor holds the same
    /// entry objects as src, not copies of them.
    /// </summary>
    public class DeviceDataEntryMap : Dictionary<string, DeviceDataEntry>
    {
        public DeviceDataEntryMap() : base()
        {
        }
        public DeviceDataEntryMap(DeviceDataEntryMap src) : base(src)
        {
        }
    }

    /// <summary>
    /// Keeps entries in insertion order; its copy constructor likewise shares the entry objects of
    /// src.
    /// </summary>
    public class DeviceDataEntryList : List<DeviceDataEntry>
    {
        public DeviceDataEntryList() : base()
        {
        }
        public DeviceDataEntryList(DeviceDataEntryList src) : base(src)
        {
        }
    }
    public abstract class DeviceInfo
    {

        public enum enSignaling
        {
            /// <summary>
            /// A1 to A20 take the values 0 to 19, so NumOf is 20 and serves as the loop bound over
            /// all signaling entries.
            /// </summary>
            A1 = 0, A2, A3, A4, A5, A6, A7, A8, A9, A10, A11, A12, A13, A14, A15, A16, A17, A18, A19, A20, NumOf
        }
        
        public enum enSignalingMode
        {
            DisplayOnly=0, ActRelay1, ActRelay2, DisableCode, NumOf
        }

        public enum enLanSynchronization
        {
            Enabled, Disabled, NumOf
        }
        public enum enStandBy
        {
            Disabled=0, Enabled, NumOf
        }
        public enum enInternalFanFeature
        {
            Standard, Extended, NumOf
        }
        public enum enExtendedOptions
        {
            FactoryDefault, NumOf
        }
        public enum enMeasureUnit
        {
            CelsiusDegree , Hour, Percent
        }

        /// <summary>
        /// Being static, one unit setting covers all devices, and every call of the parameterless
        /// constructor sets it back to true.
        /// </summary>
        public static bool IsCelsius { get; set; }

        public string Customer { get; set; }
        public string SerialNumber { get; set; }
        public string Unit { get; set; }

        public DateTime LastDownload { get; set; }

        /// <summary>
        /// One entry of the event log, with date and time kept as text. The parameterless
        /// constructor gives prog 0 and empty strings.
        /// </summary>
        public class EventInfo
        {
            public int Prog { get; set; }
            public string Code { get; set; }
            public string Description { get; set; }
            public string Date { get; set; }
            public string Time { get; set; }

            public EventInfo(int prog, string code, string description, string date, string time)
            {
                Prog = prog;
                Code = code;
                Description = description;
                Date = date;
                Time =  time;
            }

            public EventInfo(EventInfo src) : this(src.Prog, src.Code, src.Description, src.Date, src.Time)
            {
            }

            public EventInfo() : this(0, "", "", "", "")
            {
            }
        }

        public DeviceDataEntryMap Parameters;
        public DeviceDataEntryList OrderedParameters;

        public DeviceDataEntryMap ErrorWarningCounters;
        /// <summary>
        /// An Analog entry whose Val is the reading in tenths: 12.5 is stored as 125. The
        /// conversion to uint truncates, so 12.75 is stored as 127.
        /// </summary>
        public class Temperature : DeviceDataEntry
        {
            public double Value
            {
                get
                {
                    return Val/10.0;
                }
                set
                {
                    Val = (uint)(value*10.0);
                }
            }

            /// <summary>
            /// Starts false in the key and index constructor; the other constructors take it from
            /// their arguments or from src.
            /// </summary>
            public bool Updated;
            public Temperature(string key, uint index) : base(key, DeviceDataEntry.enDataType.Analog, (int)index, 0)
            {
                Updated = false;
            }
            public Temperature(string key, uint index, string description, string measureUnit, double value, bool updated) :
                base(key, enDataType.Analog, (int)index, (uint)(value * 10.0))
            {
                Description = description;
                MeasureUnit = measureUnit;
                Updated = updated;
            }

            public Temperature(Temperature src) : base(src)
            {
                this.Updated = src.Updated;
            }

            /// <summary>
            /// The format ".0" always gives one decimal: Val 125 prints "12.5". A value below one
            /// has no leading zero, so Val 5 prints ".5".
            /// </summary>
            public override string ToString()
            {
                return Value.ToString(".0", CultureInfo.InvariantCulture);
            }
        }
        public DeviceDataEntryMap Temperatures;

        /// <summary>
        /// Static and shared by all instances; the copy constructor neither copies nor clears it.
        /// </summary>
        public static List<EventInfo> ListOfEvents = new List<EventInfo>();

        public DeviceDataEntryMap OperationTimes;


        public DeviceDataEntryMap StateParameters;

        public int RegulationInternalTemperatureSetPoint { get; set; }
        public int RegulationInternalTemperatureHysteresis { get; set; }
        public int HightTemperatureAlarmHysteresis { get; set; }

        public virtual int InternalFanFeature { get; set; }
        public virtual int LanSynchronization { get; set; }
        public virtual int StandBy { get; set; }
        public virtual int ExtendedOptions { get; set; }

        /// <summary>
        /// These int-keyed maps are left null by the parameterless constructor. The copy
        /// constructor needs them non-null in src, because the Dictionary copy constructor throws
        /// on a null source.
        /// </summary>
        public Dictionary<int, DeviceDataEntry> Edit_ErrorWarningCounters;
        public Dictionary<int, DeviceDataEntry> Edit_Temperatures;
        public Dictionary<int, DeviceDataEntry> Edit_OperationTimes;

        /// <summary>
        /// Both constructors call this indexer for every value from A1 up to NumOf.
        /// </summary>
        public abstract enSignalingMode this[enSignaling index] { get; set; }

        /// <summary>
        /// The abstract indexer is called from this constructor, so a subclass override runs before
        /// the subclass's own constructor body has executed. Parameters is still null here, so the
        /// setters return at once and these calls change nothing.
        /// </summary>
        public DeviceInfo()
        {
            IsCelsius = true;
            for (enSignaling i = enSignaling.A1; i < enSignaling.NumOf; ++i)
                this[i] = enSignalingMode.DisableCode;

            Parameters = new DeviceDataEntryMap();
            OrderedParameters = new DeviceDataEntryList();
            ErrorWarningCounters = new DeviceDataEntryMap();
            Temperatures = new DeviceDataEntryMap();
            OperationTimes = new DeviceDataEntryMap();
            StateParameters = new DeviceDataEntryMap();

            // Default regulation values and settings. The last four properties are virtual, so a
            // subclass override also runs for these assignments.
            RegulationInternalTemperatureSetPoint = 50;
            RegulationInternalTemperatureHysteresis = 5;
            HightTemperatureAlarmHysteresis = 5;                                 
            InternalFanFeature = 0;
            LanSynchronization = 1;
            StandBy = 0;
            ExtendedOptions = 0;

            Customer = "";
            SerialNumber = "";
            Unit = "";
        }

        /// <summary>
        /// Builds a copy whose maps and lists are new but whose entries are the same objects as in
        /// src, so a change to an entry's Val through one device is seen through the other. The
        /// static IsCelsius is left as it is.
        /// </summary>
        public DeviceInfo(DeviceInfo src)
        {
            Parameters = new DeviceDataEntryMap();
            foreach (var par in src.Parameters)
                Parameters.Add(par.Key, par.Value);

            OrderedParameters = new DeviceDataEntryList();
            foreach (var par in src.OrderedParameters)
                OrderedParameters.Add(par);

            ErrorWarningCounters = new DeviceDataEntryMap();
            foreach (var err in src.ErrorWarningCounters)
                ErrorWarningCounters.Add(err.Key, err.Value);

            Temperatures = new DeviceDataEntryMap();
            foreach (var temperature in src.Temperatures)
                Temperatures.Add(temperature.Key, temperature.Value);

            OperationTimes = new DeviceDataEntryMap();
            foreach (var time in src.OperationTimes)
                OperationTimes.Add(time.Key, time.Value);

            StateParameters = new DeviceDataEntryMap();
            foreach (var state in src.StateParameters)
                StateParameters.Add(state.Key, state.Value);

            Customer = src.Customer;
            SerialNumber = src.SerialNumber;
            Unit = src.Unit;
            LastDownload = src.LastDownload;

            Edit_ErrorWarningCounters = new Dictionary<int, DeviceDataEntry>(src.Edit_ErrorWarningCounters);
            Edit_Temperatures = new Dictionary<int, DeviceDataEntry>(src.Edit_Temperatures);
            Edit_OperationTimes = new Dictionary<int, DeviceDataEntry>(src.Edit_OperationTimes);

            RegulationInternalTemperatureSetPoint = src.RegulationInternalTemperatureSetPoint;
            RegulationInternalTemperatureHysteresis = src.RegulationInternalTemperatureHysteresis;
            HightTemperatureAlarmHysteresis = src.HightTemperatureAlarmHysteresis;

            // Unlike the parameterless constructor, this loop runs after all maps have been
            // filled, so overridden indexers find the copied maps in place.
            for (enSignaling i = enSignaling.A1; i < enSignaling.NumOf; ++i)
                this[i] = src[i];

            InternalFanFeature = src.InternalFanFeature;
            LanSynchronization = src.LanSynchronization;
            StandBy = src.StandBy;
            ExtendedOptions = src.ExtendedOptions;
        }

        /// <summary>
        /// Raises OnUpDated with a new EventArgs; the null check skips the call when nothing is
        /// subscribed.
        /// </summary>
        public virtual void Updated()
        {
            if (OnUpDated != null)
                OnUpDated(this, new EventArgs());                
        }

        public delegate void UpDated(object sender, EventArgs arg);
        public event UpDated OnUpDated;


        /// <summary>
        /// Reads the static IsCelsius, so the bracketed unit label follows the setting shared by
        /// all devices.
        /// </summary>
        public static string TemperatureDegreeMeasureUnit()
        {
            if (IsCelsius)
                return "[°C]";
            return "[°F]";
        }
        public virtual void Default()
        {
        }

        /// <summary>
        /// The builders serialize in list order. The Configuration flags are set only after every
        /// Serialize call returns, so an exception leaves them unchanged.
        /// </summary>
        public virtual void SaveReports(string path, string filename)
        {
            ReportBuilderList rbl = CreateConfigurationReportBuilders(Path.Combine(path, filename));
            foreach (IReportBuilder rb in rbl)
                rb.Serialize();
            
            Configuration.ReportSaved = true;
            Configuration.LastReportSavedFilename = Path.Combine(path, filename);
        }
        public abstract bool IsThisModelType(UInt32 testValue);

        public abstract double[] RefreshOperationTimesValues();
        public abstract double[] RefreshTemperatureValues();
        public abstract void ChangeLanguage();

        public abstract ReportBuilderList CreateConfigurationReportBuilders(string fileName);

        public abstract ReportBuilderList ReloadConfigurationReportBuilders(string fileName);

        public abstract ReportBuilderList CreateMeasurementLogReportBuilders(string fileName, UInt32 flags);

        public abstract MeasurementItem GetMeasurementItem(DateTime itemTime);        

        public abstract void RefreshStateParameters();
    }
}
