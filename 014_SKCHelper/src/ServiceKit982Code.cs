/*
 * Models a 982 service kit code whose ANC may start with a letter abbreviation. ToString turns
 * that letter back into its digits through the parser's prefix table.
 */
using System.Linq;
namespace SKCHelper
{
    public class ServiceKit982Code : ServiceKitCode 
    {
        #region Attributes
        public string Anc { get; set; }
        #endregion

        #region ctors
        public ServiceKit982Code() : base()
        {
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Parse from string
        /// </summary>
        public static ServiceKitCode Parse(string skcString)
        {
            // The parser chooses the type from the input, so the result may be a ServiceKit973Code
            // or null.
            var parser = new ServiceKitParser();
            return parser.ParseFromString(skcString);
        }

        /// <summary>
        /// Build SKC from Service kit consist of prefix 982 + ANC + check digit 
        /// </summary>
        public override string ToString()
        {
            // An unmatched search yields the default pair with a null Key, so the Anc is printed
            // as is; otherwise A12345678 prints as 140 followed by 12345678.
            var ancPrefix = ServiceKitParser.ancPrefixs.FirstOrDefault(
                                                            x => x.Value == this.Anc.First().ToString())
                                                            .Key;
            if (ancPrefix == null) return Prefix + Anc + this.CheckDigit;

            return Prefix + ancPrefix + Anc.Substring(1) + this.CheckDigit;
        }
        #endregion
    }
}
