/*
 * Builds a SQL Server connection from catalog, server, timeout and credential settings, and
 * gathers the settings for one update run into a single property bag. LocalDBConnection stores its
 * constructor arguments and then creates a SqlConnection at once from a string made by
 * SqlConnectionStringBuilder. It never opens that connection. UpdateSettings holds only
 * auto-properties, including the running BackgroundWorker and its DoWorkEventArgs, so one object
 * can carry the UI values, database and web service credentials and the worker context to the
 * update code.
 */
using System;
using System.Web.Services.Protocols;
using System.ComponentModel;
#region Sytavio References
using Sytavio.ClientDbUpdater.localhost;
#endregion

namespace Sytavio.ClientDbUpdater
{
    public class LocalDBConnection
    {
        /// <summary>
        /// Created once in the constructor, and the private fields below have no setters, so the
        /// connection string stays fixed for the life of the object.
        /// </summary>
        private System.Data.SqlClient.SqlConnection _connection;
        private string initial_catalog = string.Empty;
        private string datasource = string.Empty;
        private decimal timeout;
        private bool winauth;
        private string user = string.Empty;
        private string password = string.Empty;

        public LocalDBConnection(string initial_catalog,
                            string datasource,
                            decimal timeout,
                            bool winauth,
                            string user,
                            string password)
        {
            this.initial_catalog = initial_catalog;
            this.datasource = datasource;
            this.timeout = timeout;
            this.winauth = winauth;
            this.user = user;
            this.password = password;


            // Must come after every field is assigned, because GetLocalConnectionString reads
            // them; the connection is only constructed here, not opened.
            _connection = new System.Data.SqlClient.SqlConnection(GetLocalConnectionString());
        }

        public System.Data.SqlClient.SqlConnection Connection
        {
            get 
            {
                return _connection;
            }
        }

        /// <summary>
        /// Null catalog, server, user or password values become empty strings before they reach the
        /// builder. Windows authentication turns on integrated security, while SQL authentication
        /// sets the user and password and keeps PersistSecurityInfo true, so the password remains
        /// in the connection's ConnectionString after it is opened.
        /// </summary>
        private string GetLocalConnectionString()
        {
            System.Data.SqlClient.SqlConnectionStringBuilder LocalConnectionString = new System.Data.SqlClient.SqlConnectionStringBuilder();
            LocalConnectionString.InitialCatalog = initial_catalog ?? string.Empty;
            LocalConnectionString.DataSource = datasource ?? string.Empty;
            // The int cast truncates the decimal toward zero, so a timeout of 15.9 becomes 15
            // seconds.
            LocalConnectionString.ConnectTimeout = (int)timeout;
            if (winauth){
                LocalConnectionString.IntegratedSecurity = true;
                LocalConnectionString.PersistSecurityInfo = false;
            }
            else{
                LocalConnectionString.PersistSecurityInfo = true;
                LocalConnectionString.UserID = user ?? string.Empty;
                LocalConnectionString.Password = password ?? string.Empty;
            }
            return LocalConnectionString.ConnectionString;
        }
    }

    // An object contain all information comming from the GUI 
    // BLog,TimeOut,
    public class UpdateSettings
    {
        public UpdateSettings() { }        

        public string ApplicationName { get; set; }

        public Version ApplicationVersion { get; set; }

        /// <summary>
        /// Lets code that holds only the settings reach the running worker's event arguments, for
        /// example to set Cancel or Result.
        /// </summary>
        public DoWorkEventArgs Event_arguments { get; set; }

        public BackgroundWorker Worker { get; set; }

        public bool BLog { get; set; }

        public decimal Db_command_timeout { get; set; }

        public string Initial_catalog { get; set; }

        public string Datasource { get; set; }

        public decimal Connection_timeout { get; set; }

        public bool Win_authorization { get; set; }

        public string Db_user { get; set; }

        public string Db_password { get; set; }

        public decimal Ws_connection_timeout { get; set; }

        public string Ws_url { get; set; }

        public string Ws_user { get; set; }

        public string Ws_password { get; set; }

        public int UpdateType { get; set; }

        public string ProgrammingLogTable { get; set; }

        public string Ex_Program_supportFilesFolder { get; set; }
        public bool Ex_Program_commandLineOptions_WebLoadTestMode { get; set; }

        public DateTime Ex_ApplicationSettings_LastUpdateDate { get; set; }
        public bool Ex_ApplicationSettings_SDFDebug { get; set; }

        public bool Fast_FullUpdate { get; set; }

        public int Ex_ApplicationSettings_MaximumNoUpdateTime { get; set; }
        public int Ex_ApplicationSettings_UpdateWarningTime { get; set; }

        public DateTime Ex_ApplicationSettings_LicenseExpirationDate { get; set; }
        public int Ex_ApplicationSettings_LicenseExpirationWarningTime { get; set; }
    }
}
