/*
 * Builds or wraps a MEMORY set message. The data holds two address bytes, one length byte and then
 * the bytes to write, all after the MEMORY operating code and the MEMORYSet control value.
 */
using System;
using System.Linq;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.Custom
{
    public class MEMORY_set : MacsMessage
    {
        public MEMORY_set(byte[] body)
            : base(body)
        {
        }

        public MEMORY_set(byte msb, byte lsb, byte[] contents)
            : base(new byte[DataIndex + 3 + contents.Length])
        {
            // The length has to fit in the single byte written below, so 255 is the largest
            // allowed. The body array is already allocated by the time this check throws.
            if(contents.Length > Byte.MaxValue)
            {
                string msg = string.Format("Impossible to create {0} messages for writing contents with length greater than {1}", this.GetType(), Byte.MaxValue);
                throw new ArgumentException(msg);
            }
            OperatingCode = (byte) FoodPreparation.OperatingCode.MEMORY;
            Control = (byte)ControlEnum.MEMORYSet;
            Body[DataIndex] = msb;
            Body[DataIndex + 1] = lsb;
            Body[DataIndex + 2] = (byte) (contents.Length);
            // For 4 content bytes the body is DataIndex + 7 bytes long, and the contents start at
            // DataIndex + 3.
            Array.Copy(contents, 0, Body, DataIndex + 3, contents.Length);
        }

        public virtual byte[] Contents
        {
            get
            {
                // This skips only the first two body bytes, so the result still includes the
                // address and length bytes that the constructor wrote.
                return Body.Skip(2).ToArray();
            }
        }
    }
}
