namespace Sytavio.RENBETIX.Sidekick.Common.Settings
{
    public static class Constants
    {
        /// <summary>
        /// The update chosen on the update screen, stored in UpdateSettings_UpdateType and handed
        /// to DbUpdater.Invoke; the numbers match UpdateType's (Quick is the fast full update).
        /// </summary>
        public enum DBUpdateType
        {
            NotDefined = 0,
            Quick = 1,
            Incremental = 2,
            PNC = 3,
            UploadLog = 4
        }
    }
}
