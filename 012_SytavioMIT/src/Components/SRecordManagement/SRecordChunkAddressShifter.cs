/*
 * Turns chunks whose start addresses are relative to a sector into new chunks with absolute
 * addresses for a given sector index. The address arithmetic is left to the injected
 * IRelativeAddressComputer. Contents and order are kept, and an empty input gives an empty array.
 */
using System.Collections;

using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components.SRecordManagement
{
    public class SRecordChunkAddressShifter : ISRecordChunkAddressShifter
    {
        public SRecordChunkAddressShifter(IRelativeAddressComputer computer)
        {
            Computer = computer;
        }

        private IRelativeAddressComputer Computer { get; set; }

        public SRecordChunk[] ShiftToSector(ushort sectorIdx, SRecordChunk[] chunksWithRelativeAddress)
        {
            ArrayList result = new ArrayList();

            foreach(SRecordChunk chunk in chunksWithRelativeAddress)
            {
                uint absolute_address = Computer.ComputeAbsoluteAddress(sectorIdx, chunk.StartAddress);
                // Creates a new chunk rather than changing the input, so the relative chunks can
                // be shifted again for another sector.
                result.Add(new SRecordChunk(absolute_address, chunk.Contents));
            }

            // Passing the element type makes ArrayList build a typed SRecordChunk array, so the as
            // cast yields the array rather than null.
            return result.ToArray(typeof(SRecordChunk)) as SRecordChunk[];
        }
    }
}
