/*
 * Loads INI-style text from a file path or a byte buffer into a table of sections, each a
 * Hashtable mapping entry names to string values, and answers typed lookups against it. Both
 * constructors open a reader that detects the encoding from a byte order mark, run Parse once,
 * then close the streams. Parse also copies two free-text blocks, delimited by <FLASH_LOADER> and
 * <MIT> tag lines, verbatim into their own properties. The typed readers all go through
 * ReadSTRINGIniEntry, so a missing or empty entry falls back to the default before conversion.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Sytavio.Bridge.ServiceData
{
    public class IniFile : IIniFile
    {
        /// <summary>
        /// Maps section name to a Hashtable of entries. Hashtable keys compare case-sensitively, so
        /// the Read methods and IniEntryExists need the exact case, while GetSection and
        /// GetSubsections compare upper-cased names.
        /// </summary>
        private Hashtable Keys;
        private string flashLoaderProgram;
        private string mitDllSerialization;

        public string FlashLoaderProgram
        {
            get { return this.flashLoaderProgram; }
        }

        public string MitDllSerialization
        {
            get { return this.mitDllSerialization; }
        }

        public IniFile(string iniFilePath)
        {
            FileStream fs = new FileStream(iniFilePath, FileMode.Open, FileAccess.Read);
            // Passing true enables byte order mark detection, so files with a UTF-8 or UTF-16 mark
            // are decoded accordingly.
            StreamReader sr = new StreamReader(fs, true);
            Keys = new Hashtable();
            Parse(sr);
            sr.Close();
            fs.Close();
        } // IniFile

        public IniFile(byte[] buffer)
        {
            // Wraps the caller's buffer as a read-only stream.
            MemoryStream ms = new MemoryStream(buffer, false);

            StreamReader sr = new StreamReader(ms, true);

            Keys = new Hashtable();

            Parse(sr);
            sr.Close();
            ms.Close();
        } // IniFile

        private void AddKey(string NewKey)
        {
            Hashtable NewSec = new Hashtable();

            // Indexer assignment would replace an existing section, so Parse checks ContainsKey
            // before calling this.
            Keys[NewKey] = NewSec;
        } // AddKey

        private void Parse(StreamReader sr)
        {
            // Stays null until the first section header; an entry before any header raises an
            // exception.
            Hashtable CurSec = null;

            string line;

            while ((line = sr.ReadLine()) != null)
            {
                int start = 0;

                // Skips leading whitespace. A blank line, or one whose first non-blank character
                // is ';', is a comment.
                while (line.Length > start && Char.IsWhiteSpace(line, start))
                    start++;

                if (line.Length <= start || line[start] == ';')
                    continue;

                // Tag lines must match the whole line, ignoring case only. An indented tag is not
                // recognised and falls to the entry branch, where it fails for lack of '='.
                if (String.Compare(line, "<FLASH_LOADER>", true) == 0)
                {
                    StringBuilder sb = new StringBuilder();

                    // Inner lines are copied verbatim, including blank and ';' lines, each ending
                    // in Environment.NewLine.
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (String.Compare(line, "</FLASH_LOADER>", true) == 0)
                            break;

                        sb.Append(line + Environment.NewLine);
                    }

                    // line is null here only if input ended before the closing tag.
                    if (line == null)
                        throw new IniFileException("Unexpected end of file inside a <FLASH_LOADER> section in INI file.");

                    // A later block of the same kind replaces the earlier text.
                    this.flashLoaderProgram = sb.ToString();
                }
                else if (String.Compare(line, "<MIT>", true) == 0)
                {
                    StringBuilder sb = new StringBuilder();

                    while ((line = sr.ReadLine()) != null)
                    {
                        if (String.Compare(line, "</MIT>", true) == 0)
                            break;

                        sb.Append(line + Environment.NewLine);
                    }

                    if (line == null)
                        throw new IniFileException("Unexpected end of file inside a <MIT> section in INI file.");

                    this.mitDllSerialization = sb.ToString();
                }
                else if (line[start] == '[')
                {
                    // For '  [Main] ; note', start is 2 and end is 7, so the name is Substring(3,
                    // 4), which gives 'Main'. Surrounding spaces inside the brackets are trimmed.
                    int end = line.IndexOf(']', start);

                    if (end == -1)
                        throw new IniFileException("Section name not delimited in INI file.");

                    string NewKey = line.Substring(start + 1, end - start - 1).Trim();

                    // A repeated header reopens the existing table, so entries from both
                    // occurrences merge into one section.
                    if (!Keys.ContainsKey(NewKey))
                        AddKey(NewKey);

                    CurSec = (Hashtable)Keys[NewKey];

                    while ((line.Length > ++end) && Char.IsWhiteSpace(line, end)) ;

                    // After the loop, end points past ']' and any whitespace; only a ';' comment
                    // may follow the header.
                    if ((line.Length > end) && (line[end] != ';'))
                        throw new IniFileException("Text present after a key name in INI file.");
                }
                else
                {
                    // Only the first '=' splits name from value, so a value may itself contain
                    // '='.
                    int end = line.IndexOf('=', start);

                    if (end == -1)
                        throw new IniFileException("Entry name not delimited in INI file.");

                    string Entry = line.Substring(start, end - start).Trim();
                    string Value;

                    // start is reused to hold the first ';' after '=', which cuts off an inline
                    // comment, so a value can never contain ';'. For 'Port = 3 ; com' the value is
                    // '3'.
                    if ((start = line.IndexOf(';', end + 1)) != -1)
                        Value = line.Substring(end + 1, start - end - 1).Trim();
                    else
                        Value = line.Substring(end + 1).Trim();

                    // A repeated entry in one section overwrites the earlier one, so the last
                    // occurrence wins.
                    if (CurSec != null)
                        CurSec[Entry] = Value;
                    else
                        throw new IniFileException("Value name outside a section INI file.");
                }
            }
        } // Parse

        public string ReadSTRINGIniEntry(string Section, string Entry, string sDefValue)
        {
            // The Hashtable indexer yields null for an unknown section instead of throwing.
            Hashtable SubKeys = (Hashtable)Keys[Section];

            if (SubKeys != null && SubKeys.ContainsKey(Entry))
            {
                string returns = (string)SubKeys[Entry];

                // An entry present with empty text is treated like a missing one and yields the
                // default.
                if (returns == null || returns.Length == 0)
                {
                    returns = sDefValue;
                }

                return returns;
            }
            else
                return sDefValue;
        } // ReadSTRINGIniEntry

        /// <summary>
        /// Uses the same rule as ReadSTRINGIniEntry: an entry with an empty value reports false.
        /// </summary>
        public bool IniEntryExists(string Section, string Entry)
        {
            Hashtable SubKeys = (Hashtable)Keys[Section];

            if (SubKeys != null && SubKeys.Contains(Entry))
            {
                string returns = (string)SubKeys[Entry];

                if (returns == null || returns.Length == 0)
                    return false;

                return true;
            }
            else
                return false;
        } // EntryExists

        
        public UInt32 ReadUINT32IniEntry(string Section, string Entry, UInt32 ui32DefValue, bool bHexVal)
        {
            string sValue;
            UInt32 ui32IniVal;
            
            // The default is formatted in the radix it is parsed back in, so a missing entry
            // round-trips; default 255 in hex becomes 'ff', which parses back to 255. Malformed or
            // out-of-range text makes Convert throw.
            if (bHexVal == true)
            {
                sValue = ReadSTRINGIniEntry(Section, Entry, Convert.ToString(ui32DefValue, 16));
                ui32IniVal = Convert.ToUInt32(sValue, 16);
            }
            else
            {
                sValue = ReadSTRINGIniEntry(Section, Entry, Convert.ToString(ui32DefValue, 10));
                ui32IniVal = Convert.ToUInt32(sValue);
            }
            
            return ui32IniVal;            
        } // ReadUINT32IniEntry

        public bool ReadBOOLIniEntry(string Section, string Entry, bool bDefValue)
        {
            string sDefValue;

            // Accepts 'true' or 'false' in any case, otherwise any integer, where nonzero means
            // true; '2' gives true. Other text makes Convert.ToInt32 throw FormatException.
            if (bDefValue)
                sDefValue = "1";
            else
                sDefValue = "0";

            string str = ReadSTRINGIniEntry(Section, Entry, sDefValue);

            if (str.ToLowerInvariant() == "true")
                return true;
            if (str.ToLowerInvariant() == "false")
                return false;
            int iVal = Convert.ToInt32(str);
            if (iVal == 0)
                return false;
            else
                return true;
        } // ReadBOOLIniEntry

        public UInt16 ReadUINT16IniEntry(string Section, string Entry, UInt16 ui16DefValue, bool bHexVal)
        {
            string sValue;
            UInt16 ui16IniVal;
            
            // Uses the same radix round-trip as ReadUINT32IniEntry; values above 65535 throw
            // OverflowException.
            if (bHexVal == true)
            {
                sValue = ReadSTRINGIniEntry(Section, Entry, Convert.ToString(ui16DefValue, 16));
                ui16IniVal = Convert.ToUInt16(sValue, 16);
            }
            else
            {
                sValue = ReadSTRINGIniEntry(Section, Entry, Convert.ToString(ui16DefValue, 10));
                ui16IniVal = Convert.ToUInt16(sValue);
            }

            return ui16IniVal;
        } // ReadUINT16IniEntry

        public Dictionary<string, string> GetSection(string section_name)
        {
            //first get the right section
            Dictionary<string, string> section = null;

            // Returns a new Dictionary copied from the first section whose name matches
            // case-insensitively, or null if none matches. Editing the result does not change the
            // parsed data.
            foreach (var sectionName in Keys.Keys)
            {
                if (((string)sectionName).ToUpperInvariant() != section_name.ToUpperInvariant()) continue;
                section = new Dictionary<string, string>();
                var table = Keys[sectionName] as Hashtable;
                foreach (var item in table.Keys)
                {
                    section[(string)item] = table[item] as string;
                }
                break;
            }

            return section;
        }

        public Hashtable GetSubsections(string section_name)
        {
            var ret = new Hashtable();

            foreach (var sectionName in Keys.Keys)
            {
                // Matches names of the form '<name>.<suffix>' case-insensitively: 'Motor' matches
                // 'MOTOR.A' but neither 'Motor' itself nor 'MotorX'. The returned Hashtable holds
                // the same inner section tables, not copies.
                if (((string)sectionName).ToUpperInvariant().StartsWith(section_name.ToUpperInvariant() + ".") == false)
                        continue;
                ret.Add(sectionName, Keys[sectionName]);
            }

            return ret;
        }
    } // IniFile
}
