/*
 * Instantiate takes a params string array, so zero or more strings are accepted, and returns
 * IArguments.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces
{
    public interface IArgumentsFactory
    {
        IArguments Instantiate (params string[] args);
    }
}
