/*
 * Models a bit field inside an underlying fundamental storage unit, reading and writing only its
 * BitSize bits at BitOffset while keeping the surrounding bits. Bit positions count from the top
 * of the raw value's BitArray, where BitArray index 0 is the least significant bit of byte 0.
 * TryDecodingMask turns a contiguous mask into the same offset and width, and the two conversion
 * methods are inverses of each other. The field reports an instance size of 0, while RawSize gives
 * the full storage width for buffer access and endianness handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Sytavio.XYMLibrary.Properties;
namespace Sytavio.XYMLibrary.Runtime {
    public class RuntimeBitField : BaseRuntimeFundamental {

        #region FIELDS

        /// <summary>
        /// A bit field takes no bytes of its own in layout; GetInstanceSize returns this 0.
        /// </summary>
        private const int m_size = 0;
        private readonly int m_bitOffset;
        private readonly int m_bitSize;
        private readonly bool m_isFwMetaDefinition;

        #endregion

        #region PROPERTIES
        protected override internal int RawSize {
            get { return FundamentalSize; }
        }

        public int BitOffset {
            get { return m_bitOffset; }
        }

        public int BitSize {
            get { return m_bitSize; }
        }

        public bool IsFwMetaDefinition {
            get { return m_isFwMetaDefinition; }
        }

        #endregion

        #region CTORS

        internal RuntimeBitField(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMFundamental fundamental, bool isFwMetaDefinition)
            : base(ownerDocument, xymInstance, ownerSourceFile, parent, fundamental, RuntimeEntityType.BitField) {

            // When the instance is not a member with a bit-field description, offset and size stay
            // 0.
            XYMMember member = xymInstance as XYMMember;
            if (member != null && member.BitFieldDescription != null) {
                m_bitOffset = member.BitFieldDescription.BitOffset;
                m_bitSize = member.BitFieldDescription.BitSize;
            }
            m_isFwMetaDefinition = isFwMetaDefinition;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Scans the mask from its least significant bit over availableBytes*8 bits, recording
        /// where the first run of set bits starts and how long it is. A set bit after the run has
        /// ended is a hole and fails. For the 2-byte mask 0x0E00 the run starts at bit 9 with
        /// length 3, so bitOffset is 16 - (9 + 3). Mask bits beyond totalBits are never examined,
        /// so mask 0x100 with 1 byte finds no set bit and fails.
        /// </summary>
        internal static bool TryDecodingMask(uint mask, int availableBytes, out int bitOffset, out int bitSize, out string errorMessage) {
            bool success = false;
            bitOffset = bitSize = -1;
            errorMessage = null;
            
            // mask: 00001110 00000000
            //bitOffset: 4
            //bitSize: 3
            //totalBits=availableBytes*8

            if (mask == 0) {
                errorMessage = Resources.ERROR_BFDESCPICED_MASK_NULL;
            }
            else {
                int totalBits = availableBytes * 8;
                int seekInitialBitValue = -1;
                int countBitSizeValue = -1;

                uint temporalMask = mask;
                bool lookForInitalValue = false;
                bool movingToSearchForHoles = false;
                bool offsetsHoles = false;
                for (int i = 0; i < totalBits; i++) {
                    uint currentBit = temporalMask & 1;
                    if (currentBit != 0) {
                        if (movingToSearchForHoles) {
                            offsetsHoles = true;
                            errorMessage = String.Format(CultureInfo.CurrentCulture, Resources.ERROR_BFDESCPICED_MASK_HOLES, mask);
                            break;
                        }
                        else if (!lookForInitalValue) {
                            seekInitialBitValue = i;
                            countBitSizeValue = 1;
                            lookForInitalValue = true;
                        }
                        else {
                            countBitSizeValue++;
                        }
                    }
                    else {
                        if (lookForInitalValue) {
                            movingToSearchForHoles = true;
                        }
                    }
                    temporalMask = temporalMask >> 1;
                }
                // On failure the rules message is written last and replaces any hole message. For
                // a hole, or when no set bit was found, bitOffset and bitSize are still -1 in it.
                success = seekInitialBitValue != -1 && countBitSizeValue != -1 && !offsetsHoles;
                if (success) {
                    bitOffset = totalBits - (seekInitialBitValue + countBitSizeValue);
                    bitSize = countBitSizeValue;
                }

                if (success) {
                    success = bitOffset >= 0 && bitOffset < totalBits && !((bitOffset + bitSize) > totalBits);
                }
                if (!success) {
                    errorMessage = String.Format(CultureInfo.CurrentCulture, Resources.ERROR_BFDESCPICED_RULES, bitOffset, bitSize, totalBits, mask);
                }
            }
            return success;
        }

        /// <summary>
        /// Accepts only 0 to 2^BitSize - 1, which is 0..7 for a 3-bit field, and throws otherwise.
        /// The current raw bytes are read so bits outside the field keep their values. The value's
        /// bits are then written from its top bit down, starting at index Length - 1 - BitOffset.
        /// With 2 bytes, offset 4 and size 3, the value 5 (binary 101) lands on indices 11, 10 and
        /// 9 as 1, 0, 1.
        /// </summary>
        protected override byte[] ConvertToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            int aValue = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            BitArray userValueBits = new BitArray(new int[] { aValue });
            if (aValue >= 0 && aValue < Math.Pow(2, BitSize)) {
                byte[] bitFieldRawValue = GetRawValue();
                int userValueBitCounter = BitSize;
                BitArray originalValueBits = new BitArray(bitFieldRawValue);
                int bitArrayOriginalValueCounter = (originalValueBits.Length - 1) - BitOffset;
                while (userValueBitCounter > 0) {
                    originalValueBits[bitArrayOriginalValueCounter] = userValueBits[userValueBitCounter - 1];
                    bitArrayOriginalValueCounter--;
                    userValueBitCounter--;
                }
                
                originalValueBits.CopyTo(bitFieldRawValue, 0);
                return bitFieldRawValue;
            }
            else {
                throw new XYMException(Resources.ERROR_BITFIELD_MASK);
            }
        }

        protected override object ConvertToValue(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            byte[] bitFieldRawValue = (byte[])rawValue.Clone();
            // Reads the field from its lowest bit upward, starting at Length - BitOffset -
            // BitSize. In the example above that is 16 - 4 - 3 = 9, so indices 9, 10 and 11 become
            // bits 0, 1 and 2, giving 5. Too few bytes for offset plus size throws.
            if ((bitFieldRawValue.Length * 8) >= (BitOffset + BitSize)) {
                BitArray userRawValueBits = new BitArray(bitFieldRawValue);
                int userValue = 0;
                int userValueCounter = 0;
                int userRawValueBitsCounter = (userRawValueBits.Length - BitOffset) - BitSize;
                while (userValueCounter < BitSize) {
                    userValue |= ((userRawValueBits[userRawValueBitsCounter] ? 1 : 0) << userValueCounter);
                    userValueCounter++;
                    userRawValueBitsCounter++;
                }
                return userValue;
            }
            else {
                throw new XYMException(Resources.ERROR_BITFIELD_MASK);
            }
        }

        protected override int GetInstanceSize() {
            return m_size;
        }

        /// <summary>
        /// Meta-definition fields get a plain byte reversal of their storage unit. Other bit fields
        /// have the whole unit mirrored bit by bit, which also moves the field's bits to the
        /// opposite end.
        /// </summary>
        protected internal override byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation) {
            byte[] returnValue = null;
            if (IsFwMetaDefinition) {
                returnValue = FundamentalTypeValueConverter.SwapsBufferBytes(buffer, actualLocation + Location, RawSize);
            }
            else {
                returnValue = FundamentalTypeValueConverter.SwapBufferBits(buffer, actualLocation + Location, RawSize);
            }
            return returnValue;
        }

        #endregion //METHODS
    }
}
