/*
 * Holds the parameters of one logging run and schedules its samples on a worker thread. The
 * scheduler checks the clock every 20 ms at whole-second resolution and raises events in a fixed
 * order. Initialize comes once, then Waiting once if the first check is before the first trigger.
 * ScheduleStart comes before the first trigger inside the window, then Trigger at each interval
 * step. A final Trigger and ScheduleComplete follow when the end date is reached or a stop is
 * requested. All events are raised on the worker thread. TTimeStamp stores a DateTime as a day
 * count and milliseconds since midnight, and writes them as two Int32 values.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading;

namespace NorvoLix
{
    /// <summary>
    /// Immutable after construction. Interval is in seconds, since Execute advances each trigger
    /// with AddSeconds.
    /// </summary>
    public class MeasurementLoggingInfo
    {
        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }
        public int Interval { get; private set; }
        public uint Flags { get; private set; }
        public string Filename { get; private set; }

        public MeasurementLoggingInfo(DateTime start, DateTime end, int interval, uint flags, string filename)
        {
            StartDate = start;
            EndDate = end;
            Interval = interval;
            Flags = flags;
            Filename = filename;
        }
    }
    //
    #region Measurement (LogScheduler) 
    //
    public class MeasurementSchedulerEventArgs : EventArgs
    {
        public DateTime TimeStamp { get; private set; }

        public MeasurementSchedulerEventArgs(DateTime dateTime)
        {
            TimeStamp = dateTime;
        }

        /// <summary>
        /// Used by Initialize and Waiting, whose events carry no time, so their TimeStamp is
        /// DateTime.MinValue.
        /// </summary>
        public MeasurementSchedulerEventArgs()
        {
            TimeStamp = DateTime.MinValue;
        }
    }
    //
    public class MeasurementLogScheduler
    {
        #region Events and Delegates
        //
        //  Standard delegate types
        //
        public delegate void MeasurementLogSchedulerOnInitialize(object sender, MeasurementSchedulerEventArgs args);
        public event MeasurementLogSchedulerOnInitialize OnMeasurementLogSchedulerOnInitialize;
        //
        public delegate void MeasurementLogSchedulerOnTrigger(object sender, MeasurementSchedulerEventArgs args);
        public event MeasurementLogSchedulerOnTrigger OnMeasurementLogSchedulerOnTrigger;
        //
        public delegate void MeasurementLogSchedulerOnWaiting(object sender, MeasurementSchedulerEventArgs args);
        public event MeasurementLogSchedulerOnWaiting OnMeasurementLogSchedulerOnWaiting;
        //
        public delegate void MeasurementLogSchedulerOnScheduleStart(object sender, MeasurementSchedulerEventArgs args);
        public event MeasurementLogSchedulerOnScheduleStart OnMeasurementLogSchedulerOnScheduleStart;
        //
        public delegate void MeasurementLogSchedulerOnScheduleComplete(object sender, MeasurementSchedulerEventArgs args);
        public event MeasurementLogSchedulerOnScheduleComplete OnMeasurementLogSchedulerOnScheduleComplete;
        //
        #endregion

        #region Variabili di classe
        private MeasurementLoggingInfo _LoggingInfo;         //  Informazioni di Logging MEAS
        /// <summary>
        /// Written only by the worker thread. RaiseOnTrigger and RaiseOnScheduleStart report this
        /// value rather than the actual clock time.
        /// </summary>
        private DateTime _NextTrigger;              //  Prossimo trigger
        private DateTime _ScheduleCompleteTime;     //  a che ora è stata completata la schedulazione
        /// <summary>
        /// Set by Stop from the caller's thread and read by the worker loop on each pass. The
        /// worker also sets it when the run ends, so a later Stop returns early.
        /// </summary>
        private bool _StopRequest;                  //  Richiesta di stop
        /// <summary>
        /// Cleared by the worker at the end of Execute, or by Stop(true) after Join. Start uses a
        /// non-null handle to ignore repeated calls.
        /// </summary>
        private Thread _ThreadHandle;               //  Handle del thread top
        #endregion

        #region Constructors
        //------------------------------------------------------------------------------   
        public MeasurementLogScheduler(MeasurementLoggingInfo loggingInfo)
        {
            _LoggingInfo = loggingInfo;
            _NextTrigger = DateTime.MinValue;
            _ScheduleCompleteTime = DateTime.MinValue;
            _StopRequest = false;
            _ThreadHandle = null;
        }
        //------------------------------------------------------------------------------
        public void Dispose()
        {
            // Stops without waiting, so the worker may still raise ScheduleComplete after Dispose
            // returns.
            Stop();
        }
        //------------------------------------------------------------------------------
        #endregion
        //
        protected void Execute()
        {
            bool firstTime = true;
            bool scheduleStarted = true;
            DateTime now = DateTime.Now;
            //
            now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            // If the window has already begun, the first trigger is due at once. Otherwise it is
            // due at StartDate.
            if (now >= _LoggingInfo.StartDate)
            {
                _NextTrigger = now;
            }
            else
            {
                _NextTrigger = _LoggingInfo.StartDate;
            }
            //
            RaiseOnInitialize();
            //
            do
            {
                now = DateTime.Now;
                now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                // Example with start 10:00:00, end 10:00:25 and interval 10: triggers are stamped
                // 10:00:00, 10:00:10 and 10:00:20. The next slot, 10:00:30, is clamped to
                // 10:00:25, which fires as the final trigger before the loop breaks. If the loop
                // falls behind, each 20 ms pass advances by one interval only, so missed slots
                // fire in quick succession.
                if (now >= _NextTrigger)
                {
                    // Cleared on the first pass whichever branch runs, so Waiting is raised at
                    // most once and only if that first pass is early.
                    firstTime = false;
                    if (now < _LoggingInfo.EndDate)
                    {
                        // If the end date has already passed on the first due pass, ScheduleStart
                        // is never raised and only the final trigger fires.
                        if (scheduleStarted)
                        {
                            scheduleStarted = false;
                            RaiseOnScheduleStart();
                        }
                        RaiseOnTrigger();
                        _NextTrigger = _NextTrigger.AddSeconds(_LoggingInfo.Interval);
                        if (_NextTrigger > _LoggingInfo.EndDate)
                        {
                            _NextTrigger = _LoggingInfo.EndDate;
                        }
                    }
                    else
                    {
                        // The last trigger carries `_NextTrigger`, which is EndDate after
                        // clamping, or the first trigger time if the window was already over.
                        RaiseOnTrigger();
                        break;
                    }
                }
                else
                {
                    if (firstTime)
                    {
                        firstTime = false;
                        RaiseOnWaiting();
                    }
                }
                Thread.Sleep(20);
            } while (_StopRequest == false);
            // Marks the run as finished, so a Stop after a natural end has no effect.
            _StopRequest = true;
            // Records the time of the last loop pass, which ScheduleComplete then reports.
            _ScheduleCompleteTime = now;
            RaiseOnScheduleComplete();
            // Cleared last, so Start is ignored until ScheduleComplete handlers have returned.
            // After that, Start launches a fresh thread.
            _ThreadHandle = null;
        }
        //------------------------------------------------------------------------------
        protected void RaiseOnInitialize()
        {
            // The delegate is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot leave a null to invoke.
            MeasurementLogSchedulerOnInitialize h = OnMeasurementLogSchedulerOnInitialize;
            if (h != null)
            {
                h(this, new MeasurementSchedulerEventArgs());
            }
        }
        //------------------------------------------------------------------------------
        protected void RaiseOnTrigger()
        {
            MeasurementLogSchedulerOnTrigger h = OnMeasurementLogSchedulerOnTrigger;
            if (h != null)
            {
                h(this, new MeasurementSchedulerEventArgs(_NextTrigger));
            }
        }
        //------------------------------------------------------------------------------
        protected void RaiseOnWaiting()
        {
            MeasurementLogSchedulerOnWaiting h = OnMeasurementLogSchedulerOnWaiting;
            if (h != null)
            {
                h(this, new MeasurementSchedulerEventArgs());
            }
        }
        //------------------------------------------------------------------------------
        protected void RaiseOnScheduleStart()
        {
            MeasurementLogSchedulerOnScheduleStart h = OnMeasurementLogSchedulerOnScheduleStart;
            if (h != null)
            {
                h(this, new MeasurementSchedulerEventArgs(_NextTrigger));
            }
        }
        //------------------------------------------------------------------------------
        protected void RaiseOnScheduleComplete()
        {
            MeasurementLogSchedulerOnScheduleComplete h = OnMeasurementLogSchedulerOnScheduleComplete;
            if (h != null)
            {
                h(this, new MeasurementSchedulerEventArgs(_ScheduleCompleteTime));
            }
        }
        //------------------------------------------------------------------------------
        public void Start()
        {
            // A second Start while a run is active is ignored; after a run has ended a new one
            // starts with no stop request.
            if (_ThreadHandle != null)
            {
                return;
            }
            _StopRequest = false;
            _ThreadHandle = new Thread(Execute);
            _ThreadHandle.Start();
        }
        //------------------------------------------------------------------------------
        public void Stop(bool wait = false)
        {
            // Without wait the flag is only set. The worker notices it within about 20 ms, raises
            // ScheduleComplete and clears the handle itself, so the handle is taken once here.
            Thread handle = _ThreadHandle;
            if ((handle == null) || (_StopRequest))
            {
                return;
            }
            _StopRequest = true;
            if (wait)
            {
                handle.Join();
                _ThreadHandle = null;
            }
        }
        //------------------------------------------------------------------------------
    }
    //
    #endregion

    #region TimeStamp class
    //-------------------------------------------------------------------------
    public struct TTimeStamp
    {
        /// <summary>
        /// Milliseconds since midnight, from 0 to 86,399,999.
        /// </summary>
        public int Time;
        /// <summary>
        /// Whole days since DateTime.MinValue.
        /// </summary>
        public int Date;

        //---------------------------------------------------------------------
        public TTimeStamp(DateTime dt)
        {
            // A struct constructor must assign every field before it can call an instance method
            // such as FromDateTime.
            Time = Date = 0;
            FromDateTime(dt);
        }
        //
        public TTimeStamp(TTimeStamp src)
        {
            Time = src.Time;
            Date = src.Date;
        }
        //
        public TTimeStamp(int time, int date)
        {
            Time = time;
            Date = date;
        }
        //
        public void FromDateTime(DateTime dt)
        {
            // Example: DateTime.MinValue plus 3 days 01:02:03.004 gives Date 3 and Time 3,723,004.
            // Ticks below one millisecond are lost.
            TimeSpan ts = dt - DateTime.MinValue;
            Date = (int)ts.TotalDays;
            Time = ts.Hours * 60 * 60 * 1000 + ts.Minutes * 60 * 1000 + ts.Seconds * 1000 + ts.Milliseconds;
        }
        //
        public DateTime ToDateTime()
        {
            int remainder;
            // Reverses FromDateTime. For example, 3,723,004 splits into 1 h, 2 min, 3 s and 4 ms.
            int hours = Time / (60 * 60 * 1000);
            remainder = (Time % (60 * 60 * 1000));
            int minutes = remainder / (60 * 1000);
            remainder = remainder % (60 * 1000);
            int seconds = remainder / 1000;
            remainder = remainder % 1000;
            // The result has DateTimeKind.Unspecified because the kind is not stored.
            return DateTime.MinValue + new TimeSpan(Date, hours, minutes, seconds, milliseconds: remainder); ;
        }
        //
        public void Write(BinaryWriter fs)
        {
            // Date is written first, then Time, each as 4 bytes little-endian. Read must use the
            // same order.
            fs.Write(Date);
            fs.Write(Time);
        }
        //
        public void Read(BinaryReader fs)
        {
            Date = fs.ReadInt32();
            Time = fs.ReadInt32();
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
    #endregion
}
