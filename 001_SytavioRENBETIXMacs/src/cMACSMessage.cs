namespace Sytavio.RENBETIX.Macs
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// One record of the driver's receive queue, as GetMacsMessagesQueue copies it out: the queue
    /// state of the slot and the frame fields that GetMacsMessageEx returns one by one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class cMACSMessage
    {
        public RxParallelQueueItemState Status;
        public byte HDR;
        public byte LDU;
        public byte LSU;
        public byte MsgLen;

        /// <summary>
        /// Always MAX_MACS_INFO_LEN bytes; only the first MsgLen are the message.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MacsAPI.MAX_MACS_INFO_LEN)]
        public byte[] Body;

        public byte CHK;
        public double TimeStamp;
    }

    /// <summary>
    /// What the driver hands to the receiver, transmitter and debugger callbacks of SetupDMacsComEx:
    /// the channel and the frame received or sent on it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class cMACSEvent
    {
        public short Channel;
        public byte HDR;
        public byte LDU;
        public byte LSU;
        public byte MsgLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MacsAPI.MAX_MACS_INFO_LEN)]
        public byte[] Body;

        public byte CHK;
        public double TimeStamp;
    }
}
