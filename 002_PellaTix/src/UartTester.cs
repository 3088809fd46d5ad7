using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace PellaTix
{
    /// <summary>
    /// Tests the UART of the unit through the serial port of the test station wired to it: a line
    /// goes from the unit to the station, then another back, and each must arrive unchanged before
    /// the timeout. The unit side is driven over SSH.
    /// </summary>
    class UartTester
    {
        private const string MINOTIA_UART_DEVICE = "/dev/ttyS1";
        private const string MINOTIA_RX_FILE = "/tmp/uarttest.rx";
        private readonly SshClientMinotia _sshClient;
        private readonly TestReportProgressDelegate _reportProgress;

        public UartTester(SshClientMinotia sshClient, TestReportProgressDelegate reportProgress)
        {
            _sshClient = sshClient;
            _reportProgress = reportProgress ?? ((a, b, c) => { });
        }

        /// <param name="comPort">number of the station's COM port</param>
        /// <param name="baudRate">baud rate the unit's UART is configured for (meatball)</param>
        /// <param name="eapProtocol">whether the meatball selects the EAP protocol on the UART</param>
        /// <param name="timeoutSec">time each direction may take</param>
        public bool Run(int comPort, int baudRate, bool eapProtocol, int timeoutSec)
        {
            _reportProgress("UART TEST", string.Format("COM{0}, {1} baud, {2} protocol", comPort, baudRate, eapProtocol ? "EAP" : "serial"), MessageType.Information);
            TimeSpan timeout = TimeSpan.FromSeconds(timeoutSec);
            string stamp = DateTime.Now.ToString("HHmmssfff");
            string toStation = "MINOTIA UART TEST " + stamp;
            string toUnit = "STATION UART TEST " + stamp;

            using (var port = new SerialPort("COM" + comPort, baudRate, Parity.None, 8, StopBits.One) { NewLine = "\n" })
            {
                port.Open();
                port.DiscardInBuffer();

                if (!Check("UART TEST: line settings", _sshClient.CreateAndRunCommandNew("stty -F " + MINOTIA_UART_DEVICE + " " + baudRate + " raw -echo")))
                    return false;

                // Unit -> station
                if (!Check("UART TEST: unit writes", _sshClient.WriteToSerialPort(toStation, MINOTIA_UART_DEVICE, true)))
                    return false;
                var received = new StringBuilder();
                if (!WaitUntil(() => received.Append(port.ReadExisting()).ToString().Contains(toStation), timeout))
                {
                    _reportProgress("UART TEST: unit to station", "not received, got: " + received, MessageType.Error);
                    return false;
                }
                _reportProgress("UART TEST: unit to station", "SUCCESS", MessageType.Execution);

                // Station -> unit: the unit keeps the first line it reads in a file.
                CommandResult listener = _sshClient.CreateAndRunCommandNew("rm -f " + MINOTIA_RX_FILE + "; head -n 1 " + MINOTIA_UART_DEVICE + " > " + MINOTIA_RX_FILE + " 2>/dev/null & echo $!");
                if (!Check("UART TEST: unit listens", listener))
                    return false;
                Thread.Sleep(500);
                port.WriteLine(toUnit);
                bool ok = WaitUntil(() => _sshClient.GetFileContents(MINOTIA_RX_FILE).Result.Contains(toUnit), timeout);
                _sshClient.CreateAndRunCommandNew("kill " + listener.Result.Trim() + " 2>/dev/null; true");
                if (!ok)
                {
                    _reportProgress("UART TEST: station to unit", "not received", MessageType.Error);
                    return false;
                }
                _reportProgress("UART TEST: station to unit", "SUCCESS", MessageType.Execution);
            }
            return true;
        }

        private bool Check(string step, CommandResult result)
        {
            if (!result.Success)
                _reportProgress(step, result.Error, MessageType.Error);
            return result.Success;
        }

        private static bool WaitUntil(Func<bool> condition, TimeSpan timeout)
        {
            Stopwatch sw = Stopwatch.StartNew();
            do
            {
                if (condition())
                    return true;
                Thread.Sleep(200);
            } while (sw.Elapsed < timeout);
            return false;
        }
    }
}
