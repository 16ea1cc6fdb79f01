using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace NorvoLix.Tests
{
    /// <summary>
    /// The serial jobs through DeviceProtocol.Istance, as the main window runs them, against the
    /// stand-in unit of stubs/device.sh. The test host needs LD_PRELOAD=$(stubs/device.sh build).
    /// </summary>
    [Collection("Protocol")]
    public class DeviceProtocolTests : IClassFixture<DeviceProtocolTests.StandIn>, IDisposable
    {
        /// <summary>
        /// Every connect and full download in these tests names this port.
        /// </summary>
        public const string Port = "/tmp/ttyNorvoLix";

        /// <summary>
        /// Starts the air stand-in for the class and stops it after the last test.
        /// </summary>
        public class StandIn : IDisposable
        {
            public StandIn()
            {
                Run("start air");
            }
            public void Start(string model)
            {
                Run("start " + model);
            }
            public void Dispose()
            {
                Run("stop");
            }
            /// <summary>
            /// Walks up from the test binaries' folder until one holds stubs/device.sh, then runs
            /// that script with bash and fails on a nonzero exit code. If no folder up to the root
            /// holds it, GetDirectoryName gives null and Path.Combine throws.
            /// </summary>
            private static void Run(string args)
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "stubs", "device.sh")))
                    dir = Path.GetDirectoryName(dir);
                var start = new ProcessStartInfo("bash", "\"" + Path.Combine(dir, "stubs", "device.sh") + "\" " + args);
                start.UseShellExecute = false;
                using (var process = Process.Start(start))
                {
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                }
            }
        }

        private readonly StandIn _StandIn;
        /// <summary>
        /// One protocol object serves every test, so each test must take its handlers off again in
        /// Dispose, or results would also reach the queues of finished tests.
        /// </summary>
        private readonly DeviceProtocol _Protocol = DeviceProtocol.Istance;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test has its own queue of result
        /// arguments.
        /// </summary>
        private readonly BlockingCollection<EventArgs> _Results = new BlockingCollection<EventArgs>();

        public DeviceProtocolTests(StandIn standIn)
        {
            _StandIn = standIn;
            _Protocol.OnConnectResult += Add;
            _Protocol.OnDisConnectResult += Add;
            _Protocol.OnDownloadAllResult += Add;
            _Protocol.OnDownloadParametersResult += Add;
            _Protocol.OnUploadParametersResult += Add;
            _Protocol.OnCleanHistoryResult += Add;
        }

        /// <summary>
        /// Waits for the disconnect result before unhooking, so the port is closed before the next
        /// test connects. A test that never connected skips this.
        /// </summary>
        public void Dispose()
        {
            if (_Protocol.IsConnected)
            {
                _Protocol.AddDisConnectCommand();
                Wait<DisConnectResultArg>();
            }
            _Protocol.OnConnectResult -= Add;
            _Protocol.OnDisConnectResult -= Add;
            _Protocol.OnDownloadAllResult -= Add;
            _Protocol.OnDownloadParametersResult -= Add;
            _Protocol.OnUploadParametersResult -= Add;
            _Protocol.OnCleanHistoryResult -= Add;
        }

        private void Add(object sender, EventArgs arg)
        {
            _Results.Add(arg);
        }

        /// <summary>
        /// Any argument of another type is discarded. The 30 seconds start again for each argument
        /// taken, so the wait ends with a TimeoutException only after 30 seconds with no result at
        /// all.
        /// </summary>
        private T Wait<T>() where T : EventArgs
        {
            EventArgs arg;
            while (_Results.TryTake(out arg, TimeSpan.FromSeconds(30)))
                if (arg is T)
                    return (T)arg;
            throw new TimeoutException("no " + typeof(T).Name);
        }

        private void Connect()
        {
            _Protocol.AddConnectCommand(Port);
            Assert.Equal(DeviceProtocol.enRC.HAL_CONNECTION_ESTABLISHED, Wait<ConnectResultArg>().Result);
        }

        /// <summary>
        /// Points the protocol's five target maps at those of info before queuing the command, so
        /// the download fills info. A test can pass its own info, with prepared maps, together with
        /// a different expected result code.
        /// </summary>
        private AirComfortInfo DownloadAll(AirComfortInfo info = null, DeviceProtocol.enDownloadAllRC expected = DeviceProtocol.enDownloadAllRC.HAL_OK)
        {
            info = info ?? new AirComfortInfo();
            _Protocol.Parameters = info.Parameters;
            _Protocol.ErrorWarningCounters = info.ErrorWarningCounters;
            _Protocol.Temperatures = info.Temperatures;
            _Protocol.OperationTimes = info.OperationTimes;
            _Protocol.StateParameters = info.StateParameters;
            _Protocol.AddDownLoadAllCommand(Port);
            Assert.Equal(expected, Wait<DownloadAllResultArg>().Result);
            return info;
        }

        /// <summary>
        /// Joins the key=value pairs in the map's enumeration order, so the assertions compare the
        /// order as well as the values.
        /// </summary>
        private static string Values(DeviceDataEntryMap map)
        {
            return string.Join(" ", map.Select(p => p.Key + "=" + p.Value.Val));
        }

        [Fact]
        public void DownloadAll_FillsTheMaps()
        {
            // The other tests write parameters and clear history on the unit, so this test calls
            // start air again before checking the values below.
            _StandIn.Start("air");
            Connect();
            var info = DownloadAll();
            Assert.Equal("AIR_MEASUREUNIT=0 AIR_OPTIONS=33 AIR_MSADDRESS=2 AIR_ST=260 AIR_H1=30 AIR_H2=80 AIR_REGMODE=1 " +
                "AIR_S01=2 AIR_S02=1 AIR_S08=2 AIR_S10=2 AIR_S16=2 AIR_S17=0 AIR_S18=2 AIR_S19=1", Values(info.Parameters));
            Assert.Equal("AIR_A01=12 AIR_A02=3 AIR_A08=1 AIR_A10=2 AIR_A16=1 AIR_A17=4 AIR_A18=0 AIR_A19=0 AIR_A20=27",
                Values(info.ErrorWarningCounters));
            Assert.Equal("AIR_EXTMAXTEMP=412 AIR_INTMINTEMP=152", Values(info.Temperatures));
            Assert.Equal("AIR_COMPOPTIME=93217 AIR_IFANOPTIME=146530 AIR_UTILIZATION=0", Values(info.OperationTimes));
            Assert.Equal(new uint[] { 8, 1, 10, 2, 1, 1, 17 }, _Protocol.ErrorWarningLog.Select(e => e.SystemCode));
        }

        /// <summary>
        /// A counter the unit's windows do not hold makes the runtime download throw: the
        /// download fails on its own and the next command still runs.
        /// </summary>
        [Fact]
        public void Command_that_throws_fails_and_the_next_one_runs()
        {
            Connect();
            var info = new AirComfortInfo();
            info.ErrorWarningCounters.Add("AIR_A99", new DeviceDataEntry("AIR_A99", DeviceDataEntry.enDataType.Integer, 1030, 0));
            DownloadAll(info, DeviceProtocol.enDownloadAllRC.HAL_FAILED);

            // _Protocol.Parameters still points at info.Parameters from DownloadAll, and only the
            // result code is checked here.
            _Protocol.AddReadParametersCommand();
            Assert.Equal(DeviceProtocol.enDownloadParametersRC.OK, Wait<DownloadParametersResultArg>().Result);
        }

        [Fact]
        public void WriteParameters_ReadBackGivesTheNewValues()
        {
            Connect();
            var info = new AirComfortInfo();
            info.ST = 27;
            info.H1 = 3;
            info.MsAddress = 12;
            info.StandBy = 1;
            info[DeviceInfo.enSignaling.A1] = DeviceInfo.enSignalingMode.ActRelay2;
            info[DeviceInfo.enSignaling.A17] = DeviceInfo.enSignalingMode.DisplayOnly;
            // OrderedParameters carries the values set above. The read into a fresh AirComfortInfo
            // must give them back in the same order.
            _Protocol.AddWriteParametersCommand(info.OrderedParameters);
            Assert.Equal(DeviceProtocol.enUploadParametersRC.OK, Wait<UploadParametersResultArg>().Result);

            var readBack = new AirComfortInfo();
            _Protocol.Parameters = readBack.Parameters;
            _Protocol.AddReadParametersCommand();
            Assert.Equal(DeviceProtocol.enDownloadParametersRC.OK, Wait<DownloadParametersResultArg>().Result);
            Assert.Equal(Values(info.Parameters), Values(readBack.Parameters));
        }

        [Fact]
        public void DeleteHistory_ClearsCountersLogAndTemperatures()
        {
            Connect();
            _Protocol.AddDeleteCommand(true, true, true);
            var result = Wait<CleanHistoryResultArg>();
            Assert.Equal(DeviceProtocol.enCleanHistoryRC.OK, result.Result);
            Assert.Equal(0u, result.Raeson);

            var info = DownloadAll();
            Assert.All(info.ErrorWarningCounters.Values, c => Assert.Equal(0u, c.Val));
            Assert.Equal("AIR_EXTMAXTEMP=0 AIR_INTMINTEMP=900", Values(info.Temperatures));
            Assert.Empty(_Protocol.ErrorWarningLog);
        }
    }
}
