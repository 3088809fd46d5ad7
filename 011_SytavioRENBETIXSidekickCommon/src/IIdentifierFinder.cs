using System.Collections.Generic;

namespace Sytavio.RENBETIX.Sidekick.Common
{
    /// <summary>
    /// Defines methods for retreiving an identifier.
    /// </summary>
    public interface IIdentifierFinder
    {
        /// <summary>
        /// Gets the name of an identifier type.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Retrieves the identifiers.
        /// </summary>
        /// <returns></returns>
        IList<ActivationIdentifier> GetIdentifiers();
    }
}
