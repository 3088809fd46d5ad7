using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// This class helps to convert a license GUID to it's equivalent license number
	/// </summary>
	public class LicenseGenerator
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public LicenseGenerator()
		{
		}

		/// <summary>
		/// Takes a license GUID and returns an equivalent license number.
		/// </summary>
		/// <param name="g">The license guid</param>
		/// <returns></returns>
		public static string GuidToLicenseNumber(Guid g)
		{
            // Only the 19-digit form is produced, and GetLicenseProvider maps that length to
            // LicenseProvider.Sidekick.
            return GuidToLicenseNumberSidekickStyle(g);
		}

        /// <summary>
        /// Identify how the license number was generated.
        /// </summary>
        /// <param name="licenseNumber"></param>
        /// <returns></returns>
        public static LicenseProvider GetLicenseProvider(string licenseNumber)
        {
            // Sidekick v6 license numbers are 15 digits
            Regex SidekickSV6RegEx = new Regex(@"^\d{15}$");

            // Sidekick v7 license numbers are 18 digits
            Regex SidekickSV7RegEx = new Regex(@"^\d{18}$");

            // Sidekick v8 license numbers are 19 digits
            Regex SidekickSV8RegEx = new Regex(@"^\d{19}$");

            // Microsoft license numbers are 5 groups of 5 alphanumeric chars separated by "-"
            Regex MicrosoftSx5RegEx = new Regex(@"^\w{5}-\w{5}-\w{5}-\w{5}-\w{5}$");

            // The following switch has the effect of detecting the origination of the license number
            if (SidekickSV6RegEx.IsMatch(licenseNumber))
            {
                // The patterns are anchored with ^ and $, and their lengths 15, 18 and 19 differ.
                // At most one digit pattern can match, so the order of these checks does not
                // matter.
                return LicenseProvider.NalpeironV4;
            }
            else if (SidekickSV7RegEx.IsMatch(licenseNumber))
            {
                return LicenseProvider.NalpeironV6;
            }
            else if (SidekickSV8RegEx.IsMatch(licenseNumber))
            {
                return LicenseProvider.Sidekick;
            }
            else if (MicrosoftSx5RegEx.IsMatch(licenseNumber))
            {
                // \w also accepts underscores and non-ASCII letters and digits, and \d above
                // accepts non-ASCII digits.
                return LicenseProvider.Microsoft;
            }
            else
            {
                // Regex.IsMatch throws ArgumentNullException for a null licenseNumber, so null
                // never reaches this branch.
                return LicenseProvider.Unknown;
            }
        }

        /// <summary>
        /// Converts a license GUID into a 30 character alphanumeric license number in groups of 5 separated by "-" that omits certain characters where character recognition errors might occur.
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        private static string GuidToLicenseNumberMicrosoftStyle(Guid g)
        {
            string validPIDChars = @"ABCDEFGHJKMNPQRSTUVWXYZ23456789";            
            StringBuilder sb = new StringBuilder();
            int i;

            List<char> s = new List<char>(g.ToString("N"));

            for (int x = 0; x < 30; x++)
            {
                i = int.Parse(s[x].ToString(), System.Globalization.NumberStyles.HexNumber);
                if (x % 2 == 0)
                {
                    sb.Append(validPIDChars.Substring(i, 1));
                }
                else
                {
                    sb.Append(validPIDChars.Substring(i + validPIDChars.Length - 16, 1));
                }
                if ((x + 1) % 5 == 0 && x != 29)
                {
                    sb.Append("-");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Converts a license GUID into a 19 digit number.  Pre-fix any 0 character as it may get converted to an integer data type
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        private static string GuidToLicenseNumberSidekickStyle(Guid g)
        {
            // Only the first 64 bits of the GUID are used: 19 digits represent them.
            byte[] GUIDBytes = g.ToByteArray();
            // ToInt64 reads the first eight bytes of ToByteArray in machine byte order. D19 pads
            // with leading zeros, so 42 becomes "0000000000000000042", and long.MaxValue has
            // exactly 19 digits.
            return BitConverter.ToInt64(GUIDBytes, 0).ToString("D19"); ;
        }
	}
}
