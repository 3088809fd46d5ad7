/*
 * Static accessors that read and write named settings in the executable's configuration file. Most
 * settings live in one ClientSettingsSection under the applicationSettings group, and the local
 * database values live in the connectionStrings section. Each typed property calls GetSettingValue
 * or SaveSettingValue, which reopen the configuration on every call and look up the SettingElement
 * by name; on a read, a missing element is created from the property's default and saved. Settings
 * flagged for encryption go through SecurityHelper on both write and read. Getters convert the
 * returned text with Convert, date getters go through ParseDateTime, and list getters split
 * comma-separated text. No state is kept between calls apart from constants, so the file on disk
 * is the only shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using System.Xml;
using System.Management;

using SC = System.Configuration;

using Sytavio.RENBETIX.Sidekick.Common;
using Sytavio.RENBETIX.Symbol;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// This class is a utility class that will let to read and write application settings in
    /// the application's configuration file.
    /// 
    /// The class uses the SC.SettingElement class, because the config file end content (app.exe.config)
    /// is stored and read using the custom tag structure used by the runtime.
    /// 
    /// If a required element doesn't exist, the settings class will automatically create it in the 
    /// application's configuration file with the default value provided. This means that the class can also
    /// be used to initialise the configuration file
    /// </summary>
    public class ApplicationSettings
    {
        /// <summary>
        /// Defaults for the communication and verification getters. Passing one of these to
        /// GetSettingValue means a missing entry is written to the file with this value on its
        /// first read. Later reads then return the stored text, not the constant.
        /// </summary>
        private const int COMM_DEF_PORT = 1;
        private const int COMM_DEF_BAUD_RATE = 9600;
        private const int COMM_DEF_TIMEOUT = 80;
        private const bool VER_DEF_ENABLE = false;
        private const int VER_DEF_COVERAGE = 50;

        #region "License Settings"

        /// <summary>
        /// Stored encrypted, and the getter asks for decryption, so callers get plain text. A first
        /// read with no entry writes the encrypted form of an empty string to the file.
        /// </summary>
        public static string LicenseNumber
        {
            get
            {
                string licenseNumber = ApplicationSettings.GetSettingValue("LicenseNumber", true, String.Empty);

                if (licenseNumber == "") return "";

                return licenseNumber;
            }

            set
            {
                // The setter passes true for encryption, so the value is trimmed and encrypted
                // before it is stored in the main section.
                ApplicationSettings.SaveSettingValue("LicenseNumber", value, true);
            }
        }

        #endregion

        #region "Update Settings"

        /// <summary>
        /// Plain-text setting. A first read with no entry writes the built-in manifest address into
        /// the file. After that, changing the default in code has no effect on installs that
        /// already hold the entry.
        /// </summary>
        public static string AutoUpdate_ManifestUrl
        {
            get
            {
                // An existing entry whose text is blank also yields the built-in address, because
                // GetSettingValue substitutes the default for empty inner text. The empty check
                // that follows therefore only matters if that default is itself empty.
                string url = ApplicationSettings.GetSettingValue("AutoUpdate_ManifestUrl", false, "https://portal.example/SidekickPortal/Media/SidekickPCUpgrade/manifest.xml");
                if (url == "") return "";
                return url;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("AutoUpdate_ManifestUrl", value, false);
            }
        }

        /// <summary>
        /// Stored as the text of bool.ToString, either "True" or "False". Convert.ToBoolean parses
        /// those case-insensitively and throws FormatException for any other text; this getter does
        /// not catch it.
        /// </summary>
        public static bool ShowManualActivationLicense
        {
            get
            {
                // The bool default is turned into "False" when a missing entry is created, so the
                // file gains a readable value rather than an empty node.
                string value = ApplicationSettings.GetSettingValue("ShowManualActivationLicense", false, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("ShowManualActivationLicense", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain-text address of the main web service. Blank or missing text gives the built-in
        /// default, and a missing entry is also saved with it.
        /// </summary>
        public static string WebServiceUrl
        {
            get
            {
                string url = ApplicationSettings.GetSettingValue("WebServiceUrl", false, "https://portal.example/SidekickService2/Sidekickservice.asmx");
                if (url == "")
                {
                    return "";
                }
                return url;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("WebServiceUrl", value, false);
            }
        }

        /// <summary>
        /// The int default 100 is written as "100" on first read. A non-numeric entry makes
        /// Convert.ToInt32 throw FormatException, and a number outside the Int32 range throws
        /// OverflowException; neither is caught here.
        /// </summary>
        public static int WebServiceTimeout
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("WebServiceTimeout", false, 100);
                if (value == "")
                {
                    return 100;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                // Saved as the decimal text from int.ToString, which the getter parses back with
                // Convert.ToInt32.
                ApplicationSettings.SaveSettingValue("WebServiceTimeout", value.ToString(), false);
            }
        }
        #endregion

        #region "Local Database Settings"

        /// <summary>
        /// Encrypted string setting. A missing entry is created holding the encrypted form of an
        /// empty string, and the getter decrypts what is stored.
        /// </summary>
        public static string DllDebugFolder
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("DllDebugFolder", true, String.Empty);
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("DllDebugFolder", value, true);
            }
        }

        /// <summary>
        /// Encrypted flag. The default true becomes "True", is encrypted and saved on first read,
        /// and is then decrypted and parsed back by Convert.ToBoolean.
        /// </summary>
        public static bool LocalDatabaseEncrypted
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("LocalDatabaseEncrypted", true, true);
                if (value == "")
                {
                    return true;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("LocalDatabaseEncrypted", value.ToString(), true);
            }
        }

        /// <summary>
        /// The fallback date lies MaximumNoUpdateTime + 1 days before now; with the default of 30
        /// that is 31 days back. Reading MaximumNoUpdateTime reopens the configuration and may
        /// itself create that entry.
        /// </summary>
        public static DateTime LastUpdateDate
        {
            get
            {
                // When the entry is missing, the default DateTime is turned into text by
                // DateTime.ToString in the current culture, then encrypted and saved. A fresh
                // entry can therefore have a different layout from the one the setter writes, and
                // ParseDateTime has to accept both.
                string value = ApplicationSettings.GetSettingValue("LastUpdateDate", true, DateTime.Now.AddDays((-MaximumNoUpdateTime - 1)));
                // The fallback is computed again here rather than reused, so it can differ from
                // the one above by the few moments spent reading the file.
                return ParseDateTime(value, DateTime.Now.AddDays((-MaximumNoUpdateTime - 1)));
            }

            set
            {
                // Written as year-month-day hour:minute:second with no zero padding and a 24-hour
                // clock, so 14:05:09 becomes "14:5:9". Milliseconds and DateTimeKind are dropped,
                // and the text is encrypted before it is stored.
                ApplicationSettings.SaveSettingValue("LastUpdateDate", value.Year.ToString() + "-" + value.Month.ToString() + "-" + value.Day.ToString() + " " + value.Hour.ToString() + ":" + value.Minute.ToString() + ":" + value.Second.ToString(), true);
            }
        }

        /// <summary>
        /// Same storage rules as LastUpdateDate: encrypted, the same unpadded text layout on write,
        /// and a fallback of MaximumNoUpdateTime + 1 days before now.
        /// </summary>
        public static DateTime LastLicenseCheckDate
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("LastLicenseCheckDate", true, DateTime.Now.AddDays((-MaximumNoUpdateTime - 1)));
                return ParseDateTime(value, DateTime.Now.AddDays((-MaximumNoUpdateTime - 1)));
            }

            set
            {
                ApplicationSettings.SaveSettingValue("LastLicenseCheckDate", value.Year.ToString() + "-" + value.Month.ToString() + "-" + value.Day.ToString() + " " + value.Hour.ToString() + ":" + value.Minute.ToString() + ":" + value.Second.ToString(), true);
            }
        }

        /// <summary>
        /// DateTime.TryParse uses the current culture. Any text it rejects, including an empty
        /// string, gives defaultDateTime. The initial value of the local is overwritten by the out
        /// parameter on both paths.
        /// </summary>
        private static DateTime ParseDateTime(string settingValue, DateTime defaultDateTime)
        {
            DateTime dtDateTime = new DateTime();

            // See if it is a date
            if (!DateTime.TryParse(settingValue, out dtDateTime))
            {
                dtDateTime = defaultDateTime;
            }

            return dtDateTime;
        }

        /// <summary>
        /// Number of days the two date getters above use to build their fallback. It is read afresh
        /// on every call, so changing it moves those fallbacks at once.
        /// </summary>
        public static int MaximumNoUpdateTime
        {
            get
            {
                // Stored in plain form would need decrypt false; this one is flagged for
                // encryption, so the digits are encrypted in the file and decrypted before
                // Convert.ToInt32.
                string value = ApplicationSettings.GetSettingValue("MaximumNoUpdateTime", true, 30);
                if (value == "")
                {
                    return 30;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("MaximumNoUpdateTime", value.ToString(), true);
            }
        }


        /// <summary>
        /// Encrypted integer with a default of 15. A missing entry is created with "15" encrypted,
        /// and blank decrypted text maps back to 15.
        /// </summary>
        public static int UpdateWarningTime
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("UpdateWarningTime", true, 15);
                if (value == "")
                {
                    return 15;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("UpdateWarningTime", value.ToString(), true);
            }
        }
        #endregion

        #region "License Download Settings"
        /// <summary>
        /// Plain-text address of the license service. Missing or blank text falls back to the
        /// built-in address, and a missing entry is saved with it.
        /// </summary>
        public static string LicenseServiceUrl
        {
            get
            {
                string url = GetSettingValue("LicenseServiceUrl", false, "https://portal.example/SidekickService2/LicenseService.asmx");
                if (url == "")
                {
                    return "";
                }
                return url;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("LicenseServiceUrl", value, false);
            }
        }

        /// <summary>
        /// The fallback is six months after the moment of reading. The first read stores that
        /// moment's value, encrypted and in culture-formatted text, and later reads parse the
        /// stored text. Unreadable text keeps yielding a date six months from the current time.
        /// </summary>
        public static DateTime LicenseExpirationDate
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("LicenseExpirationDate", true, DateTime.Now.AddMonths(6));
                return ParseDateTime(value, DateTime.Now.AddMonths(6));
            }

            set
            {
                // Uses the same unpadded year-month-day hour:minute:second layout as the other
                // date setters, and the same encryption.
                ApplicationSettings.SaveSettingValue("LicenseExpirationDate", value.Year.ToString() + "-" + value.Month.ToString() + "-" + value.Day.ToString() + " " + value.Hour.ToString() + ":" + value.Minute.ToString() + ":" + value.Second.ToString(), true);
            }
        }

        /// <summary>
        /// Encrypted integer with a default of 30, created on first read if missing.
        /// </summary>
        public static int LicenseExpirationWarningTime
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("LicenseExpirationWarningTime", true, 30);
                if (value == "")
                {
                    return 30;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("LicenseExpirationWarningTime", value.ToString(), true);
            }
        }
        #endregion

        #region "Fleet Settings"

        /// <summary>
        /// Plain-text service address. Missing or blank text gives the built-in address, and a
        /// missing entry is saved with it.
        /// </summary>
        public static string FumsManagementUrl
        {
            get
            {
                string url = ApplicationSettings.GetSettingValue("FumsManagementUrl", false, "https://fleet-server.example/fums/Api/V1/Management/");
                if (url == "")
                {
                    return "";
                }

                return url;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("FumsManagementUrl", value, false);
            }
        }
        #endregion

        #region "Diagnostics Settings"

        /// <summary>
        /// Encrypted flag with a default of false. Convert.ToBoolean throws for decrypted text
        /// other than "True" or "False" in any casing.
        /// </summary>
        public static bool SDFDebug
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("SDFDebug", true, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("SDFDebug", value.ToString(), true);
            }
        }
        #endregion

        #region "Label"
        // Designer
        public static bool EnableLabelDesigner
        {
            // A missing entry is created as "True", so this reads as enabled until the entry is
            // changed in the file or through the setter.
            get
            {
                string value = ApplicationSettings.GetSettingValue("EnableLabelDesigner", false, true);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                // Saved unencrypted in the main section as "True" or "False".
                ApplicationSettings.SaveSettingValue("EnableLabelDesigner", value.ToString(), false);
            }
        }
        #endregion

        #region "WS Authenticate Settings"

        public static string UserName
        {
            // The name is looked up twice: first in the main section, then in the
            // SidekickWebServiceConfiguration section of the applicationSettings group.
            get
            {
                string userName = ApplicationSettings.GetSettingValue("username", false, string.Empty);
                // The main-section value becomes the default for the second lookup. A non-blank
                // entry in the second section therefore wins, while a blank one falls back to the
                // main value. A missing one is created holding that main value.
                string settingValue = GetSettingValue("username", false, userName, GetSection("applicationSettings", "SidekickWebServiceConfiguration"));

                return settingValue;
            }

            set
            {
                // Both sections receive the same text so either lookup path returns it. Each call
                // opens, saves and refreshes the file separately, so two writes happen per
                // assignment.
                ApplicationSettings.SaveSettingValue("username", value, false);
                ApplicationSettings.SaveSettingValue("username", value, false, "applicationSettings", "SidekickWebServiceConfiguration");
            }
        }

        /// <summary>
        /// Opens its own Configuration object and returns a section that belongs to that object. It
        /// returns null when the group or section is absent, and GetSettingValue turns that null
        /// into a ConfigurationErrorsException.
        /// </summary>
        private static ClientSettingsSection GetSection(string gruopSection, string section)
        {
            //打开应用程序可执行文件的配置文件
            Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
            //读
            return ApplicationSettings.GetConfigurationSectionbySectionName(config, gruopSection, section);
        }


        /// <summary>
        /// Follows the same two-section lookup and double write as UserName, with encryption off in
        /// both places.
        /// </summary>
        public static string Password
        {
            get
            {
                string password = ApplicationSettings.GetSettingValue("password", false, string.Empty);
                // The second section takes precedence when its entry has non-blank text. Otherwise
                // the main-section password is returned and, if the entry was missing, copied into
                // it.
                string settingValue = GetSettingValue("password", false, password, GetSection("applicationSettings", "SidekickWebServiceConfiguration"));

                return settingValue;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("password", value, false);
                ApplicationSettings.SaveSettingValue("password", value, false, "applicationSettings", "SidekickWebServiceConfiguration");
            }
        }
        #endregion

        #region "Configuration Settings"
        /// <summary>
        /// Encrypted flag with a default of false, created on first read when missing.
        /// </summary>
        public static bool AllowExecutionOnVirtualMachine
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("AllowExecutionOnVirtualMachine", true, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("AllowExecutionOnVirtualMachine", value.ToString(), true);
            }
        }

        /// <summary>
        /// A missing entry is created holding midnight of the previous day, taken from
        /// DateTime.Today. Text that cannot be parsed falls back to DateTime.MaxValue instead of to
        /// that value.
        /// </summary>
        public static DateTime LastExitDate
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("LastExitDate", true, DateTime.Today.AddDays(-1));
                return ParseDateTime(value, DateTime.MaxValue);
            }
            set
            {
                // Same unpadded date-and-time layout and encryption as the other date setters.
                ApplicationSettings.SaveSettingValue("LastExitDate", value.Year.ToString() + "-" + value.Month.ToString() + "-" + value.Day.ToString() + " " + value.Hour.ToString() + ":" + value.Minute.ToString() + ":" + value.Second.ToString(), true);
            }
        }
        #endregion

        #region "Local DB Settings"
        /// <summary>
        /// Each LocalDB getter except CommandTimeout parses LocalDB_ConnectionString with
        /// SqlConnectionStringBuilder, which throws ArgumentException for malformed text. Each read
        /// reloads the connection string.
        /// </summary>
        public static string LocalDB_DataSource
        {
            get
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(LocalDB_ConnectionString);
                if (builder == null)
                {
                    return @"(local)\\SQLEXPRESS";
                }
                else
                {
                    return builder.DataSource;
                }
            }

            set
            {
                // The whole connection string is rebuilt from this new value plus the current
                // values of the other five parts. Each of those parts re-reads and re-parses the
                // stored string, and any keyword other than these six is not carried into the new
                // string.
                LocalDB_ConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder()
                {
                    ConnectTimeout = LocalDB_ConnectionTimeout,
                    DataSource = value,
                    InitialCatalog = LocalDB_InitialCatalog,
                    IntegratedSecurity = LocalDB_IntegratedSecurity,
                    UserID = LocalDB_UserID,
                    Password = LocalDB_Password
                }.ConnectionString;
            }
        }

        /// <summary>
        /// Returns the Initial Catalog keyword of the stored connection string, or an empty string
        /// when the keyword is absent.
        /// </summary>
        public static string LocalDB_InitialCatalog
        {
            get
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(LocalDB_ConnectionString);
                if (builder == null)
                {
                    return "SidekickPC";
                }
                else
                {
                    return builder.InitialCatalog;
                }
            }

            set
            {
                // Rebuilds the connection string with the new catalog and the other five parts
                // re-read from the stored string, then saves it through LocalDB_ConnectionString.
                LocalDB_ConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder()
                {
                    ConnectTimeout = LocalDB_ConnectionTimeout,
                    DataSource = LocalDB_DataSource,
                    InitialCatalog = value,
                    IntegratedSecurity = LocalDB_IntegratedSecurity,
                    UserID = LocalDB_UserID,
                    Password = LocalDB_Password
                }.ConnectionString;
            }
        }

        /// <summary>
        /// SqlConnectionStringBuilder reports false when the string has no Integrated Security
        /// keyword.
        /// </summary>
        public static bool LocalDB_IntegratedSecurity
        {
            get
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(LocalDB_ConnectionString);
                if (builder == null)
                {
                    return false;
                }
                else
                {
                    return builder.IntegratedSecurity;
                }
            }

            set
            {
                LocalDB_ConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder()
                {
                    ConnectTimeout = LocalDB_ConnectionTimeout,
                    DataSource = LocalDB_DataSource,
                    InitialCatalog = LocalDB_InitialCatalog,
                    IntegratedSecurity = value,
                    UserID = LocalDB_UserID,
                    Password = LocalDB_Password
                }.ConnectionString;
            }
        }

        /// <summary>
        /// A blank or absent User ID reads as the fixed fallback name. Every setter copies this
        /// getter's result, so changing any other part writes that name into the string.
        /// </summary>
        public static string LocalDB_UserID
        {
            get
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(LocalDB_ConnectionString);
                if (builder == null || String.IsNullOrEmpty(builder.UserID))
                {
                    return "SidekickPCUser";
                }
                else
                {
                    return builder.UserID;
                }
            }

            set
            {
                LocalDB_ConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder()
                {
                    ConnectTimeout = LocalDB_ConnectionTimeout,
                    DataSource = LocalDB_DataSource,
                    InitialCatalog = LocalDB_InitialCatalog,
                    IntegratedSecurity = LocalDB_IntegratedSecurity,
                    UserID = value,
                    Password = LocalDB_Password
                }.ConnectionString;
            }
        }

        /// <summary>
        /// A blank or absent Password reads as the fixed fallback text. Like the user name, it is
        /// written into the string whenever any LocalDB part is set.
        /// </summary>
        public static string LocalDB_Password
        {
            get
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(LocalDB_ConnectionString);
                if (builder == null || String.IsNullOrEmpty(builder.Password))
                {
                    return "SidekickPCUser";
                }
                else
                {
                    return builder.Password;
                }
            }

            set
            {
                LocalDB_ConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder()
                {
                    ConnectTimeout = LocalDB_ConnectionTimeout,
                    DataSource = LocalDB_DataSource,
                    InitialCatalog = LocalDB_InitialCatalog,
                    IntegratedSecurity = LocalDB_IntegratedSecurity,
                    UserID = LocalDB_UserID,
                    Password = value
                }.ConnectionString;
            }
        }

        /// <summary>
        /// SqlConnectionStringBuilder reports 15 when the string has no Connect Timeout keyword, so
        /// a string without one still reads as 15.
        /// </summary>
        public static int LocalDB_ConnectionTimeout
        {
            get
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(LocalDB_ConnectionString);
                if (builder == null)
                {
                    return 15;
                }
                else
                { 
                    return builder.ConnectTimeout;
                }
            }

            set
            {
                LocalDB_ConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder()
                {
                    ConnectTimeout = value,
                    DataSource = LocalDB_DataSource,
                    InitialCatalog = LocalDB_InitialCatalog,
                    IntegratedSecurity = LocalDB_IntegratedSecurity,
                    UserID = LocalDB_UserID,
                    Password = LocalDB_Password
                }.ConnectionString;
            }
        }

        /// <summary>
        /// Unlike the other LocalDB values, this one is an ordinary plain-text setting in the main
        /// section rather than part of the connection string. Its default is 180.
        /// </summary>
        public static int LocalDB_CommandTimeout
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("LocalDB_CommandTimeout", false, 180);
                if (value == "")
                {
                    return 180;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("LocalDB_CommandTimeout", value.ToString(), false);
            }
        }

        /// <summary>
        /// Reads through ConfigurationManager, which serves the connectionStrings section as it was
        /// loaded. The setter's RefreshSection call is what lets the next read see newly saved
        /// text.
        /// </summary>
        public static string LocalDB_ConnectionString
        {
            get
            {
                try
                {
                    ConnectionStringSettings oConnStringSection = ConfigurationManager.ConnectionStrings["Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings.SidekickPCConnectionString"];
                    return oConnStringSection.ConnectionString;
                }
                catch (ConfigurationErrorsException)
                {
                    // Configuration errors are replaced by a plain Exception whose message leaves
                    // out the inner details.
                    throw new Exception("Error when reading ConnectionStrings section.");
                }
            }

            set
            {
                try
                {
                    // Opens the application-level configuration of the running executable with
                    // ConfigurationUserLevel.None. It does not open a per-user file.
                    Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    config.ConnectionStrings.ConnectionStrings["Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings.SidekickPCConnectionString"].ConnectionString = value;
                    // forceSaveAll is true, so the save goes ahead even when nothing is marked as
                    // changed.
                    config.Save(SC.ConfigurationSaveMode.Modified, true);
                    // Drops the cached connectionStrings section so that the getter above reloads
                    // it from disk.
                    ConfigurationManager.RefreshSection("connectionStrings");
                }
                catch (ConfigurationErrorsException ex)
                {
                    // Unlike the getter, the error message here keeps the inner message after a
                    // line break.
                    throw new Exception("Error when writing ConnectionStrings section.\r\n" + ex.Message);
                }
            }
        }
        #endregion

        #region "Program Settings"

        // Network related
        public static string Update_ProxyAddress
        {
            // Plain-text setting. The returned text is trimmed, and a missing entry is created
            // empty.
            get
            {
                string value = ApplicationSettings.GetSettingValue("Update_ProxyAddress", false, "").Trim();
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Update_ProxyAddress", value, false);
            }
        }

        /// <summary>
        /// A missing entry is created as "True", so the proxy uses default credentials until this
        /// is changed.
        /// </summary>
        public static bool Update_ProxyDefaultCredential
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Update_ProxyDefaultCredential", false, true);
                if (value == "")
                {
                    return true;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Update_ProxyDefaultCredential", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain-text proxy user name. A missing entry is created empty.
        /// </summary>
        public static string Update_ProxyUserName
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Update_ProxyUserName", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Update_ProxyUserName", value, false);
            }
        }

        /// <summary>
        /// The only proxy value stored encrypted; the getter decrypts it before returning.
        /// </summary>
        public static string Update_ProxyPassword
        {
            get
            {
                string value = "";
                value = ApplicationSettings.GetSettingValue("Update_ProxyPassword", true, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Update_ProxyPassword", value, true);
            }
        }

        /// <summary>
        /// Plain-text proxy domain. A missing entry is created empty.
        /// </summary>
        public static string Update_ProxyDomain
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Update_ProxyDomain", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Update_ProxyDomain", value, false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 0. The numbers it may hold are decided by its callers,
        /// not here.
        /// </summary>
        public static int Update_ConnectionType
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Update_ConnectionType", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Update_ConnectionType", value.ToString(), false);
            }
        }

        /// <summary>
        /// Comma-separated list in one setting. The text is split without trimming, and
        /// ArrayList.Remove drops only the first empty item, so "A,,B," gives A, B and one empty
        /// string.
        /// </summary>
        public static ArrayList Program_LastUserCodes
        {
            get
            {
                ArrayList retList = new ArrayList();
                string value = ApplicationSettings.GetSettingValue("Program_LastUserCodes", false, "");

                if (!String.IsNullOrEmpty(value))
                {
                    retList.AddRange(value.Split(','));
                    retList.Remove("");
                }
                return retList;
            }

            set
            {
                // An empty list saves nothing, so the previous entry stays in the file. Otherwise
                // items that are blank after trimming are skipped, and the rest are appended
                // untrimmed, each followed by a comma.
                string valueToStore = "";
                string checkValue = "";

                // Value not empty?
                if (value.Count > 0)
                {
                    // Get all the values
                    foreach (string tmpValue in value)
                    {
                        // The item is trimmed only for the blank test; the untrimmed text is what
                        // gets stored. SaveSettingValue then trims only the ends of the whole
                        // string.
                        checkValue = tmpValue.Trim();
                        if (checkValue != "")
                        {
                            valueToStore += tmpValue + ",";
                        }
                    }

                    // Remove the last comma? (,)
                    if (valueToStore.EndsWith(","))
                    {
                        valueToStore.Substring(0, valueToStore.Length - 1);
                    }

                    ApplicationSettings.SaveSettingValue("Program_LastUserCodes", valueToStore, false);
                }
            }
        }

        /// <summary>
        /// Plain integer with a default of 0, stored as decimal text.
        /// </summary>
        public static int Program_LastSelectedUserCode
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_LastSelectedUserCode", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_LastSelectedUserCode", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 5. Nothing in this class uses it to cut down the list
        /// properties.
        /// </summary>
        public static int Program_UserCodesNum
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_UserCodesNum", false, 5);
                if (value == "")
                {
                    return 5;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_UserCodesNum", value.ToString(), false);
            }
        }

        /// <summary>
        /// The default is the culture name en-US, and blank text maps back to it. The value is
        /// returned exactly as stored, without checking that it names a culture.
        /// </summary>
        public static string Program_LanguageID
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_LanguageID", false, "en-US");
                if (value == "")
                {
                    return "en-US";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_LanguageID", value, false);
            }
        }

        /// <summary>
        /// A missing entry is created as "True".
        /// </summary>
        public static bool Program_EnableActivityLog
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_EnableActivityLog", false, true);
                if (value == "")
                {
                    return true;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_EnableActivityLog", value.ToString(), false);
            }
        }

        /// <summary>
        /// Stored encrypted and decrypted on read. A missing entry holds the encrypted form of an
        /// empty string.
        /// </summary>
        public static string Program_InteractiveControlPassword
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_InteractiveControlPassword", true, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_InteractiveControlPassword", value, true);
            }
        }

        // Label settings
        public static bool Label_Enabled
        {
            // Plain flag with a default of false. Convert.ToBoolean throws for text other than
            // "True" or "False".
            get
            {
                string value = ApplicationSettings.GetSettingValue("Label_Enabled", false, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Label_Enabled", value.ToString(), false);
            }
        }

        /// <summary>
        /// Public constant equal to the default Label_Enabled writes on first read.
        /// </summary>
        public const bool LAB_DEF_ENABLE = false;

        /// <summary>
        /// Plain integer with a default of 2; a missing entry is created as "2".
        /// </summary>
        public static int Label_Labels
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Label_Labels", false, 2);
                if (value == "")
                {
                    return 2;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Label_Labels", value.ToString(), false);
            }
        }

        /// <summary>
        /// Public constant equal to the default Label_Labels uses.
        /// </summary>
        public const int LAB_DEF_LABEL = 2;

        /// <summary>
        /// Plain string holding a layout file path. The path is not checked here, and a missing
        /// entry is created empty.
        /// </summary>
        public static string Label_LayoutFile
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Label_LayoutFile", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Label_LayoutFile", value, false);
            }
        }

        /// <summary>
        /// Public constant equal to the empty default of Label_LayoutFile.
        /// </summary>
        public const string LAB_DEF_LAYOUT_FILE = "";

        /// <summary>
        /// Plain flag with a default of false.
        /// </summary>
        public static bool Label_SampleToPrint
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Label_SampleToPrint", false, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Label_SampleToPrint", value.ToString(), false);
            }
        }

        /// <summary>
        /// Public constant equal to the default of Label_SampleToPrint.
        /// </summary>
        public const bool LAB_DEF_SAMPLE_TO_PRINT = false;

        /// <summary>
        /// Plain integer with a default of 0; the meaning of its values is decided by callers.
        /// </summary>
        public static int Label_DesignerMetrics
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Label_DesignerMetrics", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Label_DesignerMetrics", value.ToString(), false);
            }
        }

        /// <summary>
        /// Public constant equal to the default of Label_DesignerMetrics.
        /// </summary>
        public const int LAB_DEF_DESIGNER_METRICS = 0;

        /// <summary>
        /// Plain flag with a default of false.
        /// </summary>
        public static bool PrintExtendedInformation_Enabled
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("PrintExtendedInformation_Enabled", false, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("PrintExtendedInformation_Enabled", value.ToString(), false);
            }
        }

        // Network Unit Setting
        public static string NetworkUnit_LastMacOriginal
        {
            // Returned as stored, without checking its length. Utility_ValidateMacAddress is a
            // separate check that callers must run themselves.
            get
            {
                string value = ApplicationSettings.GetSettingValue("NetworkUnit_LastMacOriginal", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("NetworkUnit_LastMacOriginal", value, false);
            }
        }

        /// <summary>
        /// Same plain-string storage as NetworkUnit_LastMacOriginal, with an empty default.
        /// </summary>
        public static string NetworkUnit_LastMacSpare
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("NetworkUnit_LastMacSpare", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("NetworkUnit_LastMacSpare", value, false);
            }
        }

        /// <summary>
        /// Plain string; Utility_ValidatePNC is not applied on read or write.
        /// </summary>
        public static string NetworkUnit_LastPnc
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("NetworkUnit_LastPnc", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("NetworkUnit_LastPnc", value, false);
            }
        }

        /// <summary>
        /// Plain string; Utility_ValidateELC is not applied on read or write.
        /// </summary>
        public static string NetworkUnit_LastElc
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("NetworkUnit_LastElc", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("NetworkUnit_LastElc", value, false);
            }
        }

        /// <summary>
        /// Plain string; Utility_ValidateSN is not applied on read or write.
        /// </summary>
        public static string NetworkUnit_LastSn
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("NetworkUnit_LastSn", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("NetworkUnit_LastSn", value, false);
            }
        }

        /// <summary>
        /// Stored encrypted, unlike the other NetworkUnit values. It is returned as one string
        /// rather than split into a list.
        /// </summary>
        public static string NetworkUnit_LastAssociateList
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("NetworkUnit_LastAssociateList", true, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("NetworkUnit_LastAssociateList", value, true);
            }
        }

        // Programming Setting
        public static bool Programming_WriteFlash
        {
            // A missing entry is created as "True".
            get
            {
                string value = ApplicationSettings.GetSettingValue("Programming_WriteFlash", false, true);
                if (value == "")
                {
                    return true;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                // Saved unencrypted, matching the getter, which reads with decryption off.
                ApplicationSettings.SaveSettingValue("Programming_WriteFlash", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain flag with a default of false.
        /// </summary>
        public static bool Programming_AlwaysReplaceFirmware
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Programming_AlwaysReplaceFirmware", false, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Programming_AlwaysReplaceFirmware", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain flag with a default of false.
        /// </summary>
        public static bool Programming_SkipVerify
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Programming_SkipVerify", false, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Programming_SkipVerify", value.ToString(), false);
            }
        }

        /// <summary>
        /// A missing entry is created as "True".
        /// </summary>
        public static bool Programming_StoreIDData
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Programming_StoreIDData", false, true);
                if (value == "")
                {
                    return true;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Programming_StoreIDData", value.ToString(), false);
            }
        }

        /// <summary>
        /// There is no setter, so the list only changes when the file is edited. The first read
        /// creates an empty entry, and splitting follows the same rules as the other list getters.
        /// </summary>
        public static ArrayList Programming_NotSupportedBoard
        {
            get
            {
                ArrayList retList = new ArrayList();
                string value = ApplicationSettings.GetSettingValue("Programming_NotSupportedBoard", false, "");
                if (!String.IsNullOrEmpty(value))
                {
                    retList.AddRange(value.Split(','));
                    retList.Remove("");
                }
                return retList;
            }
        }

        /// <summary>
        /// Plain integer with a default of 0.
        /// </summary>
        public static int Program_LastSelectedSparePartCode
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_LastSelectedSparePartCode", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_LastSelectedSparePartCode", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 5, stored as decimal text.
        /// </summary>
        public static int Program_SparePartCodesNum
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_SparePartCodesNum", false, 5);
                if (value == "")
                {
                    return 5;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_SparePartCodesNum", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 0.
        /// </summary>
        public static int Program_LastSelectedOperator
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_LastSelectedOperator", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_LastSelectedOperator", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 0.
        /// </summary>
        public static int Program_LastSelectedPNC
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_LastSelectedPNC", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_LastSelectedPNC", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 5.
        /// </summary>
        public static int Program_OperatorNum
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Program_OperatorNum", false, 5);
                if (value == "")
                {
                    return 5;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Program_OperatorNum", value.ToString(), false);
            }
        }

        /// <summary>
        /// Uses the same comma-joined format as Program_LastUserCodes. On read, only the first
        /// empty item is removed; on write, blank items are skipped and an empty list saves
        /// nothing.
        /// </summary>
        public static ArrayList Program_LastSparePartCode
        {
            get
            {
                ArrayList retList = new ArrayList();
                string value = ApplicationSettings.GetSettingValue("Program_LastSparePartCode", false, "");

                if (!String.IsNullOrEmpty(value))
                {
                    retList.AddRange(value.Split(','));
                    retList.Remove("");
                }
                return retList;
            }

            set
            {
                // A null list throws NullReferenceException at the Count check, and a non-string
                // item throws InvalidCastException in the foreach. Neither is caught here.
                string valueToStore = "";
                string checkValue = "";

                // Value not empty?
                if (value.Count > 0)
                {
                    // Get all the values
                    foreach (string tmpValue in value)
                    {
                        checkValue = tmpValue.Trim();
                        if (checkValue != "")
                        {
                            valueToStore += tmpValue + ",";
                        }
                    }

                    // Remove the last comma? (,)
                    if (valueToStore.EndsWith(","))
                    {
                        valueToStore.Substring(0, valueToStore.Length - 1);
                    }

                    ApplicationSettings.SaveSettingValue("Program_LastSparePartCode", valueToStore, false);
                }
            }
        }

        /// <summary>
        /// Same comma-joined list format and empty-list rule as the other list properties.
        /// </summary>
        public static ArrayList Program_LastOperator
        {
            get
            {
                ArrayList retList = new ArrayList();
                string value = ApplicationSettings.GetSettingValue("Program_LastOperator", false, "");

                if (!String.IsNullOrEmpty(value))
                {
                    retList.AddRange(value.Split(','));
                    retList.Remove("");
                }
                return retList;
            }

            set
            {
                string valueToStore = "";
                string checkValue = "";

                // Value not empty?
                if (value.Count > 0)
                {
                    // Get all the values
                    foreach (string tmpValue in value)
                    {
                        checkValue = tmpValue.Trim();
                        if (checkValue != "")
                        {
                            valueToStore += tmpValue + ",";
                        }
                    }

                    // Remove the last comma? (,)
                    if (valueToStore.EndsWith(","))
                    {
                        valueToStore.Substring(0, valueToStore.Length - 1);
                    }

                    ApplicationSettings.SaveSettingValue("Program_LastOperator", valueToStore, false);
                }
            }
        }

        /// <summary>
        /// Same comma-joined list format and empty-list rule as the other list properties.
        /// </summary>
        public static ArrayList Program_LastPNC
        {
            get
            {
                ArrayList retList = new ArrayList();
                string value = ApplicationSettings.GetSettingValue("Program_LastPNC", false, "");

                if (!String.IsNullOrEmpty(value))
                {
                    retList.AddRange(value.Split(','));
                    retList.Remove("");
                }
                return retList;
            }

            set
            {
                string valueToStore = "";
                string checkValue = "";

                // Value not empty?
                if (value.Count > 0)
                {
                    // Get all the values
                    foreach (string tmpValue in value)
                    {
                        checkValue = tmpValue.Trim();
                        if (checkValue != "")
                        {
                            valueToStore += tmpValue + ",";
                        }
                    }

                    // Remove the last comma? (,)
                    if (valueToStore.EndsWith(","))
                    {
                        valueToStore.Substring(0, valueToStore.Length - 1);
                    }

                    ApplicationSettings.SaveSettingValue("Program_LastPNC", valueToStore, false);
                }
            }
        }
        #endregion

        #region "Verification Settings"

        /// <summary>
        /// Plain integer with a default of VER_DEF_COVERAGE, which is 50; a missing entry is
        /// created as "50".
        /// </summary>
        public static int Verify_Coverage
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Verify_Coverage", false, VER_DEF_COVERAGE);
                if (value == "")
                {
                    return VER_DEF_COVERAGE;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Verify_Coverage", value.ToString(), false);
            }
        }


        // Verification related
        public static bool Verify_Enabled
        {
            // Plain flag with a default of false.
            get
            {
                string value = ApplicationSettings.GetSettingValue("Verify_Enabled", false, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Verify_Enabled", value.ToString(), false);
            }
        }
        #endregion

        #region "PNC Update Settings"

        // Update settings
        public static bool UpdateSettings_EnableLog
        {
            // Plain flag with a default of false.
            get
            {
                string value = ApplicationSettings.GetSettingValue("UpdateSettings_EnableLog", false, false);
                if (value == "")
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("UpdateSettings_EnableLog", value.ToString(), false);
            }
        }

        /// <summary>
        /// Kept as a single string; unlike Utility_PNCList, it is not split into a list.
        /// </summary>
        public static string UpdateSettings_PNCList
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("UpdateSettings_PNCList", false, "");
                if (value == "")
                {
                    return "";
                }
                return value;
            }

            set
            {
                ApplicationSettings.SaveSettingValue("UpdateSettings_PNCList", value, false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 0.
        /// </summary>
        public static int UpdateSettings_UpdateType
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("UpdateSettings_UpdateType", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("UpdateSettings_UpdateType", value.ToString(), false);
            }
        }
        #endregion

        #region "Communication Settings"

        /// <summary>
        /// Port number with a default of COMM_DEF_PORT, which is 1. It is returned as an int.
        /// </summary>
        public static int Communication_SerialPort
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Communication_SerialPort", false, COMM_DEF_PORT);
                if (value == "")
                {
                    return COMM_DEF_PORT;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Communication_SerialPort", value.ToString(), false);
            }
        }

        /// <summary>
        /// A missing entry is created as "True".
        /// </summary>
        public static bool Communication_LimitSpeed
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Communication_LimitSpeed", false, true);
                if (value == "")
                {
                    return true;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Communication_LimitSpeed", value.ToString(), false);
            }
        }

        public static int Communication_MaximumSpeed
        {
            get
            {
                // A missing entry is created as "115200". Stored text is parsed with
                // Convert.ToInt32 and not range-checked.
                string value = ApplicationSettings.GetSettingValue("Communication_MaximumSpeed", false, 115200);
                if (value == "")
                {
                    return 1152000;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Communication_MaximumSpeed", value.ToString(), false);
            }
        }

        /// <summary>
        /// A missing entry is created as "True".
        /// </summary>
        public static bool AutoSetChunkSize
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("AutoSetChunkSize", false, true);
                if (value == "")
                {
                    return true;
                }
                else
                {
                    return Convert.ToBoolean(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("AutoSetChunkSize", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 16384 (2^14). The value is not range-checked, so zero or
        /// a negative number passes through.
        /// </summary>
        public static int ChunkSize
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("ChunkSize", false, 16384);
                if (value == "")
                {
                    return 16384;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("ChunkSize", value.ToString(), false);
            }
        }

        /// <summary>
        /// Shares VER_DEF_COVERAGE as its default, so a missing entry is created as 50.
        /// </summary>
        public static int MaxRetries
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("MaxRetries", false, VER_DEF_COVERAGE);
                if (value == "")
                {
                    return VER_DEF_COVERAGE;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("MaxRetries", value.ToString(), false);
            }
        }
        #endregion

        #region "Utility Settings"

        /// <summary>
        /// Checks length only: any 12-character string passes, whatever its characters. A
        /// 17-character colon-separated form fails, and a null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool Utility_ValidateMacAddress(string macAddress)
        {
            if (macAddress.Length == 12)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks length only, accepting exactly 9 characters. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool Utility_ValidatePNC(string pnc)
        {
            if (pnc.Length == 9)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks length only, accepting exactly 2 characters. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool Utility_ValidateELC(string elc)
        {
            if (elc.Length == 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks length only, accepting exactly 8 characters. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool Utility_ValidateSN(string sn)
        {
            if (sn.Length == 8)
            {
                return true;
            }
            return false;
        }

        // Programming Setting
        // Spare board
        public static ArrayList Utility_SpareBoardCodeList
        {
            // Same comma-joined list handling as the Program list properties: the first empty item
            // is removed on read, and blank items are skipped on write.
            get
            {
                ArrayList retList = new ArrayList();
                string value = ApplicationSettings.GetSettingValue("Utility_SpareBoardCodeList", false, "");

                if (!String.IsNullOrEmpty(value))
                {
                    retList.AddRange(value.Split(','));
                    retList.Remove("");
                }
                return retList;
            }

            set
            {
                // An empty list leaves the stored entry unchanged, so this setter cannot clear the
                // list.
                string valueToStore = "";
                string checkValue = "";

                // Value not empty?
                if (value.Count > 0)
                {
                    // Get all the values
                    foreach (string tmpValue in value)
                    {
                        checkValue = tmpValue.Trim();
                        if (checkValue != "")
                        {
                            valueToStore += tmpValue + ",";
                        }
                    }

                    // Remove the last comma? (,)
                    if (valueToStore.EndsWith(","))
                    {
                        valueToStore.Substring(0, valueToStore.Length - 1);
                    }

                    ApplicationSettings.SaveSettingValue("Utility_SpareBoardCodeList", valueToStore, false);
                }
            }
        }

        /// <summary>
        /// Same comma-joined list handling, stored under its own key separate from
        /// UpdateSettings_PNCList.
        /// </summary>
        public static ArrayList Utility_PNCList
        {
            get
            {
                ArrayList retList = new ArrayList();
                string value = ApplicationSettings.GetSettingValue("Utility_PNCList", false, "");

                if (!String.IsNullOrEmpty(value))
                {
                    retList.AddRange(value.Split(','));
                    retList.Remove("");
                }
                return retList;
            }

            set
            {
                string valueToStore = "";
                string checkValue = "";

                // Value not empty?
                if (value.Count > 0)
                {
                    // Get all the values
                    foreach (string tmpValue in value)
                    {
                        checkValue = tmpValue.Trim();
                        if (checkValue != "")
                        {
                            valueToStore += tmpValue + ",";
                        }
                    }

                    // Remove the last comma? (,)
                    if (valueToStore.EndsWith(","))
                    {
                        valueToStore.Substring(0, valueToStore.Length - 1);
                    }

                    ApplicationSettings.SaveSettingValue("Utility_PNCList", valueToStore, false);
                }
            }
        }


        /// <summary>
        /// Plain integer with a default of 0.
        /// </summary>
        public static int Utility_LastSelectedSpareBoardCode
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Utility_LastSelectedSpareBoardCode", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Utility_LastSelectedSpareBoardCode", value.ToString(), false);
            }
        }

        /// <summary>
        /// Plain integer with a default of 0.
        /// </summary>
        public static int Utility_LastSelectedPNC
        {
            get
            {
                string value = ApplicationSettings.GetSettingValue("Utility_LastSelectedPNC", false, 0);
                if (value == "")
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(value);
                }
            }

            set
            {
                ApplicationSettings.SaveSettingValue("Utility_LastSelectedPNC", value.ToString(), false);
            }
        }
        #endregion

        #region "Common Settings"
        // This method is used to manipulate the settings using the explicit tags in the configuration file
        // This searches for the requested elementName. If it does not exist, a new one is created with the default
        // value specified in defaultValue.
        // IMPORTANT: If the elementName does not exist, because the file has possible been removed, the settings class will
        // recreate the settings entry
        private static string GetSettingValue(string elementName, bool decrypt, object defaultValue, ClientSettingsSection section)
        {
            // Follows the same lookup and create-on-missing steps as the public overload, but on a
            // section the caller supplies. When an entry is created, the Configuration opened here
            // is the one that gets saved.
            try
            {
                //打开应用程序可执行文件的配置文件
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);

                // A null section is turned into a ConfigurationErrorsException, so the catch below
                // reports it together with the element name.
                if (section == null)
                    throw new ConfigurationErrorsException();

                SettingElement element = section.Settings.Get(elementName);

                if (element == null)
                {
                    if (decrypt)
                    {
                        // Defaults for encrypted settings are encrypted before storage, so a new
                        // entry has the same form the setter would write. The trimmed ToString
                        // text is what gets encrypted; for example, false becomes "False".
                        defaultValue = SecurityHelper.EncryptString(defaultValue.ToString().Trim());
                    }
                    element = CreateSettingElement(elementName, defaultValue);
                    section.Settings.Add(element);
                    // ForceSave makes the section be written even if the configuration system does
                    // not mark it as modified.
                    section.SectionInformation.ForceSave = true;
                    // Read before saving: Mono's configuration clears the element's ValueXml when it saves.
                    string createdValue = element.Value.ValueXml.InnerText;
                    config.Save();

                    // The caller gets the plain value, as from an existing entry.
                    return decrypt ? SecurityHelper.DecryptString(createdValue) : createdValue;
                }
                else
                {
                    string settingValue = element.Value.ValueXml.InnerText.Trim();
                    if (String.IsNullOrEmpty(settingValue))
                    {
                        // Blank existing text falls back to the default's ToString. A bool default
                        // gives "True" or "False", and an int default gives its decimal digits.
                        settingValue = defaultValue.ToString();
                    }

                    if (decrypt)
                    {
                        settingValue = SecurityHelper.DecryptString(settingValue);
                    }

                    return settingValue;
                }
            }
            catch (ConfigurationErrorsException ex)
            {
                // Only ConfigurationErrorsException is caught. The element name is added to the
                // message, and the original exception is not kept as InnerException.
                throw new ConfigurationErrorsException(string.Format("<Error reading application settings: [{0}] > " + Environment.NewLine + Environment.NewLine + "Message: {1}",
                                                            elementName, ex.Message));
            }
        }

        /// <summary>
        /// Public entry point on the main settings section. Every call reopens the configuration
        /// file, and reading a missing entry also saves the file, so properties are not cheap to
        /// call in loops.
        /// </summary>
        public static string GetSettingValue(string elementName, bool decrypt, object defaultValue)
        {
            try
            {
                //打开应用程序可执行文件的配置文件
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                //读
                ClientSettingsSection section = GetConfigurationSectionbySectionName(config, "applicationSettings", "Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings");

                if (section == null)
                    throw new ConfigurationErrorsException();

                SettingElement element = section.Settings.Get(elementName);

                // A missing entry is created from defaultValue and saved at once. This is how a
                // fresh or stripped configuration file is filled in, one setting at a time, as its
                // properties are read.
                if (element == null)
                {
                    if (decrypt)
                    {
                        defaultValue = SecurityHelper.EncryptString(defaultValue.ToString().Trim());
                    }
                    element = CreateSettingElement(elementName, defaultValue);
                    section.Settings.Add(element);
                    section.SectionInformation.ForceSave = true;
                    // Read before saving: Mono's configuration clears the element's ValueXml when it saves.
                    string createdValue = element.Value.ValueXml.InnerText;
                    config.Save();

                    // The caller gets the plain value, as from an existing entry.
                    return decrypt ? SecurityHelper.DecryptString(createdValue) : createdValue;
                }
                else
                {
                    // The text is trimmed before the blank test, so an entry holding only
                    // whitespace counts as blank and gets the default.
                    string settingValue = element.Value.ValueXml.InnerText.Trim();
                    if (String.IsNullOrEmpty(settingValue))
                    {
                        settingValue = defaultValue.ToString();
                    }

                    if (decrypt)
                    {
                        settingValue = SecurityHelper.DecryptString(settingValue);
                    }

                    return settingValue;
                }
            }
            catch (ConfigurationErrorsException ex)
            {
                // Wraps only configuration errors, keeping the element name. FormatException and
                // other exceptions from SecurityHelper propagate unchanged.
                throw new ConfigurationErrorsException(string.Format("<Error reading application settings: [{0}]> " + Environment.NewLine + Environment.NewLine + " Message:{1}", elementName, ex.Message));
            }
        }

        // This function creates and encodes a new setting element from the default value if the element to be read doesn't exist.
        // In this case something is wrong and the settings entry is probably missing
        private static SettingElement CreateSettingElement(string elementName, object defaultValue)
        {
            SettingElement element = null;

            // Create the value node of the configuration element. This has to be an Xml element, to store the CDATA required
            SettingValueElement oValueElement = new SettingValueElement();

            // Create a dummy xmlDoc object, to allow the xml elements to be created from the created document classes
            XmlDocument doc = new XmlDocument();

            // Create the inner element value of the configuration element, and set its value to the defaultValue
            XmlNode settingValue = doc.CreateNode(XmlNodeType.Element, "value", string.Empty);

            if (defaultValue != null)
            {
                // The stored text is the trimmed ToString of the default, and the element is
                // serialized as a string, which is how every setting in this class is kept.
                settingValue.InnerText = defaultValue.ToString().Trim();

                // Set the required setting element, stored as a string
                element = new SettingElement(elementName, SettingsSerializeAs.String);
            }
            else
            {
                settingValue.InnerText = string.Empty;
            }

            // Assign the new setting value xml node to the value node of the configuration element
            oValueElement.ValueXml = settingValue;

            // Assign the configuration element value to the required setting element
            element.Value = oValueElement;

            return element;
        }

        /// <summary>
        /// Returns null when the group is missing, when it has no section of that name, or when the
        /// section is not a ClientSettingsSection, because of the as cast.
        /// </summary>
        private static ClientSettingsSection GetConfigurationSectionbySectionName(Configuration cfg, string sectionGroupName, string sectionName)
        {
            //获取一个ConfigurationSectionGroup对象
            ConfigurationSectionGroup EsriServicePropertySectionGroup = cfg.GetSectionGroup(sectionGroupName);

            //声明一个ClientSettingsSection对象
            if (EsriServicePropertySectionGroup != null)
            {
                //从ConfigurationSectionGroup中获取配置节点
                ConfigurationSection targetsection = EsriServicePropertySectionGroup.Sections[sectionName];
                ClientSettingsSection section = targetsection as ClientSettingsSection;
                return section;
            }
            return null;
        }

        /// <summary>
        /// Writes to any named ClientSettingsSection in the given group; the UserName and Password
        /// setters use it for their second section. Encryption is applied before the element is
        /// created, so a new element starts with the stored form.
        /// </summary>
        private static void SaveSettingValue(string elementName, string elementValue, bool encrypt, string sectionGroupName, string sectionName)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                ClientSettingsSection section = GetConfigurationSectionbySectionName(config, sectionGroupName, sectionName);

                if (section == null)
                    throw new ConfigurationErrorsException();

                // Probably not needed....
                section.SectionInformation.ForceSave = true;

                // Get elements list
                SettingElement element = section.Settings.Get(elementName);

                if (encrypt)
                {
                    // A null elementValue throws NullReferenceException from Trim. That exception
                    // is not a ConfigurationErrorsException, so it passes through unwrapped.
                    elementValue = SecurityHelper.EncryptString(elementValue.Trim());
                }

                // Element doesn't exist? Create element
                if (element == null)
                {
                    element = CreateSettingElement(elementName, elementValue);
                    section.Settings.Add(element);
                    section.SectionInformation.ForceSave = true;
                }

                // Set new element value
                element.Value.ValueXml.InnerText = elementValue.Trim();

                // Save app config. and refresh
                config.Save(SC.ConfigurationSaveMode.Modified);
                // RefreshSection makes later ConfigurationManager reads reload this section from
                // disk instead of using a cached copy.
                ConfigurationManager.RefreshSection(sectionName);
            }
            catch (ConfigurationErrorsException ex)
            {
                throw new ConfigurationErrorsException(string.Format("<Error writing application settings: [{0}]> {1}Message:{2}",
                                                        elementName, Environment.NewLine, ex.Message));
            }
        }
        // Saves the required setting valuebased on the element name passed, a new element value and whether or not to store it encrypted
        private static void SaveSettingValue(string elementName, string elementValue, bool encrypt)
        {
            // Main-section writer used by property setters. The value is trimmed before storage,
            // with or without encryption, so leading and trailing spaces are not kept.
            try
            {
                // Open the current configuration file
                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                ClientSettingsSection section = GetConfigurationSectionbySectionName(config, "applicationSettings", "Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings");

                if (section == null)
                    throw new ConfigurationErrorsException();

                // Probably not needed....
                section.SectionInformation.ForceSave = true;

                // Get elements list
                SettingElement element = section.Settings.Get(elementName);

                if (encrypt)
                {
                    elementValue = SecurityHelper.EncryptString(elementValue.Trim());
                }

                // Element doesn't exist? Create element
                if (element == null)
                {
                    element = CreateSettingElement(elementName, elementValue);
                    section.Settings.Add(element);
                }

                // Set new element value
                element.Value.ValueXml.InnerText = elementValue.Trim();

                // Save app config. and refresh
                config.Save(SC.ConfigurationSaveMode.Modified);
                // Refreshes by the section's own name, so later ConfigurationManager reads see the
                // saved value.
                ConfigurationManager.RefreshSection(section.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException ex)
            {
                // Same wrapping as the read path: only configuration errors are caught, and the
                // element name is added to the message.
                throw new ConfigurationErrorsException(string.Format("<Error writing application settings: [{0}]> {1}Message:{2}",
                                                        elementName, Environment.NewLine, ex.Message));
            }
        }

        // Checks if the setting with a particular name exists
        public static bool Exists(string elementName)
        {
            // Unlike GetSettingValue, this only looks: it never creates an entry, never saves, and
            // does not catch configuration errors, so a damaged file throws to the caller.
            bool bExists = true;

            Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
            ClientSettingsSection section = GetConfigurationSectionbySectionName(config, "applicationSettings", "Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings");
            if (section == null)
            {
                // A missing section reports false rather than throwing.
                return bExists = false;
            }

            SettingElement element = section.Settings.Get(elementName);
            if (element == null)
            {
                bExists = false;
            }

            return bExists;
        }
        #endregion
    }
}
