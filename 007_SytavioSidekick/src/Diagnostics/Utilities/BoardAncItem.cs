namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

    /// <summary>
    /// What ANC retrieval learnt about one board: firmware and configuration part numbers and names,
    /// hardware id and the appliance the board belongs to.
    /// </summary>
    public class BoardAncItem
    {
        public string Firmware { get; set; }

        public string FirmwareName { get; set; }

        public string Configuration { get; set; }

        public string ConfigurationName { get; set; }

        public string HWID { get; set; }

        public Appliance Appl { get; set; }
    }
}
