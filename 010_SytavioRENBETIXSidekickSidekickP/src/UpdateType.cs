namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Update numbers of DbUpdater and the /test mode, the same as Constants.DBUpdateType's.
    /// Full and incremental updates stay below PNC_UPDATE, since only those store the update
    /// time.
    /// </summary>
    internal static class UpdateType
    {
        public const int FULL_UPDATE = 0;
        public const int INCREMENTAL_UPDATE = 2;
        public const int PNC_UPDATE = 3;
        public const int UPLOAD_LOG = 4;
        public const int Ping = 5;
        public const int FULL = FULL_UPDATE;
        public const int INCREMENTAL = INCREMENTAL_UPDATE;
    }
}
