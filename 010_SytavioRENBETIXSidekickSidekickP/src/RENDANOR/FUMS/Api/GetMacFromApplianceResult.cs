namespace RENDANOR.FUMS.Api
{
    /// <summary>
    /// Result of a GetMacFromAppliance call: the MAC address of the network unit of the appliance.
    /// </summary>
    public class GetMacFromApplianceResult
    {
        public bool Success { get; set; }

        public string[] DetectedProblems { get; set; }

        public string MacAddress { get; set; }
    }
}
