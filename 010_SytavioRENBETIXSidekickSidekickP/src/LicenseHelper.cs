/*
 * Wraps the license manager's Authorizer to activate, deactivate and verify the Sidekick license,
 * and returns LicenseResult snapshots. The constructor builds the Authorizer from
 * ApplicationSettings. Execute reapplies the service URL and proxy before each authorizer call and
 * turns any failure into a NotLicensedException. Check uses the cached local license while the
 * last online check is recent, then falls back to the online service. CheckLicenseStatus turns
 * that result into an expiry warning or an exception, and activation and deactivation write the
 * last-check and expiration dates back into ApplicationSettings.
 */
using Sytavio.RENBETIX.Sidekick.Common;
using Sytavio.Sidekick.LicenseManager;
using SidekickPC.Localization;
using System;
using System.Configuration;
using System.Globalization;
using Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Snapshot of one license operation: the resulting status, its localized message, and the
    /// authorizer's license properties read right after the call.
    /// </summary>
    class LicenseResult
    {
        public LicenseStatus Status { get; set; }
        public string Message { get; set; }
        public bool IsExpired { get; set; }
        public string ActivationID { get; set; }
        public string ExpirationDate { get; set; }
        public string Number { get; set; }
        public string UserName { get; set; }
    };

    class LicenseHelper
    {
        private const string PRODUCT = "Sidekick";
        private const string PASSWORD = "LICENSE_PASSWORD_PLACEHOLDER";
        Authorizer authorizer;
        private LicenseSettings settings;
        /// <summary>
        /// If reading the authorizer throws, this reports false, so an unreadable state counts as
        /// not expired.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                var result = true;

                try
                {
                    result = authorizer.IsExpired;
                }
                catch (Exception)
                {
                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// This getter and the ones below return an empty string when the authorizer throws, so
        /// building a LicenseResult never fails on them.
        /// </summary>
        public string ActivationID
        {
            get
            {
                var result = string.Empty;

                try
                {
                    result = authorizer.LicenseActivationID.ToString();
                }
                catch
                {
                }

                return result;
            }
        }

        public string Number
        {
            get
            {
                var result = string.Empty;

                try
                {
                    result = authorizer.LicenseNumber;
                }
                catch
                {
                }

                return result;
            }
        }

        public string UserName
        {
            get
            {
                var result = string.Empty;

                try
                {
                    result = authorizer.UserName;
                }
                catch
                {
                }

                return result;
            }
        }

        public string ExpirationDate
        {
            get
            {
                var result = string.Empty;

                try
                {
                    // Formats as short weekday, day, short month and year in the program's
                    // configured language, not the system culture.
                    result = authorizer.ExpirationDate.ToString("ddd d MMM yyyy", CultureInfo.CreateSpecificCulture(ApplicationSettings.Program_LanguageID));
                }
                catch
                {
                }

                return result;
            }
        }

        public LicenseHelper()
        {
            settings = GetLicenseSettings();
            // A configuration error is rethrown with its message wrapped in a readable prefix; any
            // other exception is rethrown as is.
            try
            {
                authorizer = new Authorizer(PRODUCT, PASSWORD);

                authorizer.Url = settings.LicenseServiceUrl;
                authorizer.WebProxySettings = GetProxySettings();
                authorizer.LicenseTokenStorage = new LicenseTokenStorageIsolated();
                // Stores the local license token in isolated storage and encrypts it, so later
                // local checks can work without the service.
                authorizer.EncryptLocalLicenseToken = true;
            }
            catch (ConfigurationErrorsException err)
            {
                throw new ConfigurationErrorsException("Authorizer configuration error." + Environment.NewLine + "[" + err.Message + "]");
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Builds a fresh LicenseSettings from the current ApplicationSettings values each time it
        /// is called.
        /// </summary>
        private static LicenseSettings GetLicenseSettings()
        {
            return new LicenseSettings
            {
                LicenseServiceUrl = ApplicationSettings.LicenseServiceUrl,
                LicenseNumber = ApplicationSettings.LicenseNumber,
                LicenseExpirationDate = ApplicationSettings.LicenseExpirationDate,
                LicenseExpirationWarningTime = ApplicationSettings.LicenseExpirationWarningTime,
                LastLicenseCheckDate = ApplicationSettings.LastLicenseCheckDate,
                MaximumNoUpdateTime = ApplicationSettings.MaximumNoUpdateTime
            };
        }

        private static LicenseServiceWebProxySettings GetProxySettings()
        {
            return new LicenseServiceWebProxySettings
            {
                ConnectionType = ApplicationSettings.Update_ConnectionType,
                ProxyAddress = ApplicationSettings.Update_ProxyAddress,
                ProxyDomain = ApplicationSettings.Update_ProxyDomain,
                ProxyPassword = ApplicationSettings.Update_ProxyPassword,
                ProxyUserName = ApplicationSettings.Update_ProxyUserName,
                UseDefaultCredentials = ApplicationSettings.Update_ProxyDefaultCredential
            };
        }

        /// <summary>
        /// Runs one authorizer operation with the latest URL and proxy settings, so configuration
        /// changes apply without recreating the helper. Any exception is translated and rethrown
        /// from the finally block as a NotLicensedException. Otherwise the status is combined with
        /// the current property values and a status message.
        /// </summary>
        private LicenseResult Execute(Func<Authorizer, LicenseStatus> authorizerFunction)
        {
            var status = LicenseStatus.Undefined;
            var error = string.Empty;
            try
            {
                LicenseSettings licenseSettings = GetLicenseSettings();
                authorizer.Url = licenseSettings.LicenseServiceUrl;
                authorizer.WebProxySettings = GetProxySettings();
                status = authorizerFunction.Invoke(authorizer);
            }
            catch (Exception ex)
            {
                error = ExceptionTranslator.Translate(ex);
            }
            finally
            {
                if (!string.IsNullOrEmpty(error))
                {
                    var exception = new NotLicensedException(error);
                    throw exception;
                }
            }

            return new LicenseResult
            {
                UserName = UserName,
                Number = Number,
                Status = status,
                ActivationID = ActivationID,
                IsExpired = IsExpired,
                ExpirationDate = ExpirationDate,
                Message = LicenseStatusMessage(status)
            };
        }

        private int GetLicenseExpirationLeftDays(DateTime now, DateTime expirationdate)
        {
            var leftdays = -1;

            // An expiration date within one day of DateTime.MaxValue is treated as no expiration
            // and yields -1.
            var diff = DateTime.MaxValue.Subtract(expirationdate);
            if(diff.TotalDays > 1)
            {
                var span = expirationdate.GetLeftDays(now);
                // Truncates the span and adds one, so a span of 2.5 days gives 3 and a span of 0.4
                // days gives 1.
                leftdays = (int)span.TotalDays + 1;
            }

            return leftdays;
        }

        private LicenseResult Check(bool skipLocalCheck)
        {
            NotLicensedException exception;

            var error = string.Empty;
            var currentDate = DateTime.Now;
            var status = LicenseStatus.Undefined;
            // True when the last successful online check is older than MaximumNoUpdateTime days;
            // with a limit of 30 and a last check 41 days ago, it is true.
            var licensechecknocessary = settings.LastLicenseCheckDate < currentDate.AddDays(-settings.MaximumNoUpdateTime);
            // The local check runs only when it is not skipped and an online check is not yet due.
            // An exception here comes from Execute and is not caught, so it leaves Check.
            if (!skipLocalCheck && !licensechecknocessary)
            {
                status = Execute(a =>
                {
                    var platformlicensed = a.IsLicensed;
                    var status2 = a.CheckLocalLicense(settings.LicenseNumber);

                    return status2;
                }).Status;
            }

            // Any non-valid status, including a skipped local check, falls through to the online
            // check.
            if (status != LicenseStatus.Valid)
            {
                try
                {
                    status = Execute(a =>
                    {
                        var result = a.CheckLicense(settings.LicenseNumber);
                        if (result == LicenseStatus.Valid)
                        {
                            // Only a successful online check moves the last-check date forward.
                            ApplicationSettings.LastLicenseCheckDate = currentDate;
                        }

                        return result;
                    }).Status;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    status = LicenseStatus.Undefined;
                }
            }

            // An online check that is due but fails still counts as valid if the authorizer
            // reports a license with at least one day left. A failure that was not due is rethrown
            // with its error message.
            if (status == LicenseStatus.Undefined)
            {
                if (licensechecknocessary)
                {
                    if (authorizer.IsLicensed && GetLicenseExpirationLeftDays(DateTime.Now, settings.LicenseExpirationDate) > 0)
                    {
                        status = LicenseStatus.Valid;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        exception = new NotLicensedException(error);
                        throw exception;
                    }
                }
            }

            return new LicenseResult
            {
                UserName = UserName,
                Number = Number,
                Status = status,
                ActivationID = ActivationID,
                IsExpired = IsExpired,
                ExpirationDate = ExpirationDate,
                Message = LicenseStatusMessage(status)
            };

        }

        /// <summary>
        /// Maps each status to a localized message. Exceeded includes the allowed activation count,
        /// and unknown values are formatted into a generic message.
        /// </summary>
        private string LicenseStatusMessage(LicenseStatus licenseStatus)
        {
            var message = string.Empty;

            switch (licenseStatus)
            {
                case LicenseStatus.Valid:
                    message = Resources.LicenseStatus_Activated;
                    break;
                case LicenseStatus.Exceeded:
                    {
                        message = string.Format(Resources.LicenseStatus_Exceeded, authorizer.AllowedActivations);
                        break;
                    }
                case LicenseStatus.Expired:
                    {
                        message = Resources.frmMain_LicenseExpired;
                        break;
                    }
                case LicenseStatus.Invalid:
                    {
                        message = Resources.LicenseStatus_NotActivated; ;
                        break;
                    }
                case LicenseStatus.NotFound:
                    {
                        message = Resources.LicenseStatus_NotFound;
                        break;
                    }
                case LicenseStatus.NotMatching:
                    {
                        message = Resources.LicenseStatus_NotMatching;
                        break;
                    }
                case LicenseStatus.Suspended:
                    {
                        message = Resources.LicenseStatus_Suspended;
                        break;
                    }
                case LicenseStatus.Undefined:
                    {
                        message = Resources.LicenseStatus_Undefined;
                        break;
                    }
                default:
                    {
                        message = string.Format(Resources.LicenseStatus_Unexpected, licenseStatus);
                        break;
                    }
            }

            return message;
        }

        public LicenseResult Check()
        {
            return Check(false);
        }

        /// <summary>
        /// Returns an empty string, or an expiry warning when the license is valid. Every failure
        /// comes out as a NotLicensedException carrying the inner message, including the one thrown
        /// here for a non-valid status.
        /// </summary>
        public string CheckLicenseStatus(bool skipLocalCheck)
        {
            var warningmessage = string.Empty;
            try
            {
                var status = LicenseStatus.Undefined;
                var checkresult = Check(skipLocalCheck);
                status = checkresult.Status;
                if (status == LicenseStatus.Valid)
                {
                    var leftdays = GetLicenseExpirationLeftDays(DateTime.Now, ApplicationSettings.LicenseExpirationDate);
                    // A license with no expiration (-1) never warns. With a warning time of 15
                    // days and 10 days left, the warning is produced.
                    if (leftdays != -1 && leftdays <= ApplicationSettings.LicenseExpirationWarningTime)
                    {
                        warningmessage = string.Format(Resources.frmMain_LicenseExpiredWarningTime, leftdays.ToString());
                    }
                }
                else
                {
                    // When the license is invalid and expired, the local database's table data is
                    // truncated before the exception is thrown.
                    if (IsExpired)
                    {
                        var db = new cDatabase();
                        db.TruncateTableData();
                    }

                    var exception = new NotLicensedException(LicenseStatusMessage(status));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                throw new NotLicensedException(ex.Message);
            }

            return warningmessage;
        }
        
        /// <summary>
        /// On a successful activation, records now as the last online check and stores the
        /// authorizer's expiration date for the offline fallback in Check.
        /// </summary>
        public LicenseResult InternetActivate(string parmLicenseCode)
        {
            return Execute(a =>
            {
                var status = a.ActivateLicense(parmLicenseCode);
                if (status == LicenseStatus.Valid)
                {
                    ApplicationSettings.LastLicenseCheckDate = DateTime.Now;
                    ApplicationSettings.LicenseExpirationDate = authorizer.ExpirationDate;
                }

                return status;
            });
        }

        /// <summary>
        /// When deactivation returns Undefined, the last-check date is pushed MaximumNoUpdateTime +
        /// 1 days into the past. With a limit of 30, that is 31 days ago, so settings loaded
        /// afterwards make an online check due and the local check is skipped.
        /// </summary>
        public LicenseResult DeactivateLicense()
        {
            return Execute(a =>
            {
                var status = a.DeactivateLicense();
                if (status == LicenseStatus.Undefined)
                {
                    ApplicationSettings.LastLicenseCheckDate = DateTime.Now.AddDays(-(settings.MaximumNoUpdateTime + 1));
                }

                return status;
            });
        }
    }
}
