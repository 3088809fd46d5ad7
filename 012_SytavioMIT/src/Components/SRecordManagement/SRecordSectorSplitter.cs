/*
 * Splits an S-record image into pieces, one per sector. Split walks every sector-aligned window
 * from the one that holds the lowest address up to the highest address. It keeps each window in
 * which the image has at least one filled byte. For each kept window it builds a new S-record from
 * the extractor's data bytes and fill flags, addressed through the relative address computer.
 * Windows with no filled byte produce no entry, so the indexes in the result can have gaps.
 */
namespace Sytavio.MIT.Components.SRecordManagement
{
    using System.Linq;
    using System.Collections;
    using SRecord;
    using Interfaces.Advanced;
    using Utilities;
    using Sytavio.RENBETIX.Daas;
    using Sytavio.RENBETIX.SRec;
    using ISRecordFactory = Sytavio.MIT.Interfaces.Advanced.ISRecordFactory;

    public class SRecordSectorSplitter : ISRecordSectorSplitter
    {
        private readonly ISRecordFactory factory;
        private readonly ISectorIntersectionChecker checker;
        private readonly ISectorIntersectionExtractor extractor;
        private readonly IRelativeAddressComputer computer;

        public SRecordSectorSplitter(ISRecordFactory factory,
            ISectorIntersectionChecker checker,
            ISectorIntersectionExtractor extractor,
            IRelativeAddressComputer computer)
        {
            this.factory = factory;
            this.checker = checker;
            this.extractor = extractor;
            this.computer = computer;
        }

        public SectorContents[] Split(ISRecord srec, uint sector_size)
        {
            ArrayList result = new ArrayList();
            SectorInfo[] sector_list = GetSectorInfo(srec, sector_size);

            foreach (SectorInfo info in sector_list)
            {
                result.Add(ExtractContents(srec, info));
            }

            return result.ToArray(typeof(SectorContents)) as SectorContents[];
        }

        private SectorInfo[] GetSectorInfo(ISRecord srec, uint sector_size)
        {
            ArrayList sectors = new ArrayList();
            // Integer division rounds the lowest address down to its sector. With sector_size
            // 0x400 and MinAddress 0x1234, sector_idx is 4 and the first window starts at 0x1000.
            // A sector_size of zero throws DivideByZeroException here.
            uint sector_idx = srec.MinAddress / sector_size;

            for (uint start = sector_idx * sector_size; 
                 start <= srec.MaxAddress; 
                 start += sector_size)
            {
                SectorInfo info = new SectorInfo();
                info.start = start;
                info.size = sector_size;
                // The end address is inclusive, so a 0x400 window that starts at 0x1000 ends at
                // 0x13FF.
                info.end = start + sector_size - 1;
                info.index = sector_idx;

                if (CheckIntersection(srec, info))
                {
                    sectors.Add(info);
                }

                // The index also advances for windows that are skipped, so it always equals start
                // divided by sector_size.
                sector_idx++;
                // Breaks before start += sector_size could overflow uint and wrap to a low
                // address, which would keep the loop running forever.
                if (start >= (uint.MaxValue - sector_size))
                {
                    break;
                }
            }

            return sectors.ToArray(typeof(SectorInfo)) as SectorInfo[];
        }

        private SectorContents ExtractContents(ISRecord srec, SectorInfo info)
        {
            SectorLocationData[] sectors_data = extractor.Extract(srec, info);
            ISRecord sector_srec = GetSrecordFromSectorLocationData(srec, info, sectors_data);
            return new SectorContents { info = info, contents = sector_srec };
        }

        private ISRecord GetSrecordFromSectorLocationData(ISRecord srec, 
                                                          SectorInfo info, 
                                                          SectorLocationData[] sectors)
        {
            // The first sector can begin below the image's lowest address. The new record then
            // starts at MinAddress, which matches the extractor, whose data also begins at that
            // offset.
            uint address = System.Math.Max(info.start, srec.MinAddress);            
            uint relative_addr = computer.ComputeRelativeAddress(address);
            // There is one entry per location, so the record's length equals the overlap of sector
            // and image. Positions that are not filled hold data 0 with fill 0.
            byte[] srec_buf = new byte[sectors.Length];
            byte[] srec_fil = new byte[sectors.Length];
            for (int i = 0; i < sectors.Length; ++i)
            {
                srec_buf[i] = sectors[i].data;
                srec_fil[i] = sectors[i].fill;
            }

            // The new record keeps the memory bank of the source record.
            ISRecord result = factory.InstantiateSRecord(srec.MemoryBank,
                relative_addr,
                new VirtualByteArray(srec_buf),
                new VirtualByteArray(srec_fil));

            return result;
        }

        private bool CheckIntersection(ISRecord srec, SectorInfo info)
        {
            return (new SectorIntersectionChecker().Check(srec, info));
        }
    }
}
