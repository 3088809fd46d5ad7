/*
 * Tells whether any byte of an S-record that lies inside a sector window is marked filled. Window
 * and image are first compared by address. The overlap is then turned into offsets from the
 * image's lowest address, and the fill buffer is scanned until it finds a flag that is not zero.
 */
namespace Sytavio.MIT.Components.SRecordManagement
{
    using Sytavio.RENBETIX.SRec;
    using SRecord;
    using Interfaces.Advanced;

    public class SectorIntersectionChecker : ISectorIntersectionChecker
    {
        public bool Check(ISRecord srec, SectorInfo info)
        {
            if (info.end < srec.MinAddress
                || info.start > srec.MaxAddress)
            {
                return false;
            }

            uint local_start_address = 0;
            // For MinAddress 0x1200, MaxAddress 0x1FFF and the window 0x1000–0x13FF, the start
            // offset stays 0 and the end offset becomes 0x1FF.
            if (info.start > srec.MinAddress)
            {
                local_start_address = info.start - srec.MinAddress;
            }

            uint local_end_address = 0;
            if (info.end < srec.MaxAddress)
            {
                local_end_address = info.end - srec.MinAddress;
            }
            else
            {
                local_end_address = srec.MaxAddress - srec.MinAddress;
            }

            for (; local_start_address <= local_end_address; ++local_start_address)
            {
                if (0 != srec.FillBuffer[local_start_address])
                {
                    return true;
                }
            }

            return false;
        }
    }
}
