/*
 * Parses one command-line string into switch flags and name=value settings when the object is
 * built. The constructor sets defaults, stores the text and then runs regular expressions over it.
 * A flag is true when its pattern occurs anywhere in the text. A value is the text after /name= up
 * to the next space, and the log path also accepts a double-quoted form. Absent arguments leave
 * false or an empty string.
 */
using System;
using System.Text.RegularExpressions;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    internal class CmdLine
    {
        public CmdLine(string commandLine)
        {
            Test = false;
            LogPath = string.Empty;
            ConnectionString = string.Empty;
            User = string.Empty;
            Password = string.Empty;
            Proxy = string.Empty;
            ProxyUser = string.Empty;
            ProxyPassword = string.Empty;
            WebLoadTestMode = false;

            // Must be stored before the extraction calls, which all read CommandLine; a null
            // string would make Regex.Match throw.
            CommandLine = commandLine;

            Test = ExtractBoolArgument(@"\/test");
            DisableUpdate = ExtractBoolArgument(@"\/disableupdate");
            WebLoadTestMode = ExtractBoolArgument(@"\/webloadtest");
            IncrementalUpdate = ExtractBoolArgument(@"\/incrementalupdate");

            ConnectionString = ExtractStandardArgument("connection");
            User = ExtractStandardArgument("user");
            Password = ExtractStandardArgument("password");
            Proxy = ExtractStandardArgument("proxy");
            ProxyUser = ExtractStandardArgument("proxyuser");
            ProxyPassword = ExtractStandardArgument("proxypassword");

            ExtractLogPath();
        }

        // Flags -------------
        public bool Test { get; set; }
        public bool WebLoadTestMode { get; set; }
        public bool DisableUpdate { get; set; }
        public bool IncrementalUpdate { get; set; }
        // ---------------------

        // Values passed on command line -----------
        public string ProxyPassword { get; set; }
        public string ProxyUser { get; set; }
        public string Proxy { get; set; }
        public string Password { get; set; }
        public string User { get; set; }
        public string ConnectionString { get; set; }
        public string LogPath { get; set; }
        // ---------------------------

        private string CommandLine { get; set; }

        /// <summary>
        /// Only the first match counts, and the value stops at the first space, so /user=ab cd
        /// yields ab; /user= with nothing after it yields an empty string, the same as an absent
        /// argument.
        /// </summary>
        private string ExtractStandardArgument(string argument)
        {
            string pattern1 = @"/" + argument + "=([^ ]*)";
            Regex regex1 = new Regex(pattern1);

            Match m1 = regex1.Match(CommandLine);
            if (m1.Success)
            {
                return m1.Groups[1].ToString();
            }

            return string.Empty;
        }

        private void ExtractLogPath()
        {
            // Group 3 holds the text inside the quotes and group 4 an unquoted run without spaces,
            // so /logpath="C:\My Logs" gives C:\My Logs; empty quotes leave both groups empty and
            // LogPath stays empty.
            string logpathpattern = @"/logpath=((""([^""]*)"")|([^ ]*))";
            Regex logpathRegex = new Regex(logpathpattern);
            Match m = logpathRegex.Match(CommandLine);
            if (m.Success)
            {
                if (m.Groups[3].ToString() != string.Empty)
                {
                    LogPath = m.Groups[3].ToString();
                }
                else
                {
                    LogPath = m.Groups[4].ToString();
                }
            }
        }

        /// <summary>
        /// The pattern is matched anywhere in the line with no word boundary, and callers escape
        /// the slash themselves.
        /// </summary>
        private bool ExtractBoolArgument(string pattern)
        {
            Regex regex = new Regex(pattern);
            Match m = regex.Match(CommandLine);
            return m.Success;
        }
    }
}
