using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace PellaTix
{
    /// <summary>
    /// Measures the TCP throughput over the Wi-Fi link with iperf: the unit runs the iperf server
    /// (started over SSH), the test station runs the iperf client IperfMeasurmentNum times. The
    /// station's figure is the mean of the client reports, the unit's the mean of the server
    /// reports; both must reach the antenna's minimum bandwidth.
    /// </summary>
    class WiFiThroughputTester
    {
        private const string IPERF_LOG = "/tmp/iperf.log";
        private static readonly Regex Mbits = new Regex(@"([0-9.]+)\s+Mbits/sec");
        private readonly SshClientMinotia _sshClient;
        private readonly EngineConfiguration _eConfig;
        private readonly TestReportProgressDelegate _reportProgress;

        public WiFiThroughputTester(SshClientMinotia sshClient, EngineConfiguration eConfig, TestReportProgressDelegate reportProgress)
        {
            _sshClient = sshClient;
            _eConfig = eConfig;
            // A null delegate becomes a no-op, so no report call needs a null check.
            _reportProgress = reportProgress ?? ((a, b, c) => { });
        }

        public WiFiThroughputResult Run(AntennaParameter antenna, string dutIpAddress, int tcpPort, int durationSec, int serverTimeoutMs)
        {
            string testName = antenna.AntennaNum.GetDescription() + " THROUGHPUT";
            var result = new WiFiThroughputResult { MinThroughput = antenna.MinBandwidth };
            // Stops any leftover iperf and deletes the old log first. This frees the port and
            // keeps only this run's server reports, since every Mbits line in the log goes into
            // the unit's mean.
            _sshClient.CreateAndRunCommandNew("killall iperf 2>/dev/null; rm -f " + IPERF_LOG);
            // The trailing & returns at once, so Success only means the launch went through. -f m
            // makes iperf report in Mbits/sec, the unit the Mbits regex expects.
            CommandResult server = _sshClient.CreateAndRunCommandNew(string.Format("iperf -s -p {0} -f m > {1} 2>&1 &", tcpPort, IPERF_LOG));
            try
            {
                if (!server.Success || !WaitForPort(dutIpAddress, tcpPort, serverTimeoutMs))
                    return Fail(result, testName, "iperf server on " + dutIpAddress + ":" + tcpPort + " not ready");

                // Math.Max(1, ...) runs the client at least once even when IperfMeasurmentNum is 0
                // or negative, so Average never gets an empty array.
                double[] station = Enumerable.Range(0, Math.Max(1, _eConfig.IperfMeasurmentNum))
                    .Select(i => RunClient(dutIpAddress, tcpPort, durationSec)).ToArray();
                // One silent run fails the whole test instead of being left out of the average.
                if (station.Any(double.IsNaN))
                    return Fail(result, testName, "iperf client gave no result");
                result.ThroughputTestStationDetected = station.Average();

                double[] dut = Mbits.Matches(_sshClient.GetFileContents(IPERF_LOG).Result).Cast<Match>()
                    .Select(m => double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
                // An empty log yields 0, which fails unless MinBandwidth is 0 or less. Example:
                // server reports 91.2 and 93.8 give 92.5.
                result.ThroughputDUTDetected = dut.Length > 0 ? dut.Average() : 0;

                _reportProgress(testName, string.Format(CultureInfo.InvariantCulture, "NIUX {0:0.0} Mbits/s, test station {1:0.0} Mbits/s, min {2} Mbits/s",
                    result.ThroughputDUTDetected, result.ThroughputTestStationDetected, antenna.MinBandwidth), MessageType.Information);
                if (result.ThroughputDUTDetected < antenna.MinBandwidth || result.ThroughputTestStationDetected < antenna.MinBandwidth)
                    return Fail(result, testName, "throughput below " + antenna.MinBandwidth + " Mbits/s");
                result.Success = true;
                return result;
            }
            finally
            {
                // Runs on every path, exceptions included. The trailing true gives the command a
                // success status even when no iperf is left to kill.
                _sshClient.CreateAndRunCommandNew("killall iperf 2>/dev/null; true");
            }
        }

        private WiFiThroughputResult Fail(WiFiThroughputResult result, string testName, string error)
        {
            result.Success = false;
            result.Error = error;
            _reportProgress(testName, error, MessageType.Error);
            return result;
        }

        private static bool WaitForPort(string host, int port, int timeoutMs)
        {
            Stopwatch sw = Stopwatch.StartNew();
            do
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        // Each connect wait is limited to the time left, but never less than 100
                        // ms. With a 3000 ms timeout and 2950 ms gone, it still waits 100 ms. A
                        // refused connect throws and sleeps 200 ms before retrying. The do-while
                        // tries at least once even when timeoutMs is 0 or less.
                        if (client.ConnectAsync(host, port).Wait(Math.Max(100, timeoutMs - (int)sw.ElapsedMilliseconds)))
                            return true;
                    }
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(200);
                }
            } while (sw.ElapsedMilliseconds < timeoutMs);
            return false;
        }

        /// <summary>Runs the station's iperf client once; NaN when it reports no throughput.</summary>
        private static double RunClient(string host, int port, int durationSec)
        {
            var psi = new ProcessStartInfo("iperf", string.Format("-c {0} -p {1} -t {2} -f m", host, port, durationSec))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            using (Process iperf = Process.Start(psi))
            {
                // Reads stdout to the end before WaitForExit. Waiting first could block once the
                // pipe buffer fills.
                string output = iperf.StandardOutput.ReadToEnd();
                iperf.WaitForExit();
                // Takes the last match, so when iperf prints several report lines the final one
                // counts.
                Match last = Mbits.Matches(output).Cast<Match>().LastOrDefault();
                return last == null ? double.NaN : double.Parse(last.Groups[1].Value, CultureInfo.InvariantCulture);
            }
        }
    }
}
