namespace Sytavio.Bridge.Algorithms.Legacy
{
    using Sytavio.Bridge.Algorithms.Legacy.Output;
    using Sytavio.Bridge.Interfaces;
    using Sytavio.Bridge.Protocols;
    using Sytavio.Bridge.Services;
    using Sytavio.Bridge.ServiceData;
    using Sytavio.Bridge.Utilities;
    using Sytavio.Bridge.Utilities.Enums;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;
    using Sytavio.SRecord.Interfaces;
    using Sytavio.Bridge.DataProvider;
    using Sytavio.Bridge.Interfaces.Legacy;
    using Sytavio.Bridge.Interfaces.Legacy.PackageConfiguration;
    using Sytavio.Bridge.Interfaces.Legacy.Recipes;
    using Sytavio.Bridge.Manipulation.PIFPackages;
    using Sytavio.Bridge.Manipulation.PIF_Packages;
    using Sytavio.Bridge.Utilities.Legacy;
    using Sytavio.Bridge.Utilities.Legacy.Extensions;

    /// <summary>
    /// Pairs a value with a flag, so an unset value can be told apart from a set value equal to
    /// default(T).
    /// </summary>
    public class OptionalData<T>
    {
        public T Value;
        /// <summary>
        /// Kept separately because Value alone cannot show whether it was set; for value types an
        /// unset Value still holds default(T).
        /// </summary>
        public bool IsDefined;
    }
}
