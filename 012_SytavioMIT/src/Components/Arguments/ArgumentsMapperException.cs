using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Arguments
{
    /// <summary>
    /// Exceptions related to the analysis and interpretaction of commad-line arguments
    /// for MIT.
    /// </summary>
    internal class ArgumentsMapperException : MITException
    {
        /// <summary>
        /// Lets callers tell argument mapping failures apart from other MIT errors.
        /// </summary>
        public ArgumentsMapperException(string message) : base(message) { }
    }
}
