/*
 * Wraps a byte array, keeping the caller's array reference rather than a copy.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs
{
    public class BitInterpretation
    {
        public BitInterpretation(byte[] contents)
        {
            this.Contents = contents;
        }

        /// <summary>
        /// Settable, and neither path checks for null.
        /// </summary>
        public byte[] Contents { get; set; }
    }
}
