/*
 * Reads a key=value text file into a dictionary in one pass. Lines without '=' are skipped, and
 * there is no section handling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PellaTix
{
    class INIFile
    {
        string _path;

        public INIFile(string path)
        {
            _path = path;
        }

        public Dictionary<string, string> GetAllValues()
        {
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            // The file is opened only when GetAllValues is called, so it must exist then, not at
            // construction.
            using (StreamReader reader = new StreamReader(_path))
            {
                var line = "";
                while (!reader.EndOfStream)
                {
                    line = reader.ReadLine() ?? "";

                    if(line.Contains("="))
                    {
                        // All tabs and spaces are removed from the key, so " Port Num = 80" gives
                        // key "PortNum" and value "80".
                        var key = line.Split('=')[0].Replace("\t", string.Empty).Replace(" ", "");
                        // Only the text between the first and second '=' is kept, so "a=b=c" gives
                        // value "b".
                        string value = line.Split('=')[1];
                        // Add throws on a repeated key, so a key that appears twice fails the
                        // whole read.
                        keyValuePairs.Add(key, value.Trim());
                    }
                }
            }

            return keyValuePairs;
        }
    }
}
