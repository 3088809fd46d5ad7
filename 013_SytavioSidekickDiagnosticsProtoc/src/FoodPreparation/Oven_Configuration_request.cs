using System.Linq;
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>This message is sent from the PDTS to other controlling device. Its purpose is to transfer most of configuration items from the EEPROM of the specific PDTS. </summary>
    /// <remarks>This message is sent by PDTS to indicate to the controlling PDET what are the products configuration items in this unit. This message is sent after
    /// power reset to the PDTS and when a request message is received.</remarks>
    public class Oven_Configuration_request : MacsMessage
    {
        /// <summary>
        /// The request carries no data fields, only the MACS header.
        /// </summary>
        public Oven_Configuration_request(byte[] body)
            : base(body)
        {
        }
        
        /// <summary>
        /// The operating code matches Oven_Configuration_reply. Only Control tells the two apart:
        /// 0x02 here, 0x03 there.
        /// </summary>
        public Oven_Configuration_request()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = 0x1A;
            Control = 0x02;
        }
        
        public static int DataIndex
        {
            get
            {
                return MacsMessage.DataIndex + MacsMessage.DataLength;
            }
        }
        
        /// <summary>
        /// Zero data bytes, so the whole body is the header and DataIndex equals the body length.
        /// </summary>
        public static int DataLength
        {
            get
            {
                return 0;
            }
        }
        
        /// <summary>
        /// With no data, any byte after the header makes this check fail.
        /// </summary>
        public override bool CorrectBodyLength
        {
            get
            {
                return Length == DataIndex + DataLength;
            }
        }
    }
}
