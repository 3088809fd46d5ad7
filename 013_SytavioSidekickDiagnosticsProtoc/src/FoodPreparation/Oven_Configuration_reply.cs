using System.Linq;
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>This message is sent from the PDTS to other controlling device. Its purpose is to transfer most of configuration items from the EEPROM of the specific PDTS.</summary>
    /// <remarks>This message is sent by PDTS to indicate to the controlling PDET what are the products configuration items in this unit. Byt default, this message is sent once every
    /// 3 seconds until an ack message is received from the controlling PDET. The 3 seconds cycle will be used for nominal rate of resending this message. Each configuration items is
    /// read from the EEPROM. When the 3 seconds cycle time is done, it continues to the next configuration item. It wraps to first configuration item when reaching the end of the configuration
    /// item list. The complete list is sent when receiving Oven_config_request.</remarks>
    public class Oven_Configuration_reply : MacsMessage
    {
        public Oven_Configuration_reply(byte[] body)
            : base(body)
        {
        }
        
        /// <summary>
        /// Same operating code as the request. Control 0x03 marks this message as the reply.
        /// </summary>
        public Oven_Configuration_reply()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = 0x1A;
            Control = 0x03;
        }
        
        /// <summary>
        /// Only a single counter byte is decoded here, holding 0 to 255. The configuration items
        /// themselves are not mapped to fields in this class.
        /// </summary>
        [MessageField(typeof(Oven_Configuration_reply), 0)]
        public virtual byte ov_cfg_cnt
        {
            get
            {
                return Body[DataIndex];
            }
            set
            {
                Body[DataIndex] = value;
            }
        }
        
        public static int DataIndex
        {
            get
            {
                return MacsMessage.DataIndex + MacsMessage.DataLength;
            }
        }
        
        /// <summary>
        /// One data byte, so a body must be exactly the header plus one byte.
        /// </summary>
        public static int DataLength
        {
            get
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Any body of a different length, including one carrying more configuration bytes, is
        /// reported as incorrect.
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
