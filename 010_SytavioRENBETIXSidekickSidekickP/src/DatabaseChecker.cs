/*
 * Decides which status message to report about the local database, combining update-age checks
 * based on the stored last-update and last-exit dates with connection and content checks against
 * the local database. Check runs the date tests first and lets the database results overwrite
 * their message, so a database problem takes precedence over an update warning. The two database
 * tests write their error text into ConnectionError, which Check then copies into Message.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using SidekickPC.Localization;
using System.Globalization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class DatabaseChecker
    {
        public DatabaseChecker() { }

        //Keep last connection error for log
        public string ConnectionError { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// return the message to display
        /// </summary>
        /// <returns></returns>
        internal string Check()
        {
            // Message is not cleared first, so when no branch below assigns it, Check returns the
            // value left by an earlier call or by a caller.
            if (this.IsMaximumNoUpdateTimeExpired())
            {
                Message = Resources.frmMain_UpdateExpired;
            }
            else if (this.IsUpdateWarningTimeElapsed())
            {
                // hh is the 12-hour clock, which tt pairs with an AM or PM marker in the culture
                // of the program language.
                Message = Resources.frmUpdate_lbl_LastUpdate + Environment.NewLine +
                            ApplicationSettings.LastUpdateDate.ToString("ddd d MMM yyyy hh:mm:ss tt", 
                            CultureInfo.CreateSpecificCulture(ApplicationSettings.Program_LanguageID)) + Environment.NewLine +
                            string.Format(Resources.frmMain_UpdateWarningTime, 
                            ApplicationSettings.UpdateWarningTime.ToString());
            }

            // A failed open replaces any update message with the connection error; on success
            // ConnectionError is cleared, so a non-null value after IsEmpty can only come from
            // that query failing.
            if (!this.IsSQLConnectionAvailable())
            {
                Message = ConnectionError;
            }
            else
            {
                ConnectionError = null;
                if (this.IsEmpty())
                {
                    Message = Resources.frmMain_EmptyDatabase;
                }
                else if (ConnectionError != null)
                {
                    Message = ConnectionError;
                }
            }

            return Message;
        }

        /// <summary>
        /// check database connection
        /// </summary>
        /// <returns></returns>
        public bool IsSQLConnectionAvailable()
        {
            // Opens a fresh connection only to prove the database is reachable, and the finally
            // block closes and disposes it whether or not Open succeeded; ConnectionError is
            // written on failure and never cleared here.
            bool returnValue = true;

            SqlConnection connectionDB = null;
            try
            {
                connectionDB = new SqlConnection(ApplicationSettings.LocalDB_ConnectionString);
                connectionDB.Open();
            }
            catch (Exception ex)
            {
                ConnectionError = Resources.frmUpdate_msgLocalDBError + Environment.NewLine + "<" + Program.Diagnostic.GetErrorMessage(ex.Message, ex) + ">";
                returnValue = false;
            }
            finally
            {
                if (connectionDB != null && connectionDB.State != ConnectionState.Closed)
                    connectionDB.Close();
                if (connectionDB != null)
                    connectionDB.Dispose();
            }

            return returnValue;
        }

        /// <summary>
        /// cheeck database integrity and content and search in table "BillOfMaterial" count
        /// </summary>
        /// <returns>IsEmpty</returns>
        public bool IsEmpty()
        {
            // Returns true when BillOfMaterial has a count of zero or less, or when the query
            // returns null, since count then stays 0.
            bool returnValue = false;
            int count = 0;
            string cmdSql = "Select Count(*) from BillOfMaterial";
            SqlConnection connectionDB = new SqlConnection(ApplicationSettings.LocalDB_ConnectionString);
            SqlCommand command = new SqlCommand(cmdSql, connectionDB);
            command.Transaction = null;
            command.CommandTimeout = ApplicationSettings.LocalDB_CommandTimeout;
            command.CommandType = CommandType.Text;

            // doNotCloseConnection is fixed at false, so the connection is opened here and closed
            // again in finally.
            var doNotCloseConnection = false;

            try
            {
                if (doNotCloseConnection == false && connectionDB.State == ConnectionState.Closed)
                    connectionDB.Open();

                object result = command.ExecuteScalar();

                if (result != null)
                    count = Convert.ToInt32(result);

                if (count <= 0)
                    returnValue = true;
            }
            catch (Exception ex)
            {
                // On error the method returns false and leaves the error in ConnectionError for
                // the caller to report.
                ConnectionError = Resources.frmUpdate_msgLocalDBError + Environment.NewLine + "<" + ex.Message + ">";
            }
            finally
            {
                if (doNotCloseConnection == false && connectionDB.State != ConnectionState.Closed)
                {
                    connectionDB.Close();
                    connectionDB.Dispose();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// check last date update and now
        /// </summary>
        /// <returns></returns>
        public bool IsMaximumNoUpdateTimeExpired()
        {
            bool returnValue = false;
            // A current time earlier than the last exit date counts as expired outright, without
            // looking at the update age.
            if (DateTime.Compare(DateTime.Now, ApplicationSettings.LastExitDate) >= 0)
            {
                TimeSpan span = DateTimeExtensions.GetLeftDays(ApplicationSettings.LastUpdateDate, DateTime.Now);
                // The day count is the whole-day part of span.TotalDays with its sign flipped: a
                // span of -12.7 days gives 12, which is expired when MaximumNoUpdateTime is 10,
                // because the test is strictly greater than.
                int nombreJours = (int)((int)span.TotalDays * -1);
                if (nombreJours > ApplicationSettings.MaximumNoUpdateTime)
                {
                    returnValue = true;
                }
            }
            else
            {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// check last date update and now
        /// </summary>
        /// <returns></returns>
        public bool IsUpdateWarningTimeElapsed()
        {
            bool returnValue = false;
            TimeSpan span = DateTimeExtensions.GetLeftDays(ApplicationSettings.LastUpdateDate, DateTime.Now);
            int nombreJours = (int)((int)span.TotalDays * -1);
            // Unlike the expiry test this one uses >=, so with UpdateWarningTime 7 a count of
            // exactly 7 days already warns; LastExitDate is not consulted.
            if (nombreJours >= ApplicationSettings.UpdateWarningTime)
            {
                returnValue = true;
            }
            return returnValue;
        }

    }
}
