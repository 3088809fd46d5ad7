/*
 * Runs local-database update and connectivity operations through the ClientDbUpdater library on
 * behalf of a background worker. Ping and Invoke each hand Execute two lambdas. The first adjusts
 * an UpdateSettings object assembled from ApplicationSettings. The second runs the chosen
 * operation on a LocalDBUpdater built from those settings. Execute turns any exception into a
 * translated message, stores it in ErrorMessage, and copies license values back into
 * ApplicationSettings when the operation returns normally.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Sytavio.ClientDbUpdater;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	public class DbUpdater
	{
		/// <summary>
		/// The worker and its event arguments are only stored here; GetUpdaterSettings passes them
		/// into each UpdateSettings it builds.
		/// </summary>
		public DbUpdater(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs, bool bLog)
		{
			EnableLogging = bLog;
			DoWorkEventArgs = doWorkEventArgs;
			Worker = worker;
		}

		private bool EnableLogging { get; set; }
		private DoWorkEventArgs DoWorkEventArgs { get; set; }

		/// <summary>
		/// Overwritten by every Execute call with the translated error, or an empty string when
		/// there was nothing to translate.
		/// </summary>
		public string ErrorMessage { get; set; }
		private BackgroundWorker Worker { get; set; }

		private static WebServiceProxySettings GetWebServiceProxySettings()
		{
			return new WebServiceProxySettings
			{
				Update_ConnectionType = ApplicationSettings.Update_ConnectionType,
				Update_ProxyAddress = ApplicationSettings.Update_ProxyAddress,
				Update_ProxyDefaultCredential = ApplicationSettings.Update_ProxyDefaultCredential,
				Update_ProxyDomain = ApplicationSettings.Update_ProxyDomain,
				Update_ProxyPassword = ApplicationSettings.Update_ProxyPassword,
				Update_ProxyUserName = ApplicationSettings.Update_ProxyUserName
			};
		}

		private FileTransferSettings GetFileTransferSettings()
		{
			return new FileTransferSettings
			{
				AutoSetChunkSize = ApplicationSettings.AutoSetChunkSize,
				ChunkSize = ApplicationSettings.ChunkSize,
				MaxRetries = ApplicationSettings.MaxRetries
			};
		}

		/// <summary>
		/// Reads ApplicationSettings afresh on each call, so a changed setting takes effect on the
		/// next operation. Fast_FullUpdate is true only when UpdateSettings_UpdateType equals 1.
		/// </summary>
		private UpdateSettings GetUpdaterSettings(string supportDir)
		{
			return new UpdateSettings
			{
				ApplicationName = "Sidekick",
				ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version,
				BLog = EnableLogging,
				Worker = Worker,
				Event_arguments = DoWorkEventArgs,
				Db_command_timeout = ApplicationSettings.LocalDB_CommandTimeout,
				Initial_catalog = ApplicationSettings.LocalDB_InitialCatalog,
				Datasource = ApplicationSettings.LocalDB_DataSource,
				Connection_timeout = ApplicationSettings.LocalDB_ConnectionTimeout,
				Win_authorization = ApplicationSettings.LocalDB_IntegratedSecurity,
				Db_user = ApplicationSettings.LocalDB_UserID,
				Db_password = ApplicationSettings.LocalDB_Password,
				Ws_connection_timeout = ApplicationSettings.WebServiceTimeout,
				Ws_url = ApplicationSettings.WebServiceUrl,
				Ws_user = ApplicationSettings.UserName,
				Ws_password = ApplicationSettings.Password,
				ProgrammingLogTable = "ProgrammingLog",
				Ex_ApplicationSettings_LastUpdateDate = ApplicationSettings.LastUpdateDate,
				Ex_ApplicationSettings_MaximumNoUpdateTime = ApplicationSettings.MaximumNoUpdateTime,
				Ex_ApplicationSettings_SDFDebug = true,
				Ex_Program_commandLineOptions_WebLoadTestMode = false,
				Ex_Program_supportFilesFolder = supportDir,
        Fast_FullUpdate = (ApplicationSettings.UpdateSettings_UpdateType == 1 ? true : false)
			};
		}

		/// <summary>
		/// Reports failure by throwing an ApplicationException that carries ErrorMessage, not
		/// through a return value, and supplies no progress delegate.
		/// </summary>
		public void Ping()
		{
			bool success = Execute(s => { s.UpdateType = (int)UpdateType.Ping; return s; },
				u =>
				{
					u.GetWebServiceProxy().Ping();

					return new UpdateResult { Success = true, Error = string.Empty };
				}, null);

			if (!success)
			{
				throw new ApplicationException(ErrorMessage);
			}
		}

		/// <summary>
		/// Returns false on failure instead of throwing, and ErrorMessage then holds the reason.
		/// Any updateType that matches no case runs the full update.
		/// </summary>
		public bool Invoke(int updateType, LocalDBUpdater.ReportingDelegate ReportProgress)
		{
			bool result = Execute(s => { s.UpdateType = updateType; return s; },
				u =>
				{
					var exception = new Exception();
					// Seeded with the stored date because the incremental update receives it by
					// ref rather than as a pure output.
					DateTime lastUpdateTime = ApplicationSettings.LastUpdateDate;
					var success = false;
					switch (updateType)
					{
						case (int)UpdateType.UPLOAD_LOG:
							success = u.ExecuteUploadLog(out exception, out lastUpdateTime);
							break;
						case (int)UpdateType.PNC_UPDATE:
							success = u.ExecutePncUpdate(out exception, out lastUpdateTime);
							break;
						case (int)UpdateType.INCREMENTAL_UPDATE:
							success = u.ExecuteIncrementalUpdate(out exception, ref lastUpdateTime);
							break;
						case (int)UpdateType.FULL_UPDATE:
						default:
							success = u.ExecuteFullUpdate(out exception, out lastUpdateTime);
							break;
					}
					
					string error = GetTranslatedError(exception);
        
					// This test relies on the numeric order of the UpdateType values, so
					// reordering that enum changes which updates store the date.
					if (success && updateType < (int)UpdateType.PNC_UPDATE)
					{
						// LastUpdateDate can only be changed during a Full/Incremental Update, Upload Log and PNC Update should not affect it;
						ApplicationSettings.LastUpdateDate = lastUpdateTime;
					}

					return new UpdateResult { Success = success, Error = error };
				}, ReportProgress);

			return result;
		}

		private bool Execute(Func<UpdateSettings, UpdateSettings> settingsFunction, Func<LocalDBUpdater, UpdateResult> updateFunction,
			LocalDBUpdater.ReportingDelegate progressReportAction)
		{
			// The folder sits under the process's current directory, not the executable's folder,
			// and is created on demand before the updater gets its path.
			var supportDir = Path.Combine(Directory.GetCurrentDirectory(), "Support");
			if (!Directory.Exists(supportDir))
			{
				Directory.CreateDirectory(supportDir);
			}

			FileTransferSettings transferSettings = GetFileTransferSettings();
			WebServiceProxySettings webServiceProxySettings = GetWebServiceProxySettings();
			// The caller's lambda receives the fully populated settings and may change them, for
			// example by setting UpdateType, before the updater is built.
			UpdateSettings updateSettings = settingsFunction(GetUpdaterSettings(supportDir));
			var result = new UpdateResult();
			
			try
			{
				// Because the updater is built inside the try, a failure in its constructor is
				// also reported through the result rather than thrown.
				var clientUpdater = new LocalDBUpdater(updateSettings, transferSettings, webServiceProxySettings, progressReportAction);
				result = updateFunction(clientUpdater);

				// Reached only when updateFunction returns without throwing, even if the result it
				// returned reports failure.
				SaveAccountInformation(clientUpdater);
			}
			catch (Exception exception)
			{
				// If SaveAccountInformation threw, this replaces the result that updateFunction
				// had already returned.
				result.Error = GetTranslatedError(exception);
				result.Success = false;
			}

			ErrorMessage = result.Error;
			return result.Success;
		}

		private static void SaveAccountInformation(LocalDBUpdater clientUpdater)
		{

			// When the license settings are null, all four stored license values keep their
			// previous contents.
			if (clientUpdater.licenseSettings != null)
			{
				ApplicationSettings.MaximumNoUpdateTime = clientUpdater.licenseSettings.Ex_ApplicationSettings_MaximumNoUpdateTime;
				ApplicationSettings.UpdateWarningTime = clientUpdater.licenseSettings.Ex_ApplicationSettings_UpdateWarningTime;
				ApplicationSettings.LicenseExpirationDate = clientUpdater.licenseSettings.Ex_ApplicationSettings_LicenseExpirationDate;
				ApplicationSettings.LicenseExpirationWarningTime = clientUpdater.licenseSettings.Ex_ApplicationSettings_LicenseExpirationWarningTime;
			}
		}

		private static string GetTranslatedError(Exception exception)
		{
			string result = string.Empty;
			if (exception != null)
			{
				if (exception is ClientDbUpdaterException)
				{
					var cEx = (ClientDbUpdaterException)exception;
					// Without details, the translated resource text is used as it is. With
					// details, that text serves as a format string that receives FailureDetails.
					if (cEx.FailureDetails == null)
					{
						result = new ResxLookup().TranslateFailureMessage(cEx.Failure);
					}
					else
					{
						var errMessage = new ResxLookup().TranslateFailureMessage(cEx.Failure);
						result = string.Format(errMessage, cEx.FailureDetails);
					}
				}
				else
				{
					// Exceptions from outside the updater library are translated by
					// ExceptionTranslator instead of the resource lookup.
					result = ExceptionTranslator.Translate(exception);
				}
			}
			return result;
		}
	}
}
