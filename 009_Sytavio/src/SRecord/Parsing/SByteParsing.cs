/*
 * Converts a string of two-character hex pairs into bytes by table lookup, for
 * SParser.RetrieveInfo, which passes it everything after a record's two-character header. The
 * static constructor fills a dictionary once, before first use, mapping each pair to its byte
 * value. InterpretAsByteArray then walks the input two characters at a time. Any exception during
 * conversion, such as a pair missing from the table or a null input, becomes a null result, which
 * the parser reports as a contents error.
 */
using System;
using System.Collections.Generic;

namespace Sytavio.SRecord.Parsing {
    static class SByteParsing {
        #region Private Static Fields
        /// <summary>
        /// Keys are exactly two characters made of digits and uppercase A to F only. Lowercase
        /// pairs such as "ab" are absent, so a lookup on them throws KeyNotFoundException inside
        /// InterpretAsByteArray and the whole conversion yields null. The field is assigned once by
        /// the static constructor and is only read afterwards.
        /// </summary>
        static readonly Dictionary<string, byte> Mappings;
        #endregion


        #region Public Static Methods
        /// <summary>
        /// Returns one byte per pair of characters, or null on any exception. Example: "0A1F" gives
        /// 4 / 2 = 2 pairs and yields {0x0A, 0x1F}. An odd-length string has its last character
        /// dropped by the integer division, so "0A1" yields {0x0A} with no error. An empty string
        /// gives an empty array, while a null string throws on s.Length and comes back as null.
        /// </summary>
        public static byte[] InterpretAsByteArray(string s) {
            try {
                // The array is sized up front from the pair count, so its length is fixed here
                // even if later pairs fail.
                byte[] result = new byte[s.Length / 2];

                for (uint i = 0; i < s.Length / 2; i++) {
                    // Pair i starts at character 2 * i; with i = 2 the substring covers characters
                    // 4 and 5.
                    var startIdx = (int)i * 2;
                    var substring = s.Substring(startIdx, 2);
                    // The dictionary indexer throws for any pair not in the table, including
                    // lowercase hex, spaces and other non-hex characters, which ends the loop and
                    // lands in the catch below.
                    var interpretedByte = Mappings[substring];

                    result[i] = interpretedByte;
                }

                return result;
            }
            catch (Exception) {
                // No partial array is returned: a bad pair anywhere, even in the last position,
                // discards the bytes already converted.
                return null;
            }
        }
        #endregion


