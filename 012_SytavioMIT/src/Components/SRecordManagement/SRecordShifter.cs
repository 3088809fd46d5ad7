/*
 * Moves an S-record's contents by a signed offset and returns a new record from the factory. The
 * new record has the shifted start address but the same bank, buffer and fill buffer. A record
 * counted as empty is returned unchanged. Both bounds are checked in long arithmetic before the
 * start address is cast back to uint.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.SRecordManagement
{
    class SRecordShifter : ISRecordShifter
    {
        public SRecordShifter(ISRecordFactory factory)
        {
            Factory = factory;
        }

        ISRecordFactory Factory { get; set; }

        public ISRecord Shift(ISRecord srec, int offset)
        {
            ISRecord result = srec;
            if (!IsEmpty(srec))
            {
                // Example: MinAddress 0x100 with offset -0x200 gives -0x100, so the underflow
                // exception is thrown. The shifted MaxAddress is only range-checked, never passed
                // to the factory.
                long address1 = srec.MinAddress + offset;
                long address2 = srec.MaxAddress + offset;

                if (address1 < 0)
                {
                    throw PrepareException(offset, srec.MinAddress, "minimum", "underflow");
                }
                if (address2 > uint.MaxValue)
                {
                    throw PrepareException(offset, srec.MaxAddress, "maximum", "overflow");
                }
                result = Factory.InstantiateSRecord(
                    srec.MemoryBank,
                    (uint)address1,
                    srec.Buffer,
                    srec.FillBuffer);
            }
            return result;
        }

        /// <summary>
        /// The message reports the unshifted address together with the offset that would push it
        /// out of range.
        /// </summary>
        static MITException PrepareException(int offset, uint address1, string addressKind, string problem)
        {
            return new MITException("cannot shift by {0} position(s) the contents of an srecord file" +
                    " whose {1} address is {2} because that will provoke an {3}",
                        offset, addressKind, address1, problem);
        }

        /// <summary>
        /// A record counts as empty only when its fill buffer is exactly one zero byte; Buffer is
        /// not inspected.
        /// </summary>
        static bool IsEmpty(ISRecord srec)
        {
            return srec.FillBuffer.Length == 1 && srec.FillBuffer[0] == 0;
        }
    }
}
