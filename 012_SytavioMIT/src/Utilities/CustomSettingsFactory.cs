/*
 * Builds a CustomSettingsDescriptor from an option string of the form "path;key=value;...". The
 * file at path is read, and its first bracketed header picks the settings type: "Interface" gives
 * SDF and any other header gives MicroProg. The key=value tokens are merged with that type's
 * defaults. The result is then validated and, for MicroProg, extended with the key=value lines of
 * the named map section. The static DefaultSettings table both supplies the defaults and lists the
 * only option keys MicroProg accepts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    internal class CustomSettingsFactory : ICustomSettingsFactory
    {
        private ILogger Logger
        {
            get;
            set;
        }

        private static readonly Dictionary<string, Dictionary<string, string>> DefaultSettings;

        #region Ctors

        static CustomSettingsFactory()
        {
            // Map defaults to null, so CheckConstraints can reject a MicroProg option string that
            // has no Map=.
            DefaultSettings = new Dictionary<string, Dictionary<string, string>>
            {
                {"SDF", new Dictionary<string, string>()},
                {"MicroProg",  new Dictionary<string, string>
                                   {
                                       {"Map", null},
                                       {"Type", "Internal"},
                                       {"PageModeWrite", "true"},
                                       {"BaudRate", "9600"}
                                   }
                }
            };
        }

        public CustomSettingsFactory(ILogger logger)
        {
            Logger = logger;
        }

        #endregion

        /// <summary>
        /// A file with no bracketed header gives a null settingsType, and DefaultSettings[null]
        /// then throws ArgumentNullException. Empty tokens, such as one from a trailing ';', are
        /// ignored. For example, "cfg.ini;Map=Main;BaudRate=19200" on a MicroProg file yields
        /// Map=Main, BaudRate=19200, Type=Internal and PageModeWrite=true.
        /// </summary>
        public CustomSettingsDescriptor Instantiate(string platform, string customOptions)
        {
            var arrayTokens = customOptions.Split(new[] { ';' });

            var path = arrayTokens[0];
            var contents = ReadContents(path);
            var settingsType = RetrieveType(contents);
            var settingsDictionary = RetrieveSettingsDictionary(settingsType, arrayTokens.Skip(1).ToArray());

            var result = new CustomSettingsDescriptor
            {
                Contents = contents,
                OriginalPath = Path.GetFullPath(path),
                SettingsType = settingsType,
                CustomSettings = settingsDictionary
            };

            CheckConstraints(result);
            // Runs after CheckConstraints, so map-section keys are not limited to the allowed
            // option names. Any map key that repeats an existing one, such as BaudRate, throws
            // MITException.
            AddLowLevelSettings(result);

            return result;
        }

        private void AddLowLevelSettings(CustomSettingsDescriptor descriptor)
        {
            if (descriptor.SettingsType == "MicroProg")
            {
                string map = descriptor.CustomSettings["Map"];
                if (!string.IsNullOrEmpty(map))
                {
                    var lines = descriptor.Contents.Split('\n');

                    IEnumerable<string> trimmedNotEmptyLines = from s in lines let s1 = s.Trim() where s1.Length > 0 where !s1.StartsWith(";") select s1;
                    // it's a trim'd line, non-empty, not a comment line.

                    IEnumerable<string> mapContent = trimmedNotEmptyLines
                                                         .SkipWhile(s => s != "[" + map + "]")
                                                         .Skip(1)
                                                         .TakeWhile(s => !s.StartsWith("["));

                    // Takes the lines after the "[map]" header up to the next line starting with
                    // '['. If the header is missing, the sequence is empty and nothing is added.
                    foreach (string s in mapContent)
                    {
                        SplitTokenAndAddSetting(descriptor.CustomSettings, s);
                    }
                }
            }
        }

        private static string ReadContents(string path)
        {
            if (!File.Exists(path))
            {
                throw new MITException("{0} is not a valid path (Failure while parsing CustomSettings)", path);
            }

            return File.ReadAllText(path).Trim();
        }

        private Dictionary<string, string> RetrieveSettingsDictionary(string settingsType, string[] tokens)
        {
            var result = new Dictionary<string, string>();
            foreach (var t in tokens)
            {
                if (t.Length > 0)
                {
                    SplitTokenAndAddSetting(result, t);
                }
            }

            // Defaults fill only keys the options did not set, so an explicit option overrides its
            // default.
            foreach (var d in DefaultSettings[settingsType])
            {
                if (!result.Keys.Contains(d.Key))
                {
                    result[d.Key] = d.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// A token without '=' leaves one element, and options[1] then throws
        /// IndexOutOfRangeException. Text after a second '=' is dropped, so "a=b=c" stores a=b.
        /// </summary>
        private static void SplitTokenAndAddSetting(Dictionary<string, string> result, string token)
        {
            var options = token.Split(new[] { '=' });
            var key = options[0].Trim();

            if (result.Keys.Contains(key))
            {
                throw new MITException("Trying to overwrite MicroProg setting \"{0}\". This is illegal!", key);
            }

            result[key] = options[1].Trim();
        }


        private static void CheckConstraints(CustomSettingsDescriptor setts)
        {
            if (setts.SettingsType == "MicroProg")
            {
                foreach (var kvp in setts.CustomSettings)
                {
                    if (!DefaultSettings[setts.SettingsType].Keys.Contains(kvp.Key))
                    {
                        throw new MITException("\"{0}\" is not an allowed option (Failure while parsing CustomSettings for MicroProg)", kvp.Key);
                    }
                }

                // Map is always present once defaults are merged, so this catches a missing or
                // empty Map= option.
                if (string.IsNullOrEmpty(setts.CustomSettings["Map"]))
                {
                    throw new MITException("a map must be specified with custom option \"Map=[MapName]\" (Failure while parsing CustomSettings for MicroProg)");
                }
            }
            else
            {
                // RetrieveType yields only SDF, MicroProg or null, and null fails earlier, so any
                // descriptor that is not MicroProg is SDF here.
                Trace.Assert(setts.SettingsType == "SDF");
                if (setts.CustomSettings.Keys.Any())
                {
                    throw new MITException("no custom option can be specified for SDF files (Failure while parsing CustomSettings)");
                }
            }
        }


        private string RetrieveType(string contents)
        {
            // Multiline makes ^ match at every line start, so the first bracketed line anywhere in
            // the file decides the type. The greedy capture runs to the last ']' on that line.
            var refex = new Regex(@"^\s*\[(.*)\]", RegexOptions.Multiline);
            var match = refex.Match(contents);
            if (match.Success)
            {
                string type = match.Groups[1].Value;
                switch (type)
                {
                    case "Interface":
                        return "SDF";

                    default:
                        return "MicroProg";
                }
            }

            // else:
            return null;
        }
    }
}
