/*
 * Holds descriptive information about a settings platform and renders it as aligned text. ToString
 * prints each property on its own line as a header padded to 15 characters followed by its value.
 * Null or empty strings print as N/A, and arrays go through PrettyPrinter.PrintArray. Values
 * longer than LineLength move below the header and are word-wrapped into indented lines by
 * SplitInLines.
 */
using System;
using System.Text;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using System.Globalization;

namespace Sytavio.MIT.Utilities
{
    public class SettingsInfo : ISettingsInfo
    {
        /// <summary>
        /// Longest value printed beside its header; SplitInLines also uses it as the wrap width.
        /// </summary>
        private const int LineLength = 90;

        public string McuVendor { get; set; }
        public string McuFamily { get; set; }
        public string Comments { get; set; }
        public string[] BoardExamples { get; set; }
        public ProductLine[] ProductLines { get; set; }
        public string EraseWarning { get; set; }
        public bool MustBeCloned { get; set; }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(PrintSimpleProperty("McuVendor", McuVendor));
            stringBuilder.AppendLine(PrintSimpleProperty("McuFamily", McuFamily));
            stringBuilder.AppendLine(PrintSimpleProperty("BoardExamples", PrintSimpleArray(BoardExamples)));
            stringBuilder.AppendLine(PrintSimpleProperty("ProductLines", PrintSimpleArray(this.ProductLines)));
            // Invariant culture makes this print True or False on every machine.
            stringBuilder.AppendLine(PrintSimpleProperty("MustBeCloned", this.MustBeCloned.ToString(CultureInfo.InvariantCulture)));
            stringBuilder.AppendLine(PrintSimpleProperty("EraseWarning", EraseWarning));
            stringBuilder.AppendLine(PrintSimpleProperty("Comments", Comments));
            return stringBuilder.ToString();
        }

        private static string PrintSimpleArray(Array array)
        {
            // A null array prints as [], the same as an empty one.
            if (array == null) 
                return PrettyPrinter.PrintArray(new Object[0]);
            return PrettyPrinter.PrintArray(array);
        }

        private static string PrintSimpleProperty(string header, string s)
        {
            string propertyHeader = header + ":";
            // Pads header plus colon to 15 characters: McuVendor: is 10 long and gets 5 spaces,
            // while BoardExamples: is 14 long and gets 1. A header of 16 or more characters gives
            // a negative count, and the string constructor then throws
            // ArgumentOutOfRangeException.
            string spacerAfterHeader = new string(' ', 15 - propertyHeader.Length);
            string value = string.IsNullOrEmpty(s) ? "N/A" : s;
            // A value of exactly 90 characters stays on the header line; one of 91 moves below it.
            if (value.Length <= LineLength)
                return propertyHeader + spacerAfterHeader + value;
            return propertyHeader + spacerAfterHeader + Environment.NewLine + SplitInLines(value);
        }

        private static string SplitInLines(string representation)
        {
            var truncatedString = new StringBuilder();
            // Splits only on the newline character, so a carriage return from Environment.NewLine
            // stays attached to the last word of a line.
            string[] splittedString = representation.Split(new[] {'\n'});
            foreach (var line in splittedString)
            {
                // Blank or whitespace-only lines become empty output lines, which keeps paragraph
                // breaks.
                if (string.IsNullOrEmpty(line.Trim()))
                {
                    truncatedString.AppendLine();
                    continue;
                }
                string[] splitedLine = line.Split(new[] {' '});
                string currentLine = string.Empty;
                foreach (var word in splitedLine)
                {
                    // The trailing space already in currentLine is counted but not the one added
                    // next, so a line can reach 91 characters. A word longer than 90 arriving on
                    // an empty line first emits a line holding only the indent.
                    if (currentLine.Length + word.Length > LineLength)
                    {
                        truncatedString.AppendLine("    " + currentLine);
                        // Every output line keeps a trailing space after its last word.
                        currentLine = word + " ";
                    }
                    else
                    {
                        currentLine = currentLine + word + " ";
                    }
                }
                // Flushes the last partial line with the same four-space indent.
                if (!string.IsNullOrEmpty(currentLine))
                    truncatedString.AppendLine("    " + currentLine);
            }
            return truncatedString.ToString();
        }
    }
}
