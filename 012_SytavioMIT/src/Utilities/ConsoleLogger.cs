/*
 * Logger that keeps every accepted message in memory and, when enabled, also echoes it to the
 * console. A message is accepted when the logger's level is at or above the message's level, and
 * the overload without a level treats the message as Normal. Each stored item carries a timestamp
 * and a separator, "O" for Concise and "-" otherwise, which FormatIndent turns into a header.
 * GetContents returns all items formatted, one per line.
 */
using System;
using System.Collections;
using System.Text;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    [DefaultLogger()]
    public class ConsoleLogger : ILogger
    {
        public ConsoleLogger() : this(false, LogLevel.Normal)
        {
        }

        public ConsoleLogger(bool enable_console_output, LogLevel level)
        {
            logitems = new ArrayList();
            this.enable_console_output = enable_console_output;
            this.level = level;
        }

        public void Log(string formatStr, params object[] parameters)
        {
            if (this.level >= LogLevel.Normal)
            {
                LogContents(LogLevel.Normal, formatStr, parameters);
            }
        }

        public void Log(LogLevel level, string formatStr, params object[] parameters)
        {
            if (this.level >= level)
            {
                LogContents(level, formatStr, parameters);
            }
        }

        /// <summary>
        /// Stream packets are recorded only at Verbose, with DateTime.MinValue so no timestamp
        /// header is printed. They are written to the console whether or not console output is
        /// enabled.
        /// </summary>
        public void LogStreamPacket(IStreamPacket streamPacket)
        {
            if (this.level == LogLevel.Verbose)
            {
                LogItem item = new LogItem();
                item.timestamp = DateTime.MinValue;
                item.contents = FormatStreamPacketContents(streamPacket);
                logitems.Add(item);
                Console.WriteLine(FormatIndent(item));
            }
        }

        public String GetContents()
        {
            StringBuilder result = new StringBuilder();
            foreach (LogItem item in logitems)
            {
                result.Append(FormatIndent(item));
                result.Append(System.Environment.NewLine);
            }
            return result.ToString();
        }

        #region Helper methods
        private String FormatIndent(LogItem logitem)
        {
            String header = "";
            if (logitem.timestamp != DateTime.MinValue)
            {
                // With separator "-", 9:05:03.042 gives " 9:05:03:042 - ", with the hour padded to
                // width 2. Later lines of multi-line contents are indented by the header's length
                // so they line up under the text.
                header = String.Format("{0,2}:{1:00}:{2:00}:{3:000} " + logitem.separator + " ", logitem.timestamp.Hour, logitem.timestamp.Minute, logitem.timestamp.Second, logitem.timestamp.Millisecond);
            }
            String indent = new string(' ', header.Length);
            String contents = logitem.contents.Replace("\n", "\n" + indent);
            return header + contents;
        }

        private String FormatStreamPacketContents(IStreamPacket stream_packet)
        {
            byte[] data = stream_packet.Encoding;
            // A six-byte packet 01 02 03 04 05 06 prints as "01 | 0203 |   0405   06": the first
            // byte, the next two bytes, the middle bytes and the last byte.
            if (data.Length > 3)
            {
                return String.Format("{0:X2} | {1:X2}{2:X2} |   {3}   {4:X2}", data[0], data[1], data[2], StringRepresentation(data, 3, data.Length - 2), data[data.Length - 1]);
            }
            else
            {
                return StringRepresentation(data, 0, 2);
            }
        }

        /// <summary>
        /// Both indices are inclusive, so (3, 4) prints two bytes.
        /// </summary>
        private string StringRepresentation(byte[] contents, int start_idx, int end_idx)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = start_idx; i <= end_idx; i++)
            {
                builder.AppendFormat("{0:X2}", contents[i]);
            }
            return builder.ToString();
        }

        private void LogContents(LogLevel level, string format_str, params object[] parameters)
        {
            LogItem item;
            item.timestamp = DateTime.Now;

            if (level == LogLevel.Concise)
            {
                item.separator = "O";
            }
            else
            {
                item.separator = "-";
            }

            // Wrap returns its input unchanged, so the stored contents are exactly the formatted
            // message.
            item.contents = Wrap(String.Format(format_str, parameters));                      
            logitems.Add(item);
            if (enable_console_output)
            {
                Console.WriteLine(FormatIndent(item));
            }
        }

        private String Wrap(String contents)
        {
            return contents;
        }

        private struct LogItem
        {
            public DateTime timestamp;
            public String separator;
            public String contents;
        }
        #endregion

        #region Data members
        /// <summary>
        /// Holds boxed LogItem structs and only ever grows for the logger's lifetime, since nothing
        /// removes items.
        /// </summary>
        private ArrayList logitems;
        private bool enable_console_output;
        private LogLevel level;
        #endregion
    }
}
