namespace Sytavio.Bridge.Interfaces
{
    using global::Sytavio.MIT.Interfaces.Utilities;

    /// <summary>
    /// Decides which product line and content types a set of supplied files corresponds to.
    /// </summary>
    public interface ISRecordFileRecognizer
    {
        /// <summary>
        /// Recognizes the the report based on the contents received.
        /// </summary>
        /// <param name="line">
        /// A given product line.
        /// </param>
        /// <param name="contents">
        /// The contents received from the user.
        /// </param>
        /// <returns>
        /// <see cref="RecognitionReport"/>
        /// </returns>
        RecognitionReport Execute(
                ProductLine line, 
                params ContentAndType[] contents);
    }
}
