using System;

namespace NorvoLix
{
    /// <summary>
    /// Entry per la misura
    /// </summary>
    public class MeasurementEntry
    {
        public string Key { get; private set; }
        public UInt32 Value { get; private set; }

        /// <summary>
        /// Key is stored as given; it matches the dictionary key only if the caller uses the same
        /// string.
        /// </summary>
        public MeasurementEntry(string key, UInt32 value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// Collection di entry per la misura
    /// </summary>
    public class MeasurementItem : System.Collections.Generic.Dictionary<string, MeasurementEntry>
    {
        public DateTime ItemDateTime { get; private set; }

        /// <summary>
        /// All entries of the item share this one timestamp.
        /// </summary>
        public MeasurementItem(DateTime itemTime)
        {
            ItemDateTime = itemTime;
        }
    }
}
