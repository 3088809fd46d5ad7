namespace RENDANOR.FUMS.Api
{
    /// <summary>
    /// Result of a SpareNetworkUnit call.
    /// </summary>
    public class SpareNetworkUnitResult
    {
        public bool Success { get; set; }

        public string[] DetectedProblems { get; set; }
    }
}
