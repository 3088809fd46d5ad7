namespace PellaTix
{
    /// <summary>
    /// One antenna mode to test: the channel to set and the RSSI and throughput bounds it must meet.
    /// </summary>
    public class AntennaParameter
    {
        public AntennaMode AntennaNum { get; set; }
        public int Channel { get; set; }
        public int MinRssi { get; set; }
        public int MaxRssi { get; set; }
        /// <summary>Mbits/second.</summary>
        public int MinBandwidth { get; set; }
    }
}
