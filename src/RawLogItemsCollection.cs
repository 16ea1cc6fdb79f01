/*
 * Holds raw device log entries together with the reference time (MasterTime) and starting minute
 * offset (TimeFromStartup). ComfortErrorWarningLog uses these to turn each entry's TimeFromOrigin
 * into an absolute timestamp.
 */
using System;

namespace NorvoLix
{
    /// <summary>
    /// Wrapper per la singola voce di history grezza
    /// del dispositivo
    /// </summary>
    public class RawLogItem
    {
        public UInt32 SystemCode { get; private set; }
        /// <summary>
        /// Together with SystemCode 0xFF, the value 0xFFFF marks the end of the log for
        /// ComfortErrorWarningLog.
        /// </summary>
        public UInt64 TimeFromOrigin { get; private set; }

        public RawLogItem(UInt32 systemCode, UInt64 timeFromOrigin)
        {
            SystemCode = systemCode;
            TimeFromOrigin = timeFromOrigin;
        }
    }

    /// <summary>
    /// Wrapper per la collection di history grezza
    /// del dispositivo
    /// </summary>
    public class RawLogItemsCollection : System.Collections.Generic.List<RawLogItem>
    {
        public DateTime MasterTime { get; private set; }
        public UInt64 TimeFromStartup { get; private set; }

        public RawLogItemsCollection(UInt64 timeFromStartup, DateTime masterTime)
        {
            TimeFromStartup = timeFromStartup;
            MasterTime = masterTime;
        }

        /// <summary>
        /// Both overloads store TimeFromOrigin as UInt64; a 32-bit argument picks this one and is
        /// widened.
        /// </summary>
        public void Add(UInt32 systemCode, UInt32 timeFromOrigin)
        {
            RawLogItem item = new RawLogItem(systemCode, timeFromOrigin);
            Add(item);
        }

        public void Add(UInt32 systemCode, UInt64 timeFromOrigin)
        {
            RawLogItem item = new RawLogItem(systemCode, timeFromOrigin);
            Add(item);
        }
    }
}
