/*
 * Finds a service kit code inside a string with three regular expressions and builds the matching
 * code object. ParseFromString tries the 13-digit 982 form first, then the 15-digit 982 form whose
 * three-digit ANC prefix may map to a letter, then the 973–981 form. The first pattern that
 * matches anywhere decides the type, and null is returned when none matches.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
 
namespace SKCHelper
{
    public class ServiceKitParser
    {
        /// <summary>
        /// ServiceKit982Code.ToString searches this map by value, so each letter should belong to
        /// one key only.
        /// </summary>
        public static Dictionary<string, string> ancPrefixs = new Dictionary<string, string>()
            {               
                {"140","A"},
            };

        #region Private Method
        private string BuildPattern4Alphanumeric()
        {
            // Matches 982, a three-digit prefix, eight ANC digits and a check digit, 15 digits in
            // all; the \b anchors reject codes glued to other letters or digits.
            var serviceKit982Pattern = "\\b(982)"
                              + "(?<prefix>\\d{3})"
                              + "(?<anc>\\d{8})"
                              + "(?<checkdigit>\\d{1})\\b";

            return serviceKit982Pattern;
        }

        private string Build973Pattern()
        {
            // Matches 973 through 981, nine PNC digits, two ELC digits and a check digit, 15
            // digits in all.
            var serviceKit973Pattern = "\\b(?<prefix>973|974|975|976|977|978|979|980|981)"
                              + "(?<pnc>\\d{9})"
                              + "(?<elc>\\d{2})"
                              + "(?<checkdigit>\\d{1})\\b";

            return serviceKit973Pattern;
        }

        private string Build982Pattern()
        {
            var serviceKit982Pattern = "\\b(982)"
                                           + "(?<anc>\\d{9})"
                                           + "(?<checkdigit>\\d{1})\\b";

            return serviceKit982Pattern;
        }
        #endregion

        #region Public Method
        public ServiceKitCode ParseFromString(string serviceKit)
        {
            if (serviceKit == null)
            {
                throw new ArgumentNullException();
            }

            ServiceKitCode ret = null;
            var regex982 = new Regex(this.Build982Pattern(),
                                                     RegexOptions.IgnoreCase
                                                     | RegexOptions.CultureInvariant);

            var regex982AlphNum = new Regex(this.BuildPattern4Alphanumeric(),
                                            RegexOptions.IgnoreCase
                                            | RegexOptions.CultureInvariant);

            var regex973 = new Regex(this.Build973Pattern(),
                                                  RegexOptions.IgnoreCase
                                                  | RegexOptions.CultureInvariant);

            // IsMatch searches the whole string, so when it holds several codes, the earlier
            // pattern in this chain wins even if its code comes later.
            if (regex982.IsMatch(serviceKit))
            {
                var match982 = regex982.Match(serviceKit);
                // Groups[1] is the unnamed 982 capture, because .NET numbers unnamed groups before
                // named ones; the check digit is copied as read.
                ret = new ServiceKit982Code()                       
                          {
                              Prefix = match982.Groups[1].Value,
                              Anc = match982.Groups["anc"].Value,
                              CheckDigit = match982.Groups["checkdigit"].Value
                          };
            }
            else if (regex982AlphNum.IsMatch(serviceKit))
            {
                var match982 = regex982AlphNum.Match(serviceKit);
                // With prefix 140 and digits 12345678, Anc becomes A12345678; an unmapped prefix
                // stays as three digits, giving an 11-digit Anc.
                ret = new ServiceKit982Code()
                {
                    Prefix = match982.Groups[1].Value,
                    Anc = TranslateAncPrefix(match982.Groups["prefix"].Value) 
                                              + match982.Groups["anc"].Value,
                    CheckDigit = match982.Groups["checkdigit"].Value
                };
            }
            else if (regex973.IsMatch(serviceKit))
            {
                var match973 = regex973.Match(serviceKit);
                // The parameterless constructor is used, so CreateCheckDigit never runs and the
                // check digit comes from the input.
                ret = new ServiceKit973Code()
                {
                    Prefix = match973.Groups["prefix"].Value,
                    Pnc = match973.Groups["pnc"].Value,
                    Elc = match973.Groups["elc"].Value,
                    CheckDigit = match973.Groups["checkdigit"].Value
                };
            }

            return ret;
        }

        /// <summary>
        /// Returns the mapped letter for a known prefix, such as 140 to A, and the input unchanged
        /// otherwise.
        /// </summary>
        private string TranslateAncPrefix(string ancPrefix)        
        {
            var anc = ancPrefix;

            string abbr;
            if (ancPrefixs.TryGetValue(ancPrefix,out abbr))
            {
                anc = ancPrefixs[ancPrefix];
            }

            return anc;
        }
        #endregion
    }
}
