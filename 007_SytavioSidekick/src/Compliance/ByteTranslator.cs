using System.Text;
using Sytavio.Sidekick.Diagnostics.Interfaces;

namespace Sytavio.Sidekick.Compliance
{
    /// <summary>
    /// Translates raw bytes into readable text.
    /// </summary>
    public class ByteTranslator : IByteTranslator
    {
        #region IByteTranslator interface

        public string GetAsciiInterpretation(byte[] bytes)        
        {
            StringBuilder asciiContent = new StringBuilder();
            
            foreach(byte b in bytes)
            {
                if(CanBeVisualized(b))
                {
                    asciiContent.Append((char)b);                    
                }
                else
                {
                    // Non-printable bytes are shown as a backslash plus hex without padding. For
                    // example, 0x0D becomes "\D" and 0x00 becomes "\0".
                    asciiContent.AppendFormat(@"\{0:X}", b);
                }
            }

            return asciiContent.ToString();
        }

        /// <summary>
        /// Preferred for opCode related requests since using this encoding some 0x0F is diplayed as 0x0F and 0x0d as 0x0d
        /// </summary>
        public string GetNumberInterpretation(byte[] bytes)
        {
            StringBuilder numbers = new StringBuilder();
            
            foreach (byte b in bytes)
            {
                // Each byte is written as two hex digits. For example, {0x0F, 0x0D} becomes
                // "0F0D".
                numbers.AppendFormat("{0:X2}", b);
            }

            return numbers.ToString();
        }


        #endregion




        private bool CanBeVisualized(byte b)
        {
            // Everything from space (0x20) upward counts as printable, including bytes 0x7F to
            // 0xFF.
            return b >= '\x20';                       
        }
    }
}
