namespace Sytavio.MIT.Components.SRecordManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Interfaces.Utilities;
    using Utilities;
    using Sytavio.RENBETIX.SRec;

    /// <summary>
    /// This class interprets the SRecord header (i.e.: S0 record)
    /// </summary>
    class SRecordHeaderInspector : ISRecordHeaderInspector
    {
        /// <summary>
        /// Every product line other than FoodPreservation throws, so callers must catch
        /// MITException or check the line first.
        /// </summary>
        public Dictionary<string, object> Inspect(ISRecord file, ProductLine productLine)
        {
            Dictionary<string, object> ret = null;

            switch (productLine)
            {
                case ProductLine.FoodPreservation:
                    ret = ApplyFoodPreservationInterpretation(file);
                    break;
                default:
                    throw new MITException(
                        "S0 record interpretation is supported only for FoodPreservation");
            }

            return ret;
        }

        /// <summary>
        /// Layout is protection name, 0x2A, internal name, 0x00, then tag-length-value metadata;
        /// each part may be absent.
        /// </summary>
        private static Dictionary<string, object> ApplyFoodPreservationInterpretation(ISRecord file)
        {
            var result = new Dictionary<string, object>();
            byte[] name_protect = new byte[0];
            byte[] name_internal = new byte[0];
            byte[] metadata = new byte[0];

            // Only the first 0x2A and the first 0x00 count, so later occurrences stay inside the
            // section content.
            int separatorIndex1 = FindIndexOf(file.RecordS0, 0x2A);
            int separatorIndex2 = FindIndexOf(file.RecordS0, 0x00);

            // A separator at index 0 counts as absent, because the checks require an index greater
            // than zero.
            if (separatorIndex1 > 0 && separatorIndex2 > separatorIndex1)
            {
                // Both present
                name_protect = RetrieveSection(file.RecordS0, 0, separatorIndex1 - 1);
                name_internal = RetrieveSection(file.RecordS0, (separatorIndex1 + 1), (separatorIndex2 - 1));
                metadata = RetrieveSection(file.RecordS0, (separatorIndex2 + 1), (file.RecordS0.Length - 1));
            }
            else if (separatorIndex2 > 0)
            {
                // Protection name is missing
                name_internal = RetrieveSection(file.RecordS0, 0, (separatorIndex2 - 1));
                metadata = RetrieveSection(file.RecordS0, (separatorIndex2 + 1), (file.RecordS0.Length - 1));
            }
            else if (separatorIndex1 > 0)
            {
                // Internal name is missing
                name_protect = RetrieveSection(file.RecordS0, 0, (separatorIndex1 - 1));
                name_internal = RetrieveSection(file.RecordS0, (separatorIndex1 + 1), (file.RecordS0.Length - 1));
            }

            if (name_protect.Length > 0 || name_internal.Length > 0)
            {
                // This is an S0 record which should properly be interpreted
                result["ProductionName"] = ConvertToString(name_protect);
                result["InternalName"] = ConvertToString(name_internal);

                ByteConversion conversor = new ByteConversion(
                    file.AddressBigEndian ? Endiannes.BigEndian : Endiannes.LittleEndian);
                // Each metadata entry is a tag byte, a length byte and that many content bytes;
                // e.g. 01 04 aa bb cc dd sets DescriptorBlockAddress from 4 bytes.
                while (metadata.Length > 0)
                {
                    byte tag = metadata[0];
                    // A single trailing byte makes metadata[1] throw IndexOutOfRangeException.
                    byte len = metadata[1];
                    // When the length runs past the end, Take returns only the bytes that are
                    // left.
                    byte[] content = metadata.Skip(2).Take(len).ToArray();
                    // Tags other than 0x01 and 0x03 are skipped over without being stored.
                    switch (tag)
                    {
                        case 0x01:
                            // Byte order follows the record's address endianness.
                            result["DescriptorBlockAddress"] = (uint)conversor.GetNumber(content).Value;
                            break;
                        case 0x03:
                            result["TagMapStartAddress"] = (uint)conversor.GetNumber(content).Value;
                            break;
                    }

                    metadata = metadata.Skip(2 + len).ToArray();
                }
            }
            else
            {
                // This is another kind of header (e.g.: BB5310~A02!A02_0)
                // Product specific data are not interpretable
                result["ProductionName"] = null;
                result["InternalName"] = null;
                result["DescriptorBlockAddress"] = null; // optional
                result["TagMapStartAddress"] = null; // optional
            }

            return result;
        }

        private static byte[] RetrieveSection(byte[] items, int i, int j)
        {
            byte[] sect;
            // The bounds are inclusive, e.g. i 2 and j 4 copy 3 bytes; j equal to i - 1 gives an
            // empty array.
            int length = j - i + 1;
            sect = new byte[length];
            for (int k = 0; k < length; k++)
            {
                sect[k] = items[i + k];
            }

            return sect;
        }

        private static int FindIndexOf(byte[] items, byte item)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] == item)
                {
                    return i;
                }
            }

            return -1; // The item has not been found
        }

        /// <summary>
        /// The function takes a byte array, converts it into a string 
        /// using ASCII table and returns it as result.
        /// </summary>
        /// <param name="bytes">Byte array</param>
        /// <returns>A string which contain all bytes in ASCII format</returns>
        private static string ConvertToString(byte[] bytes)
        {
            if (bytes.Length == 0)
            {
                return string.Empty;
            }

            // Each byte maps straight to the char of the same code, so bytes above 0x7F become
            // Latin-1 characters and not ASCII.
            return new string(bytes.Select(c => (char)c).ToArray());
        }

        /// <summary>
        /// Copies from the input array elements from 0 to next byte (equal 0) with conditions
        /// </summary>
        /// <param name="condition">Copy condition</param>
        /// <param name="inputArray">Input array</param>
        /// <param name="startIndex">An index which data will be copied from</param>
        /// <param name="nextStartIndex">An index where copying is stopped</param>
        /// <returns></returns>
        private static byte[] TakeWhile(Func<byte, bool> condition, byte[] inputArray, int startIndex, ref int nextStartIndex)
        {
            var list = new List<byte>();
            int index;

            for (index = startIndex; index < inputArray.Length && condition(inputArray[index]); index++)
            {
                list.Add(inputArray[index]);
            }

            // The next index skips one byte past the stop point, meant to step over the
            // terminator.
            nextStartIndex = index + 1;

            return list.ToArray();
        }
    }
}
