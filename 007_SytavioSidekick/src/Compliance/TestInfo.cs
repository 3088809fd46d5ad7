namespace Sytavio.Sidekick.Compliance
{
    using System;

    /// <summary>
    /// State and details of a compliance test
    /// </summary>
    public struct TestInfo
    {
        /// <summary>
        /// Gets or sets the test
        /// </summary>
        public ComplianceTest Test { get; set; }

        /// <summary>
        /// Gets or sets the test state
        /// </summary>
        public TestState State { get; set; }

        /// <summary>
        /// Gets or sets additional information
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Gets or sets the test duration
        /// </summary>
        public TimeSpan Duration { get; set; }
    }
}
