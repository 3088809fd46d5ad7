namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// One item of an enumeration of a service data (a row of EnumerationItem or
    /// EnumerationItemDisplay): a raw value and the name, code and text shown for it.
    /// </summary>
    public class EnumerationItem
    {
        /// <summary>The enumeration name.</summary>
        public string Name { get; set; }
        public string ItemName { get; set; }
        public string ItemDisplayName { get; set; }
        public string Code { get; set; }
        public int Value { get; set; }
        public string Description { get; set; }
        public string ServiceData { get; set; }
    }
}
