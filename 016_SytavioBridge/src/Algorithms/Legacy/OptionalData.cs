/*
 * Pairs a value with a flag telling whether it was set, so a default T can be told apart from an
 * absent one.
 */
namespace Sytavio.Bridge.Algorithms.Legacy
{
    using Sytavio.Bridge.Interfaces;
    using Sytavio.Bridge.Protocols;
    using Sytavio.Bridge.Services;
    using Sytavio.Bridge.ServiceData;
    using Sytavio.Bridge.Utilities;
    using Sytavio.MIT.Interfaces.Utilities;
    using static Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;

    public class OptionalData<T>
    {
        public T Value;
        public bool IsDefined;
    }
}
