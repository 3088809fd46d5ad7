using System;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// Represents a general License domain exception.
	/// </summary>
	public abstract class LicenseException:System.Exception
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance of this class
		/// </summary>
		/// <returns></returns>
		public LicenseException()
		{
            // Nothing to do here
		}

		/// <summary>
		/// Constructs an instance of this class
		/// </summary>
		/// <returns></returns>
		public LicenseException(string message)
            : base(message)
		{
            // Nothing to do here
        }

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <returns></returns>
        public LicenseException(string message, Exception innerException)
            : base(message, innerException)
        {
            // Nothing to do here
        }

		#endregion
	}
}
