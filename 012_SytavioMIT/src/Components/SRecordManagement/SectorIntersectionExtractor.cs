/*
 * Produces one SectorLocationData for each address in the overlap of a sector window and an
 * S-record. Where the record's fill flag is exactly 1, the byte is copied and fill is set to 1;
 * everywhere else both values are zero. Offsets count from the record's lowest address. A window
 * that misses the record, or a record with no memory locations, yields an empty array.
 */
namespace Sytavio.MIT.Components.SRecordManagement
{
    using System.Collections;
    using Sytavio.RENBETIX.SRec;
    using Interfaces.Advanced;

    public class SectorIntersectionExtractor : ISectorIntersectionExtractor
    {
        public SectorLocationData[] Extract(ISRecord srec, SectorInfo info)
        {
            ArrayList sectors = new ArrayList();

            uint local_start_address = 0;  // Start looping from the start of the buffer
            uint local_end_address = 0;    // End looping to the end of buffer

            if (info.start > srec.MaxAddress
                || info.end < srec.MinAddress
                || 0 == srec.MemoryLocations)
            {
                local_start_address = 1; // To force to avoid for looping
                local_end_address = 0;   // To force to avoid for looping
            }
            else
            {
                // Compute local data searching indexes
                if (info.start > srec.MinAddress)
                {
                    local_start_address = info.start - srec.MinAddress;
                }

                // When info.end equals MinAddress the end offset stays 0. This still gives one
                // entry, because only the first byte overlaps.
                if (info.end > srec.MinAddress)
                {
                    // Calculate the end location
                    if (info.end <= srec.MaxAddress)
                    {
                        // A window 0x1000–0x13FF over a record that spans 0x1200–0x1FFF gives
                        // offsets 0 to 0x1FF, which is 512 entries.
                        local_end_address = info.end - srec.MinAddress;
                    }
                    else
                    {
                        local_end_address = srec.MaxAddress - srec.MinAddress;
                    }
                }
            }

            for (; local_start_address <= local_end_address; ++local_start_address)
            {
                SectorLocationData data = new SectorLocationData();
                // Only a flag of exactly 1 counts as filled here, whereas
                // SectorIntersectionChecker counts any flag that is not zero.
                if (1 == srec.FillBuffer[local_start_address])
                {
                    data.fill = 1;
                    data.data = srec.Buffer[local_start_address];
                }
                else
                {
                    data.fill = 0;
                    data.data = 0;
                }
                sectors.Add(data);
            }

            return sectors.ToArray(typeof(SectorLocationData)) as SectorLocationData[];
        }

    }
}
