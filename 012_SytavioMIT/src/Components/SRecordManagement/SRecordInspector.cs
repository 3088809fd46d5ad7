/*
 * Compares and blank-checks S-record images held as a data buffer plus a parallel fill buffer,
 * where 0x01 marks a location that holds data. Full equality runs every private method tagged with
 * the nested Comparer attribute, and all of them must agree. Intersection equality compares only
 * the shared address range, skipping locations that are unfilled on either side or lie in excluded
 * areas. Blank checking compares filled locations with the character given to Setup, so call Setup
 * first. Mismatches log the first differing address.
 */
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System;
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.SRec;

namespace Sytavio.MIT.Components.SRecordManagement
{
    internal class SRecordInspector : ISRecordInspector
    {
        private byte blank_check_character;
        private ILogger logger;

        public SRecordInspector(ILogger logger)
        {
            this.logger = logger;
        }

        public ISRecordInspector Setup(byte blankCheckCharacter)
        {
            blank_check_character = blankCheckCharacter;
            return this;
        }

        public bool CheckContentsAreEqual(ISRecord srec1, ISRecord srec2)
        {
            if (srec1 == null && srec2 == null)
                return true;
            else if (srec1 == null || srec2 == null)
                return false;

            // Reflection picks up every non-public instance method, then keeps only those carrying
            // Comparer. A new comparer therefore needs the attribute and the signature (ISRecord,
            // ISRecord) returning bool, or Invoke fails. Untagged helpers such as
            // ArraysHaveSameValues are skipped. Every comparer must pass, so the order GetMethods
            // returns does not change the result.
            var comparers = typeof(SRecordInspector).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (MethodInfo comparer in comparers)
            {
                var attributes = comparer.GetCustomAttributes(typeof(Comparer), false);
                if (attributes.Length == 0)
                    continue;

                var result = (bool)comparer.Invoke(this, new object[] { srec1, srec2 });
                if (result == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The compared range is the overlap of the two images. With srec1 covering 0x100 to 0x1FF
        /// and srec2 covering 0x180 to 0x27F, addresses 0x180 to 0x1FF are compared, which is 128
        /// locations. Disjoint or empty images return true without comparing anything.
        /// </summary>
        public bool CheckIntersectionContentsAreEqual(ISRecord srec1, ISRecord srec2, MemoryArea[] noVerificationAreas)
        {
            uint first_address = Math.Max(srec1.MinAddress, srec2.MinAddress);
            uint last_address = Math.Min(srec1.MaxAddress, srec2.MaxAddress);

            Trace.Assert(srec1.Buffer.Length == srec1.FillBuffer.Length);
            Trace.Assert(srec2.Buffer.Length == srec2.FillBuffer.Length);

            if (first_address > last_address || srec1.Buffer.Length == 0 || srec2.Buffer.Length == 0)
                return true;

            var buffer1 = ExtractBuffer(srec1, first_address, last_address);
            var fillbuffer1 = ExtractFillBuffer(srec1, first_address, last_address);

            var buffer2 = ExtractBuffer(srec2, first_address, last_address);
            var fillbuffer2 = ExtractFillBuffer(srec2, first_address, last_address);

            Trace.Assert(buffer1.Length == fillbuffer1.Length && buffer2.Length == fillbuffer2.Length && buffer1.Length == buffer2.Length);

            // A difference counts only when both fill bytes are 0x01 and the address lies outside
            // every no-verification area. Index idx corresponds to address first_address + idx in
            // both extracted buffers.
            for (uint idx = 0; idx < buffer1.Length; idx++)
                if (fillbuffer1[idx] == 0x01 && fillbuffer2[idx] == 0x01 && LocationToBeVerified(idx, first_address, noVerificationAreas) && buffer1[idx] != buffer2[idx])
                {
                    logger.Log(LogLevel.Concise, "Checking contents: first not matching location at address 0x{0:X4}", first_address + idx);
                    return false;
                }

            return true;
        }

        /// <summary>
        /// Unfilled locations are ignored, so an image with no filled bytes is reported blank. The
        /// logged address assumes buffer index 0 corresponds to MinAddress.
        /// </summary>
        public bool CheckContentsAreBlank(ISRecord srec)
        {
            Trace.Assert(srec.Buffer.Length == srec.FillBuffer.Length);
            for (uint idx = 0; idx < srec.Buffer.Length; idx++)
                if (srec.FillBuffer[idx] == 0x01 && srec.Buffer[idx] != blank_check_character)
                {
                    logger.Log(LogLevel.Concise, "Blank-checking failed: first not blank location at address 0x{0:X4}", srec.MinAddress + idx);
                    return false;
                }

            return true;
        }

        /// <summary>
        /// The check is inclusive at both ends, as in BelongsTo, and an empty area list means every
        /// location is verified.
        /// </summary>
        private bool LocationToBeVerified(uint idx, uint first_address, MemoryArea[] no_verification_areas)
        {
            uint address = first_address + idx;
            foreach (var no_verification_area in no_verification_areas)
                if (BelongsTo(address, no_verification_area))
                    return false;

            return true;
        }

        private bool BelongsTo(uint address, MemoryArea area)
        {
            if (address >= area.FirstAddress && address <= area.LastAddress)
                return true;

            return false;
        }

        private bool ArraysHaveSameValues(byte[] array_1, byte[] array_2)
        {
            if (array_1.Length != array_2.Length)
                return false;

            for (uint idx = 0; idx < array_1.Length; idx++)
                if (array_1[idx] != array_2[idx])
                    return false;

            return true;
        }

        private byte[] ExtractBuffer(ISRecord srec, uint min_address, uint max_address)
        {
            Trace.Assert(min_address <= max_address);
            return Extract(srec.Buffer.ToArray(), srec.MinAddress, min_address, max_address);
        }

        private byte[] ExtractFillBuffer(ISRecord srec, uint min_address, uint max_address)
        {
            Trace.Assert(min_address <= max_address);
            return Extract(srec.FillBuffer.ToArray(), srec.MinAddress, min_address, max_address);
        }

        /// <summary>
        /// Index idx of contents is taken to hold address first_address + idx. The method walks the
        /// whole array and keeps, in order, the bytes whose address falls within min_address to
        /// max_address inclusive.
        /// </summary>
        private byte[] Extract(byte[] contents, uint first_address, uint min_address, uint max_address)
        {
            ArrayList buff = new ArrayList();

            for (uint idx = 0; idx < contents.Length; idx++)
            {
                uint address = first_address + idx;
                if (address >= min_address && address <= max_address)
                    buff.Add(contents[idx]);
            }

            return buff.ToArray(typeof(byte)) as byte[];
        }

        #region Checking locations
        /// <summary>
        /// Images starting at different addresses are unequal, even when the rest of their contents
        /// lines up.
        /// </summary>
        [Comparer]
        private bool AddressCompare(ISRecord srec_1, ISRecord srec_2)
        {
            if (srec_1.MinAddress != srec_2.MinAddress)
                return false;

            return true;
        }

        [Comparer]
        private bool BufferCompare(ISRecord srec_1, ISRecord srec_2)
        {
            return ArraysHaveSameValues(srec_1.Buffer.ToArray(), srec_2.Buffer.ToArray());
        }

        [Comparer]
        private bool FillBufferCompare(ISRecord srec_1, ISRecord srec_2)
        {
            return ArraysHaveSameValues(srec_1.FillBuffer.ToArray(), srec_2.FillBuffer.ToArray());
        }
        #endregion

        /// <summary>
        /// Marker used only by the reflection lookup in CheckContentsAreEqual. It is nested and
        /// private to this class, so it cannot tag methods outside it.
        /// </summary>
        [AttributeUsage(AttributeTargets.Method)]
        class Comparer : Attribute
        {
            public Comparer()
            { }
        }
    }
}
