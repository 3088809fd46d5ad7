/*
 * Decides whether the current machine matches a license token by counting current identifiers
 * whose hashed value appears among the token's hashed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    public class MinCountClientIdentifierMatch : IClientIdentifierMatch
    {
        public MinCountClientIdentifierMatch(int minMatches)
        {
            this.MinMatches = minMatches;
        }

        public int MinMatches { get; set; }


        #region IClientIdentifierMatch Members

        public bool IsMatch(IList<ActivationIdentifier> licenseTokenIdentifierSet, IList<ActivationIdentifier> currentIdentifierSet)
        {
            List<string> hashedValues = new List<string>();
            foreach (ActivationIdentifier i in licenseTokenIdentifierSet)
            {
                hashedValues.Add(i.HashedValue);
            }

            int matches = 0;
            foreach (ActivationIdentifier current in currentIdentifierSet)
            {
                if (hashedValues.Contains(current.HashedValue))
                {
                    matches++;
                    // Returns as soon as the threshold is reached; e.g. with MinMatches 2, current
                    // hashes A, X, B and token hashes A, B, C, it returns true on B. A MinMatches
                    // of 0 or less still needs one match, and duplicates in the current set each
                    // count.
                    if (matches >= this.MinMatches)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
