namespace RENDANOR.FUMS.Api
{
    /// <summary>
    /// Result of an AssociateNetworkUnit call. The service sends RootPassword encrypted.
    /// </summary>
    public class AssociateNetworkUnitResult
    {
        public bool Success { get; set; }

        public string[] DetectedProblems { get; set; }

        public string RootPassword { get; set; }
    }
}
