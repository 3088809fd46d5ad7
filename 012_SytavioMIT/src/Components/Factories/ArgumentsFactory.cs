/*
 * Creates IArguments objects by passing the given strings straight to a new Arguments instance.
 */
using Sytavio.MIT.Components.Arguments;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Factories
{
    // ReSharper disable once InconsistentNaming
    class ArgumentsFactory : IArgumentsFactory {
        public IArguments Instantiate(params string[] args) {
            return new Arguments.Arguments(args);
        }
    }
}
