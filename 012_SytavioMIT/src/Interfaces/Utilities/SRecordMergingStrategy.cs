namespace Sytavio.MIT.Interfaces.Utilities
{
    /// <summary>
    /// Options for merging S-Records into data buffer and out of it
    /// </summary>
    public enum SRecordMergingStrategy
    {
        /// <summary>
        /// Fill and extract memory just as directed
        /// </summary>
        Immediate,

        /// <summary>
        /// Fill or extract memory as directed but before erase,
        /// which will mark all missing memory as unspecified (4.15)
        /// and on extraction exclude this memory from file contents (4.16)
        /// </summary>
        DelegateMergingToProgrammingAlgorithm
    }
}
