/*
 * Base for both code kinds, holding the prefix and check digit.
 */
namespace SKCHelper
{
    public class ServiceKitCode
    {
        public string Prefix { get; set; }

        public string CheckDigit { get; set; }

    }
}
