/*
 * Event data carrying received bytes, cloned so later changes to the caller's array do not affect
 * it.
 */
using System;

namespace PellaTix
{
    class SerialPortEventArgs:EventArgs
    {
        public byte[] ReceivedData { get; private set; }
        
        public SerialPortEventArgs(byte[] data)
        {
            this.ReceivedData = (byte[])data.Clone();
        }
    }
}
