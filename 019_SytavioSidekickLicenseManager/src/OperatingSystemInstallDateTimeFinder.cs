/*
 * Asks GetWMIIdentifier for the InstallDate of Win32_OperatingSystem. It stores the result as the
 * only activation identifier, clearing any found earlier.
 */
using System;
using System.Management;

using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager {
	internal class OperatingSystemInstallDateTimeFinder : IdentifierFinder {

		public OperatingSystemInstallDateTimeFinder() {
		}

		public override void Find() {
			String installDate = GetWMIIdentifier("Win32_OperatingSystem", "InstallDate");
			ActivationIdentifiers.Clear();
			ActivationIdentifiers.Add(new ActivationIdentifier("OperatingSystemInstallDateTime", installDate));
		}

	}

}
