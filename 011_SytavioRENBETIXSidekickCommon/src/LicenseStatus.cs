namespace Sytavio.RENBETIX.Sidekick.Common
{
   /// <summary>
   /// Specifies the possible states of a license.
   /// </summary>
    public enum LicenseStatus
    {
        /// <summary>
        /// Value 0, so an unset field and a new LicenseToken start here.
        /// </summary>
        Undefined,
        Valid,
        Exceeded,
        Invalid,
        Suspended,
        NotFound,
        NotMatching,
        Expired
    }
}
