/*
 * Wraps a MEMORY reply body and returns its bytes after the first two. The base class returns the
 * rest of the body, and the tiger subclass also leaves off the last two bytes.
 */
using System.Linq;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.Custom
{
    public class MEMORY_reply : MacsMessage
    {
        public MEMORY_reply(byte[] body)
            : base(body)
        {
        }

        public virtual byte[] Contents
        {
            get
            {
                return Body.Skip(2).ToArray();
            }
        }
    }

    public class MEMORY_reply_tiger : MEMORY_reply
    {
        public MEMORY_reply_tiger(byte[] body)
            : base(body)
        {
        }

        public override byte[] Contents
        {
            get
            {
                // For a 10-byte body this gives 6, so bytes 2 to 7 come back. A body shorter than
                // 4 bytes gives a negative count, and Take then returns an empty array.
                var len = Body.Length - 4;
                return Body.Skip(2).Take(len).ToArray();
            }
        }
    }
}
