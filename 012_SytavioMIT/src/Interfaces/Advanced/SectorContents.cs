namespace Sytavio.MIT.Interfaces.Advanced
{
    /// <summary>
    /// Sector content structure
    /// </summary>
    public struct SectorContents
    {
        #region Constructors

        /// <summary>
        /// Type constructor
        /// </summary>
        /// <param name="info">The sector info</param>
        /// <param name="contents">The sector contents</param>
        public SectorContents(SectorInfo info, Sytavio.RENBETIX.SRec.ISRecord contents)
        {
            this.info = info;
            // This is a struct, so copies are independent for info, but all copies share the same
            // ISRecord contents object.
            this.contents = contents;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Information about the sector
        /// </summary>
        public SectorInfo info;

        /// <summary>
        /// Actual contents relative to the sector
        /// </summary>
        public Sytavio.RENBETIX.SRec.ISRecord contents;

        #endregion
    }
}
