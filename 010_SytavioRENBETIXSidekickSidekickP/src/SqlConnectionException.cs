using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The local database cannot be reached. At start-up MainForm still enables Update, so the
    /// connection can be set and the database downloaded.
    /// </summary>
    public class SqlConnectionException : Exception
    {
        public SqlConnectionException(string message)
            : base(message)
        {
        }
    }
}
