/*
 * Decides whether a license token's activation identifiers match the current ones. It compares
 * only HashedValue strings and ignores order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager {

	public class ExactClientIdentifierMatch : IClientIdentifierMatch {

		public ExactClientIdentifierMatch() {
		}

		public bool IsMatch(IList<ActivationIdentifier> licenseTokenIdentifierSet, IList<ActivationIdentifier> currentIdentifierSet) {
			// Lists of different lengths fail at once, before any hashes are collected.
			if (licenseTokenIdentifierSet.Count != currentIdentifierSet.Count) {
				return false;
			}
			List<String> identifierHashedValues = new List<String>();
			foreach (ActivationIdentifier identifier in licenseTokenIdentifierSet) {
				identifierHashedValues.Add(identifier.HashedValue);
			}
			// Every current hash must appear among the token's hashes. For token [A, B] and
			// current [B, A] the result is true.
			foreach (ActivationIdentifier identifier in currentIdentifierSet) {
				if (!identifierHashedValues.Contains(identifier.HashedValue)) {
					return false;
				}
			}
			return true;
		}

	}

}
