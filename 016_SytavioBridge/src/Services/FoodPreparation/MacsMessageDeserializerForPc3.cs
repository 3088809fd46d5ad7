/*
 * Decodes a hex text dump into a MacsMessageDescr. Spaces are removed, and only a string of
 * exactly 36 hex digits (18 bytes) is decoded; anything else gives null. SplitInParts lazily cuts
 * the string into fixed-width chunks for the byte parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.Bridge.Interfaces.FoodPreparation;

namespace Sytavio.Bridge.Services.FoodPreparation
{
    internal static class StringExtensions
    {
        public static IEnumerable<string> SplitInParts(this string s, int partLength)
        {
            if (s == null)
                throw new ArgumentNullException("s");
            if (partLength <= 0)
                throw new ArgumentException("Part length has to be positive.", "partLength");

            // The last chunk may be shorter: 'abcde' with length 2 yields 'ab', 'cd', 'e'. As this
            // is an iterator, the argument checks run only when enumeration starts.
            for (var i = 0; i < s.Length; i += partLength)
            {
                yield return s.Substring(i, Math.Min(partLength, s.Length - i));
            }
        }
    }

    internal class MacsMessageDeserializerForPc3 : IMacsMessageDeserializerForPc3
    {
        public MacsMessageDescr Deserialize(string contents)
        {
            MacsMessageDescr result = null;
            // Only ' ' is removed, so tabs or other separators change the length and give null.
            var nospace = contents.Replace(" ", "");
            if (nospace.Length == 36)
            {
                // Digits 0-1 are skipped, 2-3 give Destination, 4-5 give Source, and the remaining
                // 30 digits form a 15-byte Body. Non-hex text throws FormatException.
                result = new MacsMessageDescr
                             {
                                 Destination = Byte.Parse(nospace.Substring(2, 2), System.Globalization.NumberStyles.HexNumber),
                                 Source = Byte.Parse(nospace.Substring(4, 2), System.Globalization.NumberStyles.HexNumber),
                                 Body = nospace.Substring(6)
                                 .SplitInParts(2)
                                 .Select(p => Byte.Parse(p, System.Globalization.NumberStyles.HexNumber)).ToArray()
                             };
            }

            return result;
        }
	}
}
