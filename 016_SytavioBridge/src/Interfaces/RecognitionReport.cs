using Sytavio.RENBETIX.SRec;

namespace Sytavio.Bridge.Interfaces
{
    /// <summary>
    /// Container for the results of performing a recognition bits
    /// </summary>
    public struct RecognitionReport
    {
        /// <summary>
        /// Each property holds one record set produced by a recognition run, of firmware and two
        /// parameter sets.
        /// </summary>
        public ISRecord Firmware { get; set; }
        public ISRecord BaseModelParameters { get; set; }
        public ISRecord PncParameters { get; set; }
    }
}
