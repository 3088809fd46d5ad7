namespace Sytavio.XYMLibrary.Metrics
{
    /// <summary>
    /// Values are stored as int.
    /// </summary>
    internal enum MetricsActionType: int
    {
        None,
        /// <summary>
        /// Summarize
        /// </summary>
        ToAdd,

        /// <summary>
        /// Subtract
        /// </summary>
        ToSub,
    }
}
