/*
 * Contract for deciding whether a license token's identifier list matches the current identifier
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Management;

using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager {
	public interface IClientIdentifierMatch {
		bool IsMatch(IList<ActivationIdentifier> licenseTokenIdentifierList, IList<ActivationIdentifier> currentIdentifierList);
	}

}
