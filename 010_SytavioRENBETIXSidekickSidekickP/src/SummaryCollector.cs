/*
 * Gathers titled text sections in memory and writes them to one file, each title framed by dashed
 * lines. The store is static, so all instances share it and each new collector clears what earlier
 * ones added.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class SummaryCollector
    {
        static readonly string SectionFormat = Environment.NewLine + "--------------------------------------------------------------------------------" + Environment.NewLine + "{0}" + Environment.NewLine + "--------------------------------------------------------------------------------" + Environment.NewLine + Environment.NewLine;
        private static Dictionary<string, string> Sections { get; set; }

        public SummaryCollector()
        {
            Sections = new Dictionary<string, string>();
        }

        public void AddSection(string title, string content)
        {
            string realTitle = title;

            // A repeated title gets underscores appended until it is unique: adding "Log" three
            // times stores "Log", "Log_" and "Log__".
            while (Sections.ContainsKey(realTitle))
            {
                realTitle = realTitle + "_";
            }

            Sections[realTitle] = content;
        }

        public void Write(string filePath)
        {
            // The false argument truncates any existing file rather than appending to it.
            using (StreamWriter sw = new StreamWriter(filePath, false))
            {
                foreach (KeyValuePair<string, string> kv in Sections)
                {
                    sw.Write(string.Format(SectionFormat, kv.Key));
                    sw.Write(kv.Value);
                }
            }
        }
    }
}
