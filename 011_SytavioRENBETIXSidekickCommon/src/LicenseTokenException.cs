using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Represents an invalid license token error.
	/// </summary>
	public class LicenseTokenException:LicenseException
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance of this class
		/// </summary>
		/// <returns></returns>
		public LicenseTokenException()
		{
            // Nothing to do here
		}

		/// <summary>
		/// Constructs an instance of this class
		/// </summary>
		/// <returns></returns>
		public LicenseTokenException(string message)
            : base(message)
		{
            // Nothing to do here
        }

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <returns></returns>
        public LicenseTokenException(string message, Exception innerException)
            : base(message, innerException)
        {
            // Nothing to do here
        }

		#endregion
	}
}
