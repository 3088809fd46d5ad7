namespace Sytavio.RENBETIX.Sidekick.Common.Tools
{
    /// <summary>
    /// An appliance (PNC and ELC) as the local database describes it: its latest production
    /// (Prog), plant, platform, brand and model. ProdDate stays empty when the database holds
    /// no production date.
    /// </summary>
    public class ApplianceInfo
    {
        public string PNC { get; set; }
        public string ELC { get; set; }
        public int Prog { get; set; }
        public string Plant { get; set; }
        public string ProdDate { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string Platform { get; set; }
    }
}
