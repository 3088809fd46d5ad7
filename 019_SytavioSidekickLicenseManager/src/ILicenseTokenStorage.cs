/*
 * Contract to initialize storage for a product, then persist, restore or delete a token.
 */
using System;

namespace Sytavio.Sidekick.LicenseManager {
	public interface ILicenseTokenStorage {

		void Initialize(String licenseProduct);

		void PersistLicenseToken(String licenseToken);

		String RestoreLicenseToken();

		void DeleteLicenseToken();

	}

}