        #region Class Constructor
        /// <summary>
        /// Runs once before the first use of SByteParsing. Every key must be added only once:
        /// Dictionary.Add throws on a duplicate, which would fail type initialization, and after
        /// that every use of the class would throw TypeInitializationException.
        /// </summary>
        static SByteParsing() {
            var map = new Dictionary<string, byte>();

            // Each key maps to the byte whose hexadecimal spelling it is, from "00" to "FF", so
            // the finished table holds 256 entries.
            map.Add("00", 0x00);
            map.Add("01", 0x01);
            map.Add("02", 0x02);
            map.Add("03", 0x03);
            map.Add("04", 0x04);
            map.Add("05", 0x05);
            map.Add("06", 0x06);
            map.Add("07", 0x07);
            map.Add("08", 0x08);
            map.Add("09", 0x09);

            map.Add("0A", 0x0A);
            map.Add("0B", 0x0B);
            map.Add("0C", 0x0C);
            map.Add("0D", 0x0D);
            map.Add("0E", 0x0E);
            map.Add("0F", 0x0F);
            map.Add("10", 0x10);
            map.Add("11", 0x11);
            map.Add("12", 0x12);
            map.Add("13", 0x13);
            map.Add("14", 0x14);
            map.Add("15", 0x15);
            map.Add("16", 0x16);
            map.Add("17", 0x17);
            map.Add("18", 0x18);
            map.Add("19", 0x19);
            map.Add("1A", 0x1A);
            map.Add("1B", 0x1B);
            map.Add("1C", 0x1C);
            map.Add("1D", 0x1D);
            map.Add("1E", 0x1E);
            map.Add("1F", 0x1F);

            map.Add("20", 0x20);
            map.Add("21", 0x21);
            map.Add("22", 0x22);
            map.Add("23", 0x23);
            map.Add("24", 0x24);
            map.Add("25", 0x25);
            map.Add("26", 0x26);
            map.Add("27", 0x27);
            map.Add("28", 0x28);
            map.Add("29", 0x29);
            map.Add("2A", 0x2A);
            map.Add("2B", 0x2B);
            map.Add("2C", 0x2C);
            map.Add("2D", 0x2D);
            map.Add("2E", 0x2E);
            map.Add("2F", 0x2F);

            map.Add("30", 0x30);
            map.Add("31", 0x31);
            map.Add("32", 0x32);
            map.Add("33", 0x33);
            map.Add("34", 0x34);
            map.Add("35", 0x35);
            map.Add("36", 0x36);
            map.Add("37", 0x37);
            map.Add("38", 0x38);
            map.Add("39", 0x39);
            map.Add("3A", 0x3A);
            map.Add("3B", 0x3B);
            map.Add("3C", 0x3C);
            map.Add("3D", 0x3D);
            map.Add("3E", 0x3E);
            map.Add("3F", 0x3F);

            map.Add("40", 0x40);
            map.Add("41", 0x41);
            map.Add("42", 0x42);
            map.Add("43", 0x43);
            map.Add("44", 0x44);
            map.Add("45", 0x45);
            map.Add("46", 0x46);
            map.Add("47", 0x47);
            map.Add("48", 0x48);
            map.Add("49", 0x49);
            map.Add("4A", 0x4A);
            map.Add("4B", 0x4B);
            map.Add("4C", 0x4C);
            map.Add("4D", 0x4D);
            map.Add("4E", 0x4E);
            map.Add("4F", 0x4F);

            map.Add("50", 0x50);
            map.Add("51", 0x51);
            map.Add("52", 0x52);
            map.Add("53", 0x53);
            map.Add("54", 0x54);
            map.Add("55", 0x55);
            map.Add("56", 0x56);
            map.Add("57", 0x57);
            map.Add("58", 0x58);
            map.Add("59", 0x59);
            map.Add("5A", 0x5A);
            map.Add("5B", 0x5B);
            map.Add("5C", 0x5C);
            map.Add("5D", 0x5D);
            map.Add("5E", 0x5E);
            map.Add("5F", 0x5F);

            map.Add("60", 0x60);
            map.Add("61", 0x61);
            map.Add("62", 0x62);
            map.Add("63", 0x63);
            map.Add("64", 0x64);
            map.Add("65", 0x65);
            map.Add("66", 0x66);
            map.Add("67", 0x67);
            map.Add("68", 0x68);
            map.Add("69", 0x69);
            map.Add("6A", 0x6A);
            map.Add("6B", 0x6B);
            map.Add("6C", 0x6C);
            map.Add("6D", 0x6D);
            map.Add("6E", 0x6E);
            map.Add("6F", 0x6F);

            map.Add("70", 0x70);
            map.Add("71", 0x71);
            map.Add("72", 0x72);
            map.Add("73", 0x73);
            map.Add("74", 0x74);
            map.Add("75", 0x75);
            map.Add("76", 0x76);
            map.Add("77", 0x77);
            map.Add("78", 0x78);
            map.Add("79", 0x79);
            map.Add("7A", 0x7A);
            map.Add("7B", 0x7B);
            map.Add("7C", 0x7C);
            map.Add("7D", 0x7D);
            map.Add("7E", 0x7E);
            map.Add("7F", 0x7F);

            map.Add("80", 0x80);
            map.Add("81", 0x81);
            map.Add("82", 0x82);
            map.Add("83", 0x83);
            map.Add("84", 0x84);
            map.Add("85", 0x85);
            map.Add("86", 0x86);
            map.Add("87", 0x87);
            map.Add("88", 0x88);
            map.Add("89", 0x89);
            map.Add("8A", 0x8A);
            map.Add("8B", 0x8B);
            map.Add("8C", 0x8C);
            map.Add("8D", 0x8D);
            map.Add("8E", 0x8E);
            map.Add("8F", 0x8F);

            map.Add("90", 0x90);
            map.Add("91", 0x91);
            map.Add("92", 0x92);
            map.Add("93", 0x93);
            map.Add("94", 0x94);
            map.Add("95", 0x95);
            map.Add("96", 0x96);
            map.Add("97", 0x97);
            map.Add("98", 0x98);
            map.Add("99", 0x99);
            map.Add("9A", 0x9A);
            map.Add("9B", 0x9B);
            map.Add("9C", 0x9C);
            map.Add("9D", 0x9D);
            map.Add("9E", 0x9E);
            map.Add("9F", 0x9F);

            map.Add("A0", 0xA0);
            map.Add("A1", 0xA1);
            map.Add("A2", 0xA2);
            map.Add("A3", 0xA3);
            map.Add("A4", 0xA4);
            map.Add("A5", 0xA5);
            map.Add("A6", 0xA6);
            map.Add("A7", 0xA7);
            map.Add("A8", 0xA8);
            map.Add("A9", 0xA9);
            map.Add("AA", 0xAA);
            map.Add("AB", 0xAB);
            map.Add("AC", 0xAC);
            map.Add("AD", 0xAD);
            map.Add("AE", 0xAE);
            map.Add("AF", 0xAF);

            map.Add("B0", 0xB0);
            map.Add("B1", 0xB1);
            map.Add("B2", 0xB2);
            map.Add("B3", 0xB3);
            map.Add("B4", 0xB4);
            map.Add("B5", 0xB5);
            map.Add("B6", 0xB6);
            map.Add("B7", 0xB7);
            map.Add("B8", 0xB8);
            map.Add("B9", 0xB9);
            map.Add("BA", 0xBA);
            map.Add("BB", 0xBB);
            map.Add("BC", 0xBC);
            map.Add("BD", 0xBD);
            map.Add("BE", 0xBE);
            map.Add("BF", 0xBF);

            map.Add("C0", 0xC0);
            map.Add("C1", 0xC1);
            map.Add("C2", 0xC2);
            map.Add("C3", 0xC3);
            map.Add("C4", 0xC4);
            map.Add("C5", 0xC5);
            map.Add("C6", 0xC6);
            map.Add("C7", 0xC7);
            map.Add("C8", 0xC8);
            map.Add("C9", 0xC9);
            map.Add("CA", 0xCA);
            map.Add("CB", 0xCB);
            map.Add("CC", 0xCC);
            map.Add("CD", 0xCD);
            map.Add("CE", 0xCE);
            map.Add("CF", 0xCF);

            map.Add("D0", 0xD0);
            map.Add("D1", 0xD1);
            map.Add("D2", 0xD2);
            map.Add("D3", 0xD3);
            map.Add("D4", 0xD4);
            map.Add("D5", 0xD5);
            map.Add("D6", 0xD6);
            map.Add("D7", 0xD7);
            map.Add("D8", 0xD8);
            map.Add("D9", 0xD9);
            map.Add("DA", 0xDA);
            map.Add("DB", 0xDB);
            map.Add("DC", 0xDC);
            map.Add("DD", 0xDD);
            map.Add("DE", 0xDE);
            map.Add("DF", 0xDF);

            map.Add("E0", 0xE0);
            map.Add("E1", 0xE1);
            map.Add("E2", 0xE2);
            map.Add("E3", 0xE3);
            map.Add("E4", 0xE4);
            map.Add("E5", 0xE5);
            map.Add("E6", 0xE6);
            map.Add("E7", 0xE7);
            map.Add("E8", 0xE8);
            map.Add("E9", 0xE9);
            map.Add("EA", 0xEA);
            map.Add("EB", 0xEB);
            map.Add("EC", 0xEC);
            map.Add("ED", 0xED);
            map.Add("EE", 0xEE);
            map.Add("EF", 0xEF);

            map.Add("F0", 0xF0);
            map.Add("F1", 0xF1);
            map.Add("F2", 0xF2);
            map.Add("F3", 0xF3);
            map.Add("F4", 0xF4);
            map.Add("F5", 0xF5);
            map.Add("F6", 0xF6);
            map.Add("F7", 0xF7);
            map.Add("F8", 0xF8);
            map.Add("F9", 0xF9);
            map.Add("FA", 0xFA);
            map.Add("FB", 0xFB);
            map.Add("FC", 0xFC);
            map.Add("FD", 0xFD);
            map.Add("FE", 0xFE);
            map.Add("FF", 0xFF);

            // The field is assigned only after all entries are added, so it never holds a partly
            // filled table.
            Mappings = map;
        }
        #endregion
    }
}
