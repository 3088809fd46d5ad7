using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// This class is all about setting a license expiration date and when to warn a user to renew their license.
	/// </summary>
	[Serializable]
	public class UserSettings
	{
		#region UserSettingsProperties

		private int maximumNoUpdateTime;
		/// <summary>
		/// Gets/Sets the maximum time in days that the system may be used without updating.
		/// </summary>
		public int MaximumNoUpdateTime
		{
			// The value is in days, and nothing checks it against UpdateWarningTime. With 30 here
			// and UpdateWarningTime at 7, the warning would begin on day 23.
			get { return maximumNoUpdateTime; }
			set { maximumNoUpdateTime = value; }
		}

		private int updateWarningTime;
		/// <summary>
		/// Gets/Sets the time in days before the Maximum No Update Time elapses to warn the user to update.
		/// </summary>
		public int UpdateWarningTime
		{
			get { return updateWarningTime; }
			set { updateWarningTime = value; }
		}

		private DateTime licenseExpirationDate;
		/// <summary>
		/// Gets/Sets the date when the license expires.
		/// </summary>
		public DateTime LicenseExpirationDate
		{
			// Stays DateTime.MinValue until set, and no check relates it to the warning time.
			get { return licenseExpirationDate; }
			set { licenseExpirationDate = value; }
		}

		private int licenseExpirationWarningTime;
		/// <summary>
		/// Gets/Sets the Time in days before the license expires warn the user the license is about to expire.
		/// </summary>
		public int LicenseExpirationWarningTime
		{
			get { return licenseExpirationWarningTime; }
			set { licenseExpirationWarningTime = value; }
		}

		#endregion
	}
}
