using System;
using System.Linq;

using Sytavio.Sidekick.Diagnostics.Protocols.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs
{
    /// <summary>
    /// Contains a raw MACS-message.
    /// </summary>
    /// <remarks>
    /// <para>Includes basic properties of a MACS-message according to MACS 3.01/3.02</para>
    /// <para>
    /// Body - Contains raw MACS-message, starting with Operating code.
    /// Length - Contains length of MACS-message according to MACS 3.01/3.02.
    /// Operating Code - Contains operating code of MACS-message according to MACS 3.01/3.02.
    /// Control - Contains control-bits of MACS-message according to MACS 3.01/3.02.
    /// Data - Contains Data-area of MACS-message according to MACS 3.01/3.02.
    /// </para>
    /// </remarks>
    public class MacsMessage
    {
        // The format of any MACS 3.x-message is as follows:
        //
        //      MACS master ---> appliance   
        //  |Byte 0    |byte 1   |byte 2                     |
        //  |----------|---------|---------------------------|
        //  |MESS.CODE |CONTROL  |n-2 bytes of data (message)|
        //  |
        //  |--------------------- n bytes -------------------|
        // 
        //      appliance ---> MACS master     
        //  |Byte 0    |byte 1   |byte 2                     |
        //  |----------|---------|---------------------------|
        //  |MESS.CODE |CONTROL  |n-2 bytes of data (message)|
        //  |
        //  |--------------------- n bytes -------------------|
        //
        //
        // Explanation: 
        //
        // Byte 0) 
        // Message code
        // The message code is always a number between 0x01 and 0xff in hexadecimal format.
        // The message code specifies what type of message this is.
        //
        // Byte 1) 
        // Control byte (with flags)
        //
        //   7 6 5 4 3 2 1 0 First the control byte is ALLWAYS a
        //   | | | | | |_|_| part of the message, no matter the size of the message payload. 
        //   | | | | |   |     Second the special value NINE is not a valid control byte. 
        //   | | | | |   |-- Control. Used to tell the sender how the message was received. 
        //   | | |_|_|------ Used in Bus-flow-control. 
        //   |_|___________ Used only at the very beginning during the communication between the MACS maser and the MACS bus interface master. 
        //
        //       76543210
        //      |--------|
        // 0x00 |00000000|  OK  The previous message sent by the master has been successfully received
        // 0x01 |00000001|  NOK The previous message sent by the master has not been successfully received, possibly due to transmission errors.
        // 0x02 |00000010|
        // 0x03 |00000011|  EP  Bus error. Only for appliance response. Means that a fault has been detected on the bus.
        // 0x04 |00000100|
        // 0x05 |00000101|  RC  Request for retransmission of the previous message, message sent with 'no-echo' mode
        // 0x06 |00000110|
        // 0x07 |00000111|  EC  This code resets all message count counters, and initializes new ones. If the message is sent from the MACS master, the message count counters in the appliance will be initialized. If the message is sent from the application, the message count counters used in the MACS master will be initialiized. The message count number in the EC response, that comes from the addressed module, will also be set to zero. This code must be used before the use of any message in list 3 or 4. 
        // 0x08 |00001000|
        // 0x09 |00001001|
        //              
        //      
        //       76543210
        //      |--------|
        // 0x11 |00010001|
        // 0x12 |00010010|
        // 0x13 |00010011|
        // 0x14 |00010100|
        // 0x15 |00010101|
        // 0x16 |00010110|
        // 0x17 |00010111|
        // 0x18 |00011000|
        // 0x19 |00011001|
        // 0x1a |00011010|
        // 0x1b |00011011|
        // 0x1c |00011100|
        // 0x1d |00011101|
        // 0x1e |00011110|
        // 0x1f |00011111|
        // 0x20 |00100000|
        // 0x21 |00100001|
        // 0x22 |00100010|
        // 0x23 |00100011|
        // 0x24 |00100100|
        // 0x25 |00100101|
        // 0x26 |00100110|
        // 0x27 |00100111|
        // 0x28 |00101000|
        // 0x29 |00101001|
        // 0x2a |00101010|
        // 0x2b |00101011|
        // 0x2c |00101100|
        // 0x2d |00101101|
        // 0x2e |00101110|
        // 0x2f |00101111|
        //          
        //
        // Byte 2) to the end of the message
        // Message contents

        public static readonly int OperatingCodeIndex = 0;
        /// <summary>
        /// Byte offsets into Body, where byte 0 is the operating code and byte 1 is the control
        /// byte; Body carries no envelope before them.
        /// </summary>
        public static readonly int ControlIndex = 1;
        /// <summary>
        /// The control field spans bits 0 through 7 inclusive, so GetMultiBit and SetMultiBit read
        /// and write the whole control byte.
        /// </summary>
        public static readonly int ControlBitStart = 0;
        public static readonly int ControlBitEnd = 7;
        
        /// <summary>
        /// Constructor taking raw Body-bytes as parameter.
        /// </summary>
        /// <param name="body"></param>
        public MacsMessage(Byte[] body)
        {
            // The array is kept as given rather than copied, so the protected setters and the bit
            // helpers write straight into the caller's buffer. A null body only fails later, when
            // a property reads it.
            Body = body;
        }

        /// <summary>
        /// Derived messages hide these with "new" static members. Each derived DataIndex is this
        /// DataIndex plus this DataLength, so 2 + 0 = 2 is where every payload starts.
        /// </summary>
        public static int DataIndex { get { return 0x02; } }
        /// <summary>
        /// Zero because the base message defines no payload of its own. Derived classes chain their
        /// offsets from DataIndex + DataLength, so a non-zero value would shift every field in
        /// every derived message.
        /// </summary>
        public static int DataLength { get { return 0x00; } }

        public byte Source
        {
            get;
            set;
        }

        public byte Destination
        {
            get;
            set;
        }

        /// <summary>
        /// Raw body with no message envelope
        /// </summary>
        public Byte[] Body { get; private set; }

        /// <summary>
        /// Length of raw body
        /// </summary>
        public Int32 Length { get { return Body.Length; } }

        /// <summary>
        /// OperatingCode of Macs Message
        /// </summary>
        public Byte OperatingCode
        {
            // Throws IndexOutOfRangeException when Body is empty.
            get { return Body[OperatingCodeIndex]; }
            protected set { Body[OperatingCodeIndex] = value; }
        }

        /// <summary>
        /// Control of Macs Message
        /// </summary>
        public Byte Control
        {
            // Throws IndexOutOfRangeException when Body holds fewer than two bytes.
            get { return Body.GetMultiBit(ControlIndex, ControlBitStart, ControlBitEnd); }
            protected set { Body.SetMultiBit(ControlIndex, ControlBitStart, ControlBitEnd, value); }
        }

        /// <summary>
        /// Data of Macs Message
        /// </summary>
        public Byte[] Data
        {
            // This is a fresh copy of everything from byte 2 on, so writing into the returned
            // array leaves Body unchanged. A body of two bytes or fewer gives an empty array, not
            // an exception.
            get { return Body.Skip(DataIndex).ToArray(); }
        }

        /// <summary>
        /// The base type does not fix a length, so it accepts any length. Derived types override
        /// this to require exactly DataIndex + DataLength bytes.
        /// </summary>
        public virtual Boolean CorrectBodyLength { get { return true; } }

        // Internal use!
        public Double TimeStamp
        {
            get;
            set;
        }

        #region Helper methods to assist derived-classes

        /// <summary>
        /// Returns the value of a specific bit in body
        /// </summary>
        /// <param name="byteIndex"></param>
        /// <param name="bitIndex"></param>
        /// <returns></returns>
        public Boolean GetBit(Int32 byteIndex, Int32 bitIndex)
        {
            // byteIndex counts from the start of Body, including the operating-code and control
            // bytes, not from the start of Data.
            return Body.GetBit(byteIndex, bitIndex);
        }
        /// <summary>
        /// Sets the value of a specific bit in body
        /// </summary>
        /// <param name="byteIndex"></param>
        /// <param name="bitIndex"></param>
        /// <param name="bitValue"></param>
        public void SetBit(Int32 byteIndex, Int32 bitIndex, Boolean bitValue)
        {
            Body.SetBit(byteIndex, bitIndex, bitValue);
        }

        /// <summary>
        /// Return the value in a bit-sequence in a byte in body (bit numbers included)
        /// </summary>
        /// <param name="byteIndex"></param>
        /// <param name="bitIndexStart"></param>
        /// <param name="bitIndexEnd"></param>
        /// <returns></returns>
        public Byte GetMultiBit(Int32 byteIndex, Int32 bitIndexStart, Int32 bitIndexEnd)
        {
            return Body.GetMultiBit(byteIndex, bitIndexStart, bitIndexEnd);
        }
        /// <summary>
        /// Same as GetMultiBit: the start and end bits are both inclusive, and byteIndex counts
        /// from the start of Body.
        /// </summary>
        public void SetMultiBit(Int32 byteIndex, Int32 bitIndexStart, Int32 bitIndexEnd, Byte val)
        {
            Body.SetMultiBit(byteIndex, bitIndexStart, bitIndexEnd, val);
        }

        #endregion
    }
}
