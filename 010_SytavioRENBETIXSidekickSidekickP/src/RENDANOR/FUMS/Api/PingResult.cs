namespace RENDANOR.FUMS.Api
{
    /// <summary>
    /// Result of a Ping call.
    /// </summary>
    public class PingResult
    {
        public bool Success { get; set; }

        public string[] DetectedProblems { get; set; }
    }
}
