/*
 * Exception raised by BurstPreparer for requests on missing or too-short fetched data.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    public class BurstPreparerException : MITException
    {
        public BurstPreparerException (string msg) : base (msg)
        {
        }
    }
}
