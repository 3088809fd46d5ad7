using System;

namespace PellaTix
{
    /// <summary>
    /// Outcome of one iperf throughput test; throughputs are in Mbits/second.
    /// </summary>
    public class WiFiThroughputResult
    {
        public bool Success { get; set; }
        public string Error { get; set; } = String.Empty;
        public double MinThroughput { get; set; }
        public double ThroughputDUTDetected { get; set; }
        public double ThroughputTestStationDetected { get; set; }
    }
}
