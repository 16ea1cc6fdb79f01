/*
 * Writes configuration reports and measurement logs for both models into a fresh temp directory
 * and reads them back through their report builders. It also checks the text outputs for formatted
 * values, dates a raw unit log and looks up localized strings. Filled gives a device info with
 * non-default values and fills the error log of DeviceProtocol.Istance, the log the configuration
 * report saves and reloads; tests therefore snapshot or clear that log. Measurement logs follow
 * the builder order Serialize, then AddItem for each item, then Close. A builder created with
 * flags 0 reads the header back through Reload and then hands out items through GetNextItem until
 * it returns null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace NorvoLix.Tests
{
    /// <summary>
    /// Configuration reports (.rlf, .xml, .txt, .html), measurement logs (.rdf) and the dating of
    /// the unit's raw event log.
    /// </summary>
    [Collection("Protocol")]
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each test's files apart in the shared temp folder.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "norvolix-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is the time of the newest log entry. The other two lie 30 and 75 minutes before it,
        /// and the report tests look for these times.
        /// </summary>
        private static readonly DateTime Newest = new DateTime(2026, 11, 20, 9, 45, 0);

        public ReportTests()
        {
            Directory.CreateDirectory(_Dir);
        }

        public void Dispose()
        {
            Directory.Delete(_Dir, true);
        }

        /// <summary>
        /// A unit of the model with values that differ from the defaults, and a log of the first
        /// entries of three.
        /// </summary>
        private static DeviceInfo Filled(string model, int logEntries = 3)
        {
            DeviceInfo info = model == "air" ? (DeviceInfo)new AirComfortInfo() : new StandardComfortInfo();
            string p = model == "air" ? "AIR_" : "STD_";
            info.Customer = "ACME Cooling";
            info.SerialNumber = "SN-0042";
            info.Unit = "Roof 3";
            info.LastDownload = new DateTime(2026, 12, 1, 10, 30, 0);
            foreach (DeviceDataEntry counter in info.ErrorWarningCounters.Values)
                counter.Val = (uint)(counter.Index - 990);
            // These values differ from the defaults, so a reload that left the defaults in place
            // would fail the comparison.
            info.Parameters[p + "ST"].Val = 280;
            info.Parameters[p + "H1"].Val = 30;
            info.Parameters[p + "MSADDRESS"].Val = 4;
            info.Parameters[p + "S02"].Val = 2;
            info.Parameters[p + "MEASUREUNIT"].Val = 1;
            // -5.2 degrees, as the unit sends it (16 bits, two's complement)
            info.Temperatures[p + "EXTMAXTEMP"].Val = 65484;
            // 182 is 18.2 degrees in tenths.
            info.Temperatures[p + "INTMINTEMP"].Val = 182;
            // above 65535 minutes, as the unit counts them
            info.OperationTimes[p + "COMPOPTIME"].Val = 90000;
            // 90000 over 120000 minutes gives the 75.0% utilization that the reports must show.
            info.OperationTimes[p + "IFANOPTIME"].Val = 120000;

            // The log belongs to the protocol singleton, not to the info, so it is cleared before
            // the three entries are added, newest first.
            ComfortErrorWarningLog log = DeviceProtocol.Istance.ErrorWarningLog;
            log.Clear();
            log.Add(new ComfortErrorWarningItem(2, Newest, 30));
            log.Add(new ComfortErrorWarningItem(8, Newest.AddMinutes(-30), 45));
            log.Add(new ComfortErrorWarningItem(17, Newest.AddMinutes(-75), 10));
            // This keeps the first logEntries entries: for 1 it removes two entries from index 1,
            // and for 3 it removes none.
            log.RemoveRange(logEntries, log.Count - logEntries);
            return info;
        }

        [Theory]
        [InlineData("air", 3)]
        [InlineData("standard", 3)]
        [InlineData("air", 1)]
        [InlineData("standard", 1)]
        public void Saved_configuration_reloads_with_values_customer_and_log(string model, int logEntries)
        {
            DeviceInfo saved = Filled(model, logEntries);
            saved.SaveReports(_Dir, "unit.rlf");
            // The log is snapshotted and then cleared, so only the reload can refill it.
            var savedLog = DeviceProtocol.Istance.ErrorWarningLog.Select(e => Tuple.Create(e.SystemCode, e.EventTime, e.Interval)).ToList();
            DeviceProtocol.Istance.ErrorWarningLog.Clear();

            DeviceInfo reloaded = model == "air" ? (DeviceInfo)new AirComfortInfo() : new StandardComfortInfo();
            uint parameter = 0;
            string customer = "", serialNumber = "", unit = "";
            // Every builder returned for the .rlf must reload into the new info and report
            // success.
            foreach (IReportBuilder rb in reloaded.ReloadConfigurationReportBuilders(Path.Combine(_Dir, "unit.rlf")))
                Assert.True(rb.Reload(ref parameter, ref customer, ref serialNumber, ref unit));

            // The strings are compared with any trailing NUL characters trimmed.
            Assert.Equal("ACME Cooling", reloaded.Customer.TrimEnd('\0'));
            Assert.Equal("SN-0042", reloaded.SerialNumber.TrimEnd('\0'));
            Assert.Equal(saved.LastDownload, reloaded.LastDownload);
            foreach (var map in new[] { Tuple.Create(saved.Parameters, reloaded.Parameters), Tuple.Create(saved.ErrorWarningCounters, reloaded.ErrorWarningCounters),
                Tuple.Create(saved.Temperatures, reloaded.Temperatures), Tuple.Create(saved.OperationTimes, reloaded.OperationTimes) })
            {
                // Each of the four maps is compared key by key, and the failure message names the
                // key and both values.
                foreach (string key in map.Item1.Keys)
                    Assert.True(map.Item1[key].Val == map.Item2[key].Val, key + ": " + map.Item1[key].Val + " saved, " + map.Item2[key].Val + " reloaded");
            }
            // The log must come back with the same code, time and interval for each entry, in the
            // same order.
            Assert.Equal(savedLog, DeviceProtocol.Istance.ErrorWarningLog.Select(e => Tuple.Create(e.SystemCode, e.EventTime, e.Interval)).ToList());
        }

        [Theory]
        [InlineData("air")]
        [InlineData("standard")]
        public void Saved_reports_carry_customer_counter_and_log_row(string model)
        {
            Filled(model).SaveReports(_Dir, "unit.rlf");

            Assert.True(File.Exists(Path.Combine(_Dir, "unit.rlf")));
            foreach (string extension in new[] { ".xml", ".txt", ".html" })
            {
                string text = File.ReadAllText(Path.Combine(_Dir, "unit" + extension));
                Assert.Contains("ACME Cooling", text);
                // counter A02 (index 1001) holds 11
                Assert.Matches(@"High indoor temperature(<[^>]+>|\W)+11\b", text);
                Assert.Contains("A08", text);
                // The entry 30 minutes old, A08, must be listed with its time in the culture's
                // short time format.
                Assert.Contains(Newest.AddMinutes(-30).ToString("t"), text);
                // utilization of 90000 compressor over 120000 unit minutes
                Assert.Contains("75.0%", text);
                // -5.2 degrees in the unit's Fahrenheit
                Assert.Contains("22.6", text);
            }
            // A successful save marks the report as saved and records the .rlf path in the
            // configuration.
            Assert.True(Configuration.ReportSaved);
            Assert.Equal(Path.Combine(_Dir, "unit.rlf"), Configuration.LastReportSavedFilename);
        }

        /// <summary>
        /// A report or log that cannot be written tells its caller, and the report is not taken
        /// as saved.
        /// </summary>
        [Theory]
        [InlineData("air")]
        [InlineData("standard")]
        public void Reports_that_cannot_be_written_fail_to_their_caller(string model)
        {
            DeviceInfo info = Filled(model);
            string missing = Path.Combine(_Dir, "missing");
            // ReportSaved is reset first, so the false checked afterwards shows that the failed
            // save left it unset.
            Configuration.ReportSaved = false;

            // The "missing" directory is never created, so writing into it must throw some
            // IOException.
            Assert.ThrowsAny<IOException>(() => info.SaveReports(missing, "unit.rlf"));
            Assert.False(Configuration.ReportSaved);
            // Each configuration builder and each measurement log builder must also throw from its
            // own Serialize call.
            foreach (IReportBuilder rb in info.CreateConfigurationReportBuilders(Path.Combine(missing, "unit.rlf"))
                .Concat(info.CreateMeasurementLogReportBuilders(Path.Combine(missing, "log.rdf"), 0)))
                Assert.ThrowsAny<IOException>(() => rb.Serialize());
        }

        /// <summary>
        /// A file that is not a report is refused, and the builder that tried it leaves it as it was.
        /// </summary>
        [Theory]
        [InlineData("air")]
        [InlineData("standard")]
        public void File_that_is_not_a_report_is_refused_and_kept(string model)
        {
            DeviceInfo info = Filled(model);
            string file = Path.Combine(_Dir, "notes.rlf");
            File.WriteAllText(file, "not a report");
            IReportBuilder rb = info.ReloadConfigurationReportBuilders(file)[0];
            uint parameter = 0;
            string customer = "", serialNumber = "", unit = "";

            Assert.False(rb.Reload(ref parameter, ref customer, ref serialNumber, ref unit));
            // Dispose is looked up by name on the builder's concrete type. After it runs, the file
            // must still hold its original text.
            rb.GetType().GetMethod("Dispose").Invoke(rb, null);
            Assert.Equal("not a report", File.ReadAllText(file));
        }

        private static MeasurementItem Sample(string model, DateTime time, uint sensor, uint situation)
        {
            MeasurementItem item = new MeasurementItem(time);
            string p = model == "air" ? "AIR_" : "STD_";
            // An Air item carries only SENSOR4, while a Standard item carries SENSOR1 to SENSOR4,
            // each with an _ERROR entry of 0.
            foreach (string key in model == "air" ? new[] { "SENSOR4" } : new[] { "SENSOR1", "SENSOR2", "SENSOR3", "SENSOR4" })
            {
                item.Add(p + key, new MeasurementEntry(p + key, sensor));
                item.Add(p + key + "_ERROR", new MeasurementEntry(p + key + "_ERROR", 0));
            }
            // All three situation entries take the same value.
            foreach (string key in new[] { "SITUATION_F", "SITUATION_T", "SITUATION_S" })
                item.Add(p + key, new MeasurementEntry(p + key, situation));
            return item;
        }

        [Theory]
        [InlineData("air")]
        [InlineData("standard")]
        public void Measurement_log_reads_back_its_header_and_items(string model)
        {
            DeviceInfo info = Filled(model);
            string file = Path.Combine(_Dir, "log.rdf");
            DateTime t0 = new DateTime(2026, 12, 2, 8, 0, 0);
            // The header is written with the situation F and S flags, which the reader must hand
            // back unchanged.
            ReportBuilderList writers = info.CreateMeasurementLogReportBuilders(file, (uint)(AirComfortRDFReportFlags.SituationF | AirComfortRDFReportFlags.SituationS));
            foreach (IReportBuilder rb in writers)
                rb.Serialize();
            for (int i = 0; i < 3; i++)
            {
                // For i = 0, 1, 2 the times are t0, t0 + 10 s and t0 + 20 s, the sensor holds 231,
                // 232 and 233, and the situation holds 0, 1 and 0.
                MeasurementItem item = Sample(model, t0.AddSeconds(10 * i), (uint)(231 + i), (uint)(i % 2));
                foreach (IReportBuilder rb in writers)
                    rb.AddItem(ref item);
            }
            foreach (IReportBuilder rb in writers)
                rb.Close();

            IReportBuilder reader = info.CreateMeasurementLogReportBuilders(file, 0)[0];
            uint flags = 0;
            string customer = "", serialNumber = "", unit = "";
            Assert.True(reader.Reload(ref flags, ref customer, ref serialNumber, ref unit));
            Assert.Equal((uint)(AirComfortRDFReportFlags.SituationF | AirComfortRDFReportFlags.SituationS), flags);
            Assert.Equal("ACME Cooling", customer.TrimEnd('\0'));
            Assert.Equal("Roof 3", unit.TrimEnd('\0'));
            string sensor = model == "air" ? "AIR_SENSOR4" : "STD_SENSOR1";
            string situationT = model == "air" ? "AIR_SITUATION_T" : "STD_SITUATION_T";
            for (int i = 0; i < 3; i++)
            {
                MeasurementItem item = reader.GetNextItem();
                Assert.Equal(t0.AddSeconds(10 * i), item.ItemDateTime);
                Assert.Equal((uint)(231 + i), item[sensor].Value);
                // Situation T comes back for each item even though the header flags name only F
                // and S.
                Assert.Equal((uint)(i % 2), item[situationT].Value);
            }
            Assert.Null(reader.GetNextItem());

            foreach (string extension in new[] { ".txt", ".html" })
            {
                string rows = File.ReadAllText(Path.ChangeExtension(file, extension));
                // The second sample's 232 tenths must appear as 23.2.
                Assert.Contains("23.2", rows);
                // the situation columns are titled in the order the rows hold them: F, T, S
                Assert.True(rows.IndexOf("Sit. F") < rows.IndexOf("Sit. T") && rows.IndexOf("Sit. T") < rows.IndexOf("Sit. S"), extension);
            }
        }

        [Fact]
        public void Measurement_log_shorter_than_its_header_is_refused()
        {
            DeviceInfo info = Filled("air");
            string file = Path.Combine(_Dir, "log.rdf");
            foreach (IReportBuilder rb in info.CreateMeasurementLogReportBuilders(file, 0))
            {
                rb.Serialize();
                rb.Close();
            }
            byte[] whole = File.ReadAllBytes(file);
            // Only the first 100 bytes are kept, which is fewer than the header occupies.
            File.WriteAllBytes(file, whole.Take(100).ToArray());

            uint flags = 0;
            string customer = "", serialNumber = "", unit = "";
            Assert.False(info.CreateMeasurementLogReportBuilders(file, 0)[0].Reload(ref flags, ref customer, ref serialNumber, ref unit));
        }

        /// <summary>
        /// The unit keeps its log oldest first up to the end marker, each age being the minutes
        /// since the entry before; 0x15 entries are not listed but their age counts.
        /// </summary>
        [Fact]
        public void Raw_log_is_dated_backwards_from_the_newest_event()
        {
            DateTime master = new DateTime(2026, 12, 3, 12, 0, 0);
            // The collection is given the master time and 30. The newest event comes out 30
            // minutes before the master time.
            RawLogItemsCollection raw = new RawLogItemsCollection(30, master);
            raw.Add(3u, 7u);
            raw.Add(0x15u, 5u);
            raw.Add(2u, 10u);
            // Two end-marker pairs close the list that the unit sends.
            raw.Add(0xFFu, 0xFFFFu);
            raw.Add(0xFFu, 0xFFFFu);

            ComfortErrorWarningLog log = new ComfortErrorWarningLog();
            log.FillItemsCollection(raw);

            // Only codes 2 and 3 are listed. Code 2, the newest, lies at -30 min. Code 3 lies 10 +
            // 5 minutes further back, at -45, because the unlisted 0x15 entry's age of 5 still
            // counts. Code 3 keeps its own age of 7 as its Interval.
            Assert.Equal(2, log.Count);
            Assert.Equal(2u, log[0].SystemCode);
            Assert.Equal(master.AddMinutes(-30), log[0].EventTime);
            Assert.Equal(3u, log[1].SystemCode);
            Assert.Equal(master.AddMinutes(-45), log[1].EventTime);
            Assert.Equal(7u, log[1].Interval);
        }

        [Fact]
        public void Localized_strings_come_from_the_resources_under_the_configured_culture()
        {
            // The default culture and the console writer are saved and restored in the finally
            // block, so later tests see neither change.
            CultureInfo before = CultureInfo.DefaultThreadCurrentCulture;
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            try
            {
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(Configuration.GetCurrentLanguage().Dialect);
                Console.SetOut(printed);
                Assert.Equal("Door open", LocalizedStrings.Get("DoorOpen"));
                // An unknown key comes back as the key itself, and the lookup must print nothing
                // to the console.
                Assert.Equal("no.such.key", LocalizedStrings.Get("no.such.key"));
            }
            finally
            {
                Console.SetOut(console);
                CultureInfo.DefaultThreadCurrentCulture = before;
            }
            // The configured dialect is en-US, which is the culture that gave the English text
            // above.
            Assert.Equal("en-US", Configuration.GetCurrentLanguage().Dialect);
            Assert.Equal("", printed.ToString());
        }
    }
}
