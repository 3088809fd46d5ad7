/*
 * Translates C-style fundamental type names and byte sizes into the library's firmware and
 * software type enums and into three conversion delegates. It also flips the byte or bit order of
 * a region inside a raw buffer. A caller resolves a name with TryRetrieveFwFundamentalDataType,
 * which yields the firmware kind plus unsigned and float flags. RetrieveFwFundamentalDataType then
 * feeds those flags and a size into RetrieveSwFundamentalDataType, which picks the CLR type and
 * binds the matching buffer-to-value, value-to-buffer and object-to-value helpers.
 * GetNameFromFirmwareDataType maps the other way, and the two swap helpers change the passed
 * buffer in place.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Sytavio.XYMLibrary.Properties;
namespace Sytavio.XYMLibrary.Runtime {
    internal static class FundamentalTypeValueConverter {

        /// <summary>
        /// Accepted spellings for TryRetrieveFwFundamentalDataType. Matching is exact and
        /// case-sensitive, and several spellings map to one firmware kind, so word order matters:
        /// "short unsigned int" is accepted but "unsigned short int" is not.
        /// </summary>
        private const string VOID = "void";
        private const string CHAR = "char";

        private const string SCHAR = "signed char";

        private const string UCHAR = "unsigned char";
        private const string SHORT = "short";
        private const string SHORTINT = "short int";

        private const string SSHORT = "signed short";

        private const string USHORT = "unsigned short";
        private const string USHORTINT = "short unsigned int";

        private const string UINT = "unsigned int";
        private const string SINT = "signed int";

        /// <summary>
        /// Internal rather than private because RuntimeEnum puts this name in place of enum type
        /// names that start with enum_.
        /// </summary>
        internal const string INT = "int";

        private const string LONG = "long";
        private const string LONGINT = "long int";

        private const string SLONG = "signed long";

        private const string ULONG = "unsigned long";
        private const string ULONGINT = "long unsigned int";

        private const string FLOAT = "float";
        private const string DOUBLE = "double";

        #region System.Byte

        /// <summary>
        /// Every type region has the same three wrappers. Two go between raw buffer and typed value
        /// and leave byte order and width to BaseRuntimeInstance. The third turns a loose object
        /// into the exact CLR type through Convert with the invariant culture.
        /// </summary>
        private static Object FromBufferToByte(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<byte>(rawValue, endianness, byteSize);
        }

        private static byte[] FromByteToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<byte>(value, endianness, byteSize);
        }

        private static Object FromObjectToByte(Object value) {
            // Convert.ToByte throws OverflowException for values outside 0..255, such as 256 or
            // -1, instead of wrapping.
            return Convert.ToByte(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.SByte

        private static Object FromBufferToSByte(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<sbyte>(rawValue, endianness, byteSize);
        }

        private static byte[] FromSByteToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<sbyte>(value, endianness, byteSize);
        }

        private static Object FromObjectToSByte(Object value) {
            return Convert.ToSByte(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.UInt16

        private static Object FromBufferToUInt16(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<UInt16>(rawValue, endianness, byteSize);
        }

        private static byte[] FromUInt16ToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<UInt16>(value, endianness, byteSize);
        }

        private static Object FromObjectToUInt16(Object value) {
            return Convert.ToUInt16(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.Int16

        private static Object FromBufferToInt16(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<Int16>(rawValue, endianness, byteSize);
        }

        private static byte[] FromInt16ToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<Int16>(value, endianness, byteSize);
        }

        private static Object FromObjectToInt16(Object value) {
            return Convert.ToInt16(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.Single

        private static Object FromBufferToSingle(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<Single>(rawValue, endianness, byteSize);
        }

        private static byte[] FromSingleToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<Single>(value, endianness, byteSize);
        }

        /// <summary>
        /// With the invariant culture a string such as "1.5" is parsed with a dot decimal separator
        /// regardless of the thread culture.
        /// </summary>
        private static Object FromObjectToSingle(Object value) {
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.UInt32

        private static Object FromBufferToUInt32(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<UInt32>(rawValue, endianness, byteSize);
        }

        private static byte[] FromUInt32ToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<UInt32>(value, endianness, byteSize);
        }

        private static Object FromObjectToUInt32(Object value) {
            return Convert.ToUInt32(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.Int32

        private static Object FromBufferToInt32(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<Int32>(rawValue, endianness, byteSize);
        }

        private static byte[] FromInt32ToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<Int32>(value, endianness, byteSize);
        }

        private static Object FromObjectToInt32(Object value) {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.Double

        private static Object FromBufferToDouble(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<Double>(rawValue, endianness, byteSize);
        }

        private static byte[] FromDoubleToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<Double>(value, endianness, byteSize);
        }

        private static Object FromObjectToDouble(Object value) {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.UInt64

        private static Object FromBufferToUInt64(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<UInt64>(rawValue, endianness, byteSize);
        }

        private static byte[] FromUInt64ToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<UInt64>(value, endianness, byteSize);
        }

        private static Object FromObjectToUInt64(Object value) {
            return Convert.ToUInt64(value, CultureInfo.InvariantCulture);
        }

        #endregion

        #region System.Int64

        private static Object FromBufferToInt64(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToValue<Int64>(rawValue, endianness, byteSize);
        }

        private static byte[] FromInt64ToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return BaseRuntimeInstance.ConvertToBuffer<Int64>(value, endianness, byteSize);
        }

        private static Object FromObjectToInt64(Object value) {
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        #endregion

        /// <summary>
        /// Chooses the CLR type by size first and by the flags second. isFloat is consulted only
        /// for sizes 4 and 8, so a 1- or 2-byte type is always integral. Each successful branch
        /// assigns all three out delegates together.
        /// </summary>
        private static SwFundamentalDataType RetrieveSwFundamentalDataType(bool isUnsigned, bool isFloat, int size, out FromRawValueToValueDelegate fromBufferToValue, out FromValueToRawValueDelegate fromValueToBuffer, out FromObjectValueToCustomValueDelegate fromObjectValueToCustomValue) {
            SwFundamentalDataType returnValue = SwFundamentalDataType.None;

            // Debug.Assert runs only in debug builds; in release a size of 0 or below still
            // reaches the default branch and throws.
            Debug.Assert(size > 0);   // Expected value to be greater than zero, 0 is invalid
            switch (size) {
            case 1:
                if (isUnsigned) {
                    returnValue = SwFundamentalDataType.Byte;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToByte);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromByteToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToByte);
                }
                else {
                    returnValue = SwFundamentalDataType.SByte;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToSByte);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromSByteToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToSByte);
                }
                break;

            case 2:
                if (isUnsigned) {
                    returnValue = SwFundamentalDataType.UInt16;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToUInt16);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromUInt16ToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToUInt16);
                }
                else {
                    returnValue = SwFundamentalDataType.Int16;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToInt16);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromInt16ToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToInt16);
                }
                break;

            case 4:
                // Float takes precedence over unsigned, so a 4-byte type with both flags set
                // becomes Single.
                if (isFloat) {
                    returnValue = SwFundamentalDataType.Single;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToSingle);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromSingleToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToSingle);
                }
                else if (isUnsigned) {
                    returnValue = SwFundamentalDataType.UInt32;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToUInt32);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromUInt32ToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToUInt32);
                }
                else {
                    returnValue = SwFundamentalDataType.Int32;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToInt32);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromInt32ToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToInt32);
                }
                break;

            // For "long" with size 8 the name lookup gives signed and not float, so the Int64
            // branch below is taken. The same name with size 4 lands in the Int32 branch above.
            case 8:
                if (isFloat) {
                    returnValue = SwFundamentalDataType.Double;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToDouble);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromDoubleToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToDouble);
                }
                else if (isUnsigned) {
                    returnValue = SwFundamentalDataType.UInt64;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToUInt64);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromUInt64ToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToUInt64);
                }
                else {
                    returnValue = SwFundamentalDataType.Int64;
                    fromBufferToValue = new FromRawValueToValueDelegate(FromBufferToInt64);
                    fromValueToBuffer = new FromValueToRawValueDelegate(FromInt64ToBuffer);
                    fromObjectValueToCustomValue = new FromObjectValueToCustomValueDelegate(FromObjectToInt64);
                }
                break;

            // Sizes other than 1, 2, 4 and 8, for example 3 or 16, have no CLR counterpart here
            // and are reported with the offending size.
            default:
                throw new XYMException(String.Format(CultureInfo.CurrentUICulture, Resources.ERROR_FUNDAMENTAL_SIZE, size));
            }

            return returnValue;
        }

        /// <summary>
        /// Resolves a type name to its firmware kind without throwing. Plain "char" is treated as
        /// signed. An unknown or null name falls to the default branch and returns false with None.
        /// </summary>
        internal static bool TryRetrieveFwFundamentalDataType(string typeName, out FwFundamentalDataType fwDataType, out bool isUnsigned, out bool isFloat) {
            bool success = true;

            fwDataType = FwFundamentalDataType.None;
            // Only the branches for unsigned or floating names raise a flag afterwards; every
            // other match, void included, leaves both false.
            isUnsigned = isFloat = false;

            switch (typeName) {
            case VOID:
                fwDataType = FwFundamentalDataType.Void;
                break;

            case CHAR:
            case SCHAR:
                fwDataType = FwFundamentalDataType.SignedChar;
                break;

            case UCHAR:
                fwDataType = FwFundamentalDataType.UnsignedChar;
                isUnsigned = true;
                break;

            case SHORT:
            case SSHORT:
            case SHORTINT:
                fwDataType = FwFundamentalDataType.SignedShort;
                break;

            case USHORT:
            case USHORTINT:
                fwDataType = FwFundamentalDataType.UnsignedShort;
                isUnsigned = true;
                break;

            case UINT:
                fwDataType = FwFundamentalDataType.UnsignedInt;
                isUnsigned = true;
                break;

            case INT:
            case SINT:
                fwDataType = FwFundamentalDataType.SignedInt;
                break;

            // long is kept apart from int as SignedLong, but its width is not fixed here. Width
            // comes only from the size passed later, so a 4-byte long still becomes Int32.
            case LONG:
            case SLONG:
            case LONGINT:
                fwDataType = FwFundamentalDataType.SignedLong;
                break;

            case ULONG:
            case ULONGINT:
                fwDataType = FwFundamentalDataType.UnsignedLong;
                isUnsigned = true;
                break;

            case FLOAT:
                fwDataType = FwFundamentalDataType.Float;
                isFloat = true;
                break;

            case DOUBLE:
                fwDataType = FwFundamentalDataType.Double;
                isFloat = true;
                break;

            default:
                success = false;
                break;
            }

            return success;
        }

        /// <summary>
        /// Throwing counterpart of TryRetrieveFwFundamentalDataType that also resolves the software
        /// type and delegates for a given storage size. The name decides signedness and float-ness,
        /// while the size decides width, so "unsigned int" with size 2 yields UnsignedInt paired
        /// with UInt16. Unknown names throw before any size check, and bad sizes then throw from
        /// RetrieveSwFundamentalDataType.
        /// </summary>
        internal static FwFundamentalDataType RetrieveFwFundamentalDataType(string typeName, int size, out SwFundamentalDataType swFundamental, out FromRawValueToValueDelegate fromBufferToValue, out FromValueToRawValueDelegate fromValueToBuffer, out FromObjectValueToCustomValueDelegate fromObjectValueToCustomValue) {
            swFundamental = SwFundamentalDataType.None;
            fromBufferToValue = null;
            fromValueToBuffer = null;

            bool isUnsigned = false;
            bool isFloat = false;

            FwFundamentalDataType returnValue;
            if (!TryRetrieveFwFundamentalDataType(typeName, out returnValue, out isUnsigned, out isFloat)) {
                throw new XYMException(String.Format(CultureInfo.CurrentUICulture, Resources.ERROR_FUNDAMENTAL_TYPE, typeName));
            }

            swFundamental = RetrieveSwFundamentalDataType(isUnsigned, isFloat, size, out fromBufferToValue, out fromValueToBuffer, out fromObjectValueToCustomValue);

            return returnValue;
        }

        /// <summary>
        /// Returns the canonical name for each firmware type, so aliases collapse: SignedChar gives
        /// "char", not "signed char". Any unmapped value throws.
        /// </summary>
        internal static String GetNameFromFirmwareDataType(FwFundamentalDataType dataType) {
            String typeName = default(String);

            // Each mapped value round-trips: feeding the returned name back into
            // TryRetrieveFwFundamentalDataType yields the same firmware kind.
            switch(dataType) {
            case FwFundamentalDataType.Void:
                typeName = VOID;
                break;

            case FwFundamentalDataType.SignedChar:
                typeName = CHAR;
                break;

            case FwFundamentalDataType.UnsignedChar:
                typeName = UCHAR;
                break;

            case FwFundamentalDataType.SignedShort:
                typeName = SHORT;
                break;

            case FwFundamentalDataType.UnsignedShort:
                typeName = USHORT;
                break;

            case FwFundamentalDataType.UnsignedInt:
                typeName = UINT;
                break;

            case FwFundamentalDataType.SignedInt:
                typeName = INT;
                break;

            case FwFundamentalDataType.SignedLong:
                typeName = LONG;
                break;

            case FwFundamentalDataType.UnsignedLong:
                typeName = ULONG;
                break;

            case FwFundamentalDataType.Float:
                typeName = FLOAT;
                break;

            case FwFundamentalDataType.Double:
                typeName = DOUBLE;
                break;

            default:
                throw new XYMException(String.Format(CultureInfo.CurrentCulture, Resources.RUNTIME_WTO_ERROR, dataType));
            }
            return typeName;
        }

        /// <summary>
        /// Reverses, in place, the actualSize bytes starting at actualLocation and returns the same
        /// array, leaving the rest untouched. Bytes 01 02 03 04 become 04 03 02 01, and a size of 0
        /// changes nothing. Array.Copy throws when the range runs past the end of the buffer.
        /// </summary>
        internal static byte[] SwapsBufferBytes(byte[] buffer, long actualLocation, int actualSize) {
            byte[] tempBuffer = new byte[actualSize];
            Array.Copy(buffer, actualLocation, tempBuffer, 0, tempBuffer.Length);
            Array.Reverse(tempBuffer);
            Array.Copy(tempBuffer, 0, buffer, actualLocation, tempBuffer.Length);
            return buffer;
        }

        /// <summary>
        /// Mirrors the region bit for bit: each byte's bits are reversed and the bytes are also
        /// written in reverse order, so the region's first bit becomes its last. For the two bytes
        /// 01 00, byte 0 becomes 80 and moves to the end while byte 1 stays 00, giving 00 80. The
        /// result is built in a separate array, so reading never sees bytes already swapped, and is
        /// then copied back.
        /// </summary>
        internal static byte[] SwapBufferBits(byte[] buffer, long actualLocation, int actualSize) {
            byte[] original = new byte[actualSize];
            byte[] swappedBits = new byte[actualSize];
            Array.Copy(buffer, actualLocation, original, 0, original.Length);
            for (int i = 0; i < original.Length; i++) {
                byte temp = 0;
                byte n = original[i];
                for (int bitCount = 0; bitCount < 8; bitCount++) {
                    // Isolates bit bitCount as 0 or 1; the next line places it at position 7 -
                    // bitCount, so bit 0 ends up as bit 7.
                    int aBit = (n & (1 << bitCount)) >> bitCount;
                    temp = (byte)(temp | (Convert.ToByte(aBit) << (7 - bitCount)));
                }
                // Writing byte i to the mirrored index reverses the byte order on top of the bit
                // order.
                swappedBits[swappedBits.Length - 1 - i] = temp;
            }
            Array.Copy(swappedBits, 0, buffer, actualLocation, swappedBits.Length);
            return buffer;
        }
    }
}
