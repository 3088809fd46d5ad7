namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// A diagnostic test of a service data (a row of DiagnosticTest): the command it runs and
    /// where it is listed.
    /// </summary>
    public class DiagnosticTest
    {
        public DiagnosticTest() { Visible = true; }

        public DiagnosticTest(string serviceData, string name, string description, string displayName, int orderNumber, string commandName)
            : this()
        {
            ServiceData = serviceData;
            Name = name;
            Description = description;
            DisplayName = displayName;
            OrderNumber = orderNumber;
            CommandName = commandName;
        }

        public string ServiceData { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public int OrderNumber { get; set; }
        public string CommandName { get; set; }
        public bool Visible { get; set; }
    }
}
