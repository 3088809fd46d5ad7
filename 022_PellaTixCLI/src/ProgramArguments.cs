/*
 * Turns command-line tokens of the form -name=value into a ProgramArguments object, checking each
 * value as it is read. Each token is tested against every known prefix, tokens that match none are
 * ignored, and a repeated option overwrites the earlier value. The configuration file is loaded
 * during parsing through EcfgFileInterpreter. Any exception raised inside the loop, including file
 * errors, is rethrown as ArgException, so Main shows the help text.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;

namespace PellaTix.CLI
{
    class ProgramArguments
    {
        /// <summary>
        /// Loaded from the -ecfgfile file and non-null once Parse returns; PellaTixManager later
        /// changes it for the COM port and password overrides.
        /// </summary>
        public EngineConfiguration Ecfg { get; private set; }

        public string Elc { get; private set; }

        public string MacAddress { get; private set; }
         
        public string Pnc { get; private set; }

        public string Sn { get; private set; }

        public string HardwareAnc { get; private set; }

        /// <summary>
        /// Zero when -com is absent; PellaTixManager treats zero as no override.
        /// </summary>
        public int ComPort { get; private set; }

        public string MinotiaPassword { get; private set; }

        /// <summary>
        /// Parses the specified arguments.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <exception cref="ArgException">Thrown when specified arguments are invalid.</exception>
        /// <returns>ProgramArgument class, which contains all parse arguments.</returns>
        public static ProgramArguments Parse(string[] args)
        {
            // A null or empty array fails before any option is read, and Main answers it with the
            // help text.
            if ((args == null) || (args.Length == 0))
            {
                throw new ArgException("Invalid application arguments.");
            }

            int processedArgs = 0;
            ProgramArguments programArguments = new ProgramArguments();

            try
            {
                // Options may appear in any order, and no prefix starts another, so each token
                // matches at most one branch.
                for (int i = 0; i < args.Length; i++)
                {
                    string curArg = args[i];
                    
                    if (curArg.StartsWith("-ecfgfile="))
                    {
                        programArguments.Ecfg = ParseFilePath(curArg, "-ecfgfile=");
                        // Only -ecfgfile, -macaddress, -hwanc, -com and -pnc add to processedArgs;
                        // -elc, -sn and -niurootpsw never count.
                        processedArgs++;
                    }

                    if (curArg.StartsWith("-macaddress="))
                    {
                        programArguments.MacAddress = ParseMacAddress(curArg, "-macaddress=");
                        processedArgs++;
                    }

                    if (curArg.StartsWith("-hwanc="))
                    {
                        programArguments.HardwareAnc = ParseHardwareAnc(curArg, "-hwanc=");
                        processedArgs++;
                    }

                    if (curArg.StartsWith("-com="))
                    {
                        programArguments.ComPort = ParseComPort(curArg, "-com=");
                        processedArgs++;
                    }

                    if (curArg.StartsWith("-pnc="))
                    {
                        programArguments.Pnc = ParsePnc(curArg, "-pnc=");
                        processedArgs++;
                    }

                    if (curArg.StartsWith("-elc="))
                    {
                        programArguments.Elc = ParseElc(curArg, "-elc=");
                    }

                    if (curArg.StartsWith("-sn="))
                    {
                        programArguments.Sn = ParseSn(curArg, "-sn=");
                    }

                    if (curArg.StartsWith("-niurootpsw="))
                    {
                        programArguments.MinotiaPassword = ParseNiuxRootPsw(curArg, "-niurootpsw=");
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, so the type of the original exception, such as a
                // missing-file error, is not passed on.
                throw new ArgException(ex.Message);
            }

            // The check counts occurrences and not distinct options, so at least four counted
            // options must appear, and the configuration file option is always required.
            if (processedArgs < 4 || programArguments.Ecfg == null)
            {
                throw new ArgException("Not all mandatory options have been specified.");
            }

            return programArguments;
        }

        private static int ParseComPort(string text, string argPattern)
        {
            return ParseIntValue(text, argPattern);
        }

        private static int ParseIntValue(string arg, string argPattern)
        {
            int value;

            // TryParse uses the current culture; '-com=18' gives 18, while '-com=' or '-com=x'
            // throws ArgException naming the prefix.
            if (!Int32.TryParse(arg.Substring(argPattern.Length), out value))
            {
                throw new ArgException(String.Format(CultureInfo.CurrentCulture, "It is not possible to detect the value for '{0}' argument.", argPattern));
            }
            
            return value;
        }

        private static string ParseSn(string arg, string argPattern)
        {
            var textValue = arg.Substring(argPattern.Length);

            // An empty value, as in '-sn=', is rejected; any other text is returned unchanged.
            if (String.IsNullOrEmpty(textValue))
            {
                throw new ArgException(String.Format(CultureInfo.CurrentCulture, "Invalid sn ('{0}').", arg));
            }

            return textValue;
        }
        private static string ParseNiuxRootPsw(string arg, string argPattern)
        {
            // Any value is accepted, including empty; PellaTixManager ignores an empty password.
            var value = arg.Substring(argPattern.Length);

            return value;
        }

        private static string ParseElc(string arg, string argPattern)
        {
            var textValue = arg.Substring(argPattern.Length);

            if (String.IsNullOrEmpty(textValue))
            {
                throw new ArgException(String.Format(CultureInfo.CurrentCulture, "Invalid elc ('{0}').", arg));
            }

            return textValue;
        }

        private static string ParsePnc(string arg, string argPattern)
        {
            var textValue = arg.Substring(argPattern.Length);

            if (String.IsNullOrEmpty(textValue))
            {
                throw new ArgException(String.Format(CultureInfo.CurrentCulture, "Invalid pnc ('{0}').", arg));
            }

            return textValue;
        }

        private static EngineConfiguration ParseFilePath(string arg, string argPattern)
        {
            EngineConfiguration engineConfig = new EngineConfiguration();
            string text = arg.Substring(argPattern.Length);

            // Characters the platform forbids in paths are rejected here with their own message.
            if (text.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
            {
                throw new ArgException("Path contains invalid characters");
            }

            var configurationFile = new System.IO.FileInfo(text);
            // Reading Length throws FileNotFoundException when the file does not exist, so a
            // missing file fails here and Parse reports it as an argument error.
            var length = configurationFile.Length;
            var isReadOnly = configurationFile.IsReadOnly;

            if (!String.IsNullOrEmpty("ecfg"))
            {
                // The extension is compared without regard to case, so 'cfg.ECFG' is accepted and
                // 'cfg.txt' throws.
                if (System.IO.Path.GetExtension(configurationFile.FullName).Equals(".ecfg", StringComparison.InvariantCultureIgnoreCase))
                {
                    engineConfig = EcfgFileInterpreter.CreateFromFile(configurationFile.FullName);
                }
                else
                {
                    throw new ArgException("invalid file extension");
                }
            }

            return engineConfig;
        }

        private static string ParseMacAddress(string arg, string argPattern)
        {
            string textMac = arg.Substring(argPattern.Length);

            // Separators are stripped before the check: '78:45:61:92:4b:a6' becomes
            // '784561924ba6'.
            textMac = textMac.Replace(":", "").Replace("-", ""); // Remove gap (:) 

            Regex re = new Regex("[0-9A-Fa-f]{12}");
            string match = re.Match(textMac).Value;            

            // The length test makes the 12-hex-digit match cover the whole string; letter case is
            // returned as typed.
            if (textMac.Count() != 12 || String.IsNullOrEmpty(match))
            {
                throw new ArgException(String.Format(CultureInfo.CurrentCulture, "Invalid MacAddress ('{0}').", arg));
            }

            return textMac;
        }

        private static string ParseHardwareAnc(string arg, string argPattern)
        {
            var textHardwareAnc = arg.Substring(argPattern.Length);

            // The pattern is A, eight digits and one uppercase letter, 10 characters in all, so
            // with the length check the match must span the whole value, as in 'A03418402B'.
            Regex re = new Regex("A[0-9]{8}[A-Z]{1}");
            string textValue = re.Match(textHardwareAnc).Value;

            if (textHardwareAnc.Count() != 10 || String.IsNullOrEmpty(textValue))
            {
                throw new ArgException(String.Format(CultureInfo.CurrentCulture, "Invalid HardwareAnc ('{0}'). <hardware version (variant) of the MINOTIA X (with revision)>", arg));
            }

            return textHardwareAnc;
        }
    }
}
