using System;

namespace Sytavio.Sidekick.LicenseManager {
	// Simple ITimeProvider implementation that uses current local system time
	public class LocalTimeProvider : ITimeProvider {

		public LocalTimeProvider() {
		}

		/// <summary>
		/// Returns UTC despite the class name, so callers compare against UTC expiry times.
		/// </summary>
		public DateTime GetUtcNow() {
			return DateTime.UtcNow;
		}

	}

}
