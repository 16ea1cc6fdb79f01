/*
 * Turns a raw device log into a list of timestamped comfort error and warning items. Both fill
 * methods start from the collection's MasterTime and TimeFromStartup and step the clock backward.
 * Each ordinary item is stamped by subtracting the pending minute offset, and its own
 * TimeFromOrigin then becomes the offset for the next item. Items with code 0x15 only add their
 * minutes to that offset. FillItemsCollection reads the raw items as a ring buffer closed by an
 * end marker, FillItemsCollectionFromReload reads them in stored order, and both append to what
 * the list already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorvoLix
{
    /// <summary>
    /// Item log comfort warning/error
    /// </summary>
    public class ComfortErrorWarningItem
    {
        /// <summary>
        /// Raw code, except that 0xFF is stored as 0.
        /// </summary>
        public UInt32 SystemCode { get; private set; }
        public DateTime EventTime { get; private set; }
        /// <summary>
        /// The raw item's TimeFromOrigin, which is also the minute gap subtracted to stamp the next
        /// item.
        /// </summary>
        public UInt64 Interval { get; private set; }

        public ComfortErrorWarningItem(UInt32 systemCode, DateTime eventTime, UInt64 interval)
        {
            this.SystemCode = systemCode;
            this.EventTime = eventTime;
            this.Interval = interval;
        }
    }

    /// <summary>
    /// Collection log comfort warning/error
    /// </summary>
    public class ComfortErrorWarningLog : List<ComfortErrorWarningItem>
    {
        public ComfortErrorWarningLog()
        {
        }
        /// <summary>
        /// Private, so only code inside this class can build a filled log this way.
        /// </summary>
        private ComfortErrorWarningLog(RawLogItemsCollection rawLogItemsCollection)
        {
            FillItemsCollection(rawLogItemsCollection);
        }

        /// <summary>
        /// Needs at least one raw item: with none, the start index becomes -1 and the indexer
        /// throws. Walks backward at most 270 items, wrapping from index 0 to the last index. It
        /// stops at an end marker (SystemCode 0xFF, TimeFromOrigin 0xFFFF), which never becomes an
        /// entry.
        /// </summary>
        public void FillItemsCollection(RawLogItemsCollection rawLogItemsCollection)
        {
            int endCountIndex;
            int itemsCollectionCount;
            RawLogItem itemStructure;
            UInt64 masterTimeInMilliseconds;
            UInt64 timeFromStartupInMinutes;
            int maxBufferSize;
            int bufferCounter;
            int endBufferindex;

            /* Elimino o Faccio allineare il Timestamp ad un end log trovato dal chiamante */
            /* Elemina la parte eccedente del buffer (appena letta e gia scaricata in precedenza) */
            endCountIndex = 0;
            itemsCollectionCount = rawLogItemsCollection.Count;
            // Forward scan for the first end marker; if there is none, the index ends at Count.
            for (; endCountIndex < rawLogItemsCollection.Count; endCountIndex++)
            {
                itemStructure = rawLogItemsCollection[endCountIndex];
                if ((itemStructure.SystemCode == 0xFF) && (itemStructure.TimeFromOrigin == 0xFFFF) && (endCountIndex < itemsCollectionCount))
                {
                    /* Trovato aggregati timestamp fine log */

                    break;
                }
            }
            /* Se trovato prendo l'indice precedente, se no prendo l'ultimo elemento */
            if (0 != endCountIndex)
            {
                // A marker at index k > 0 starts the walk at k - 1; no marker leaves Count here,
                // which also gives the last item.
                endBufferindex = --endCountIndex;
            }
            else
            {
                // Reached when the marker sits at index 0, so the walk starts from the last item,
                // the one before index 0 in ring order.
                endBufferindex = itemsCollectionCount - 1;
            }

            itemStructure = rawLogItemsCollection[endBufferindex];

            maxBufferSize = 270; // numero massimo di eventi letti (128*2)+14

            // The cast keeps only the low 32 bits of TimeFromStartup.
            timeFromStartupInMinutes = (uint)rawLogItemsCollection.TimeFromStartup;

            // Milliseconds since DateTime.MinValue, so minute offsets can be subtracted as plain
            // integers.
            masterTimeInMilliseconds = (ulong)(rawLogItemsCollection.MasterTime - DateTime.MinValue).TotalMilliseconds;
            for (bufferCounter = 1; (((itemStructure.SystemCode != 0xff) ||
                                      (itemStructure.TimeFromOrigin != 0xffff)) &&
                                      (bufferCounter <= maxBufferSize));
                                      bufferCounter++)
            {
                // An offset of 0xFFFF, whether from TimeFromStartup or from the previous item,
                // counts as zero minutes.
                if (0xFFFF == timeFromStartupInMinutes)
                {
                    timeFromStartupInMinutes = 0x0000;
                }

                // Example: MasterTime 12:00 and TimeFromStartup 30. An item with code 5 and
                // TimeFromOrigin 10 is stamped 11:30. A following 0x15 item with 20 raises the
                // offset to 30, so the next item is stamped 11:00.
                if (0x15 != itemStructure.SystemCode)
                {
                    /* EventTimestamp = (DeviceStartTime) - (time from startup) */

                    masterTimeInMilliseconds -= timeFromStartupInMinutes * 60000;

                    DateTime itemCurrentTime = DateTime.MinValue.AddMilliseconds(masterTimeInMilliseconds);

                    UInt32 itemCode = (itemStructure.SystemCode == 0xff) ? 0 : itemStructure.SystemCode;

                    timeFromStartupInMinutes = itemStructure.TimeFromOrigin;

                    ComfortErrorWarningItem logItem = new ComfortErrorWarningItem(itemCode, itemCurrentTime, timeFromStartupInMinutes);
                    Add(logItem);
                }
                else
                {
                    timeFromStartupInMinutes += itemStructure.TimeFromOrigin;
                }

                // Moves to the previous index and wraps to the last item after index 0.
                if (--endBufferindex < 0)
                {
                    endBufferindex = itemsCollectionCount - 1;
                }
                itemStructure = rawLogItemsCollection[endBufferindex];
            }
        }

        /// <summary>
        /// Applies the same stamping to every item from index 0 upward, but has no end-marker
        /// search, ring wrap, 270-item cap or 0xFFFF reset. An empty collection adds nothing.
        /// </summary>
        public void FillItemsCollectionFromReload(RawLogItemsCollection rawLogItemsCollection)
        {
            RawLogItem itemStructure;
            UInt64 masterTimeInMilliseconds;
            UInt64 timeFromStartupInMinutes;

            // Keeps the full 64-bit value, unlike FillItemsCollection.
            timeFromStartupInMinutes = rawLogItemsCollection.TimeFromStartup;

            masterTimeInMilliseconds = (ulong)(rawLogItemsCollection.MasterTime - DateTime.MinValue).TotalMilliseconds;

            for (int i = 0; i < rawLogItemsCollection.Count; i++)
            {
                itemStructure = rawLogItemsCollection[i];

                if (0x15 != itemStructure.SystemCode)
                {
                    /* EventTimestamp = (DeviceStartTime) - (time from startup) */
                    masterTimeInMilliseconds -= timeFromStartupInMinutes * 60000;
                    DateTime logCurrentTime = DateTime.MinValue.AddMilliseconds(masterTimeInMilliseconds);
                    UInt32 logCode = (itemStructure.SystemCode == 0xff) ? 0 : itemStructure.SystemCode;
                    timeFromStartupInMinutes = itemStructure.TimeFromOrigin;

                    ComfortErrorWarningItem logItem = new ComfortErrorWarningItem(logCode, logCurrentTime, timeFromStartupInMinutes);
                    Add(logItem);
                }
                else
                {
                    timeFromStartupInMinutes += itemStructure.TimeFromOrigin;
                }
            }
        }
    }
}
