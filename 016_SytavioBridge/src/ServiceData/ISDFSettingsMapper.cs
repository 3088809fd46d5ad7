namespace Sytavio.Bridge.ServiceData
{
    /// <summary>
    /// Defines a PIF file properties mapper.
    /// </summary>
    public interface ISDFSettingsMapper
	{
        /// <summary>
        /// Maps the specified SDF file.
        /// </summary>
        /// <param name="sdfManager">
        /// The SDF file to map attributes
        /// </param>
        /// <param name="eraseBeforeProgramming">
        /// Whether the SDF will perform a mass erase before attempting to program.
        /// </param>
        /// <param name="settings">
        /// Some driver settings. Like: a C2 800 will need to map the AVR_ERASE_SEQUENCE.
        /// </param>
        void Map(SDFManager sdfManager, bool? eraseBeforeProgramming, object settings = null);
	}
}
