using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Specialized;

using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Arguments
{
    internal class Arguments : IArguments
    {
        private StringDictionary Parameters;
        public Arguments(string[] Args)
        {
            Parameters = new StringDictionary();
            // Splits off a leading "-", "--" or "/" and the first "=" or ":"; the Split limit of 3
            // keeps later ':' in the value.
            Regex Spliter = new Regex(@"^-{1,2}|^/|=|:",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            Regex RemoveQuotes = new Regex(@"^['""]?(.*?)['""]?$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string Parameter = null;
            string[] Parts;

            // Valid Parameters forms: 
            // {-,/,--}param{ ,=,:}((",')value(",'))
            // Examples: 
            // -param1 value1 --param2 /param3:"Test-:-work" 
            //   /param4=happy -param5 '--=nice=--'
            foreach (string Txt in Args)
            {
                // Look for new parameters (-,/ or --) and a possible enclosed value (=,:) 
                Parts = Spliter.Split(Txt, 3);

                // Length 1 is a bare value, 2 is a name alone, and 3 is a name with an inline
                // value.
                switch (Parts.Length)
                {
                    // Found a value (for the last parameter found (space separator))
                    case 1:
                        if (Parameter != null)
                        {
                            // Only the first value of a repeated parameter is kept.
                            if (!Parameters.ContainsKey(Parameter))
                            {
                                Parts[0] = RemoveQuotes.Replace(Parts[0], "$1");
                                Parameters.Add(Parameter, Parts[0]);
                            }
                            Parameter = null;
                        }
                        // else Error: no parameter waiting for a value (skipped)
                        break;

                    // Found just a parameter 
                    case 2:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null)
                        {
                            // A name followed by another name is a flag and becomes "true".
                            if (!Parameters.ContainsKey(Parameter)) Parameters.Add(Parameter, "true");
                        }
                        Parameter = Parts[1];
                        break;

                    // Parameter with enclosed value 
                    case 3:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter)) Parameters.Add(Parameter, "true");
                        }

                        Parameter = Parts[1];
                        // Remove possible enclosing characters (",')
                        if (!Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = RemoveQuotes.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }

                        Parameter = null;
                        break;
                }
            }
            // In case a parameter is still waiting
            if (Parameter != null)
            {
                if (!Parameters.ContainsKey(Parameter)) Parameters.Add(Parameter, "true");
            }
        }

        // Retrieve a parameter value if it exists 
        public string this[string param]
        {
            get
            {
                // StringDictionary lowercases keys, so lookups ignore case and a missing name
                // gives null.
                return (Parameters[param]);
            }
            set
            {
                Parameters[param] = value;
            }
        }

        public String[] Names
        {
            get
            {
                ArrayList res = new ArrayList();
                // Keys come back lowercased.
                foreach (string param in Parameters.Keys)
                    res.Add(param);
                return res.ToArray(typeof(string)) as String[];
            }
        }
    }
}
