/*
 * Supplies the current UTC time through a replaceable interface.
 */
using System;

namespace Sytavio.Sidekick.LicenseManager {
	public interface ITimeProvider {
		DateTime GetUtcNow();
	}

}
