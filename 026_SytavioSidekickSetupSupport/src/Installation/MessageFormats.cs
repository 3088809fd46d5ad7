namespace Sytavio.SidekickSetupSupport.Installation
{
    /// <summary>
    /// Common format for messages.
    /// </summary>
    static class MessageFormats
    {
        /// <summary>
        /// Left-aligns the name in 45 columns and the status in a 10-column bracket. The error
        /// format appends the message directly after the bracket.
        /// </summary>
        public const string Format = "{0, -45} [{1,-10}]";
        public const string FormatError = "{0, -45} [{1,-10}]{2}";
    }
}
