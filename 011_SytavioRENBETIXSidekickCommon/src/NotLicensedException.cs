using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Represents a missing license error.
	/// </summary>
	public class NotLicensedException:LicenseException
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance of this class
		/// </summary>
		/// <returns></returns>
		public NotLicensedException()
		{
            // Nothing to do here
		}

		/// <summary>
		/// Constructs an instance of this class
		/// </summary>
		/// <returns></returns>
		public NotLicensedException(string message)
            : base(message)
		{
            // Nothing to do here
        }

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <returns></returns>
        public NotLicensedException(string message, Exception innerException)
            : base(message, innerException)
        {
            // Nothing to do here
        }

		#endregion
	}
}
