/*
 * Combines several finders into one: Find asks each inner finder for its identifiers and appends
 * them all to this finder's list, skipping null results.
 */
using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    internal class MasterFinder : IdentifierFinder
    {
        private IList<IIdentifierFinder> finders;

        public MasterFinder(IList<IIdentifierFinder> finders)
        {
            // Copying into a new list keeps later changes to the caller's list from affecting
            // which finders run.
            List<IIdentifierFinder> ff = new List<IIdentifierFinder>();
            ff.AddRange(finders);
            this.finders = ff;
        }

        public override void Find()
        {
            IList<ActivationIdentifier> identifiers;
            foreach (IIdentifierFinder f in finders)
            {
                identifiers = f.GetIdentifiers();
                if (identifiers != null)
                {
                    ActivationIdentifiers.AddRange(identifiers);
                }
            }
        }
    }
}
