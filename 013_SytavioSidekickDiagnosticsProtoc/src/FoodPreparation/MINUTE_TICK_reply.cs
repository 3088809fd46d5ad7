using System.Linq;
using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>This message is sent by the PDET to unknown PDET. Its purpose is to replay to the minute tick message.
    /// It can be used as a keep alive or heart beat message.</summary>
    /// <remarks>
    /// This message is sent when receiving the minute tick message from unknown PDET in a reply mode.
    /// There is no cyclical sent for this message.
    /// </remarks>
    public class MINUTE_TICK_reply : MacsMessage
    {
        /// <summary>
        /// No masks are built here because the only field is a whole byte, read straight from Body.
        /// </summary>
        public MINUTE_TICK_reply(byte[] body)
            : base(body)
        {
        }
        
        /// <summary>
        /// Control 0x03 marks a reply, the same value Oven_Configuration_reply uses.
        /// </summary>
        public MINUTE_TICK_reply()
            : this(new byte[DataIndex + DataLength])
        {
            OperatingCode = 0x6C;
            Control = 0x03;
        }
        
        /// <summary>
        /// The counter is one raw byte, so it can carry only 0 to 255.
        /// </summary>
        [MessageField(typeof(MINUTE_TICK_reply), 0)]
        public virtual byte TICKCOUNTER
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
        /// One data byte, holding the tick counter.
        /// </summary>
        public static int DataLength
        {
            get
            {
                return 1;
            }
        }
        
        /// <summary>
        /// The length must be exactly header plus one byte. A reply with no counter byte fails
        /// here.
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
