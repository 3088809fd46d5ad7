namespace Sytavio.Bridge.Interfaces.DishCare
{
    using Sytavio.RENBETIX.SRec;

    /// <summary>
    /// Defines a file merger for DishCare products.
    /// This file merger should be able to combine two given files (firmware + configuration)
    /// and return an merged ISRecord object.
    /// </summary>
    public interface IDishCareFileMerger
    {
        /// <summary>
        /// Merges the given firmware ISRecord with the configuration ISRecord.
        /// </summary>
        /// <returns>
        /// An <see cref="ISRecord"/> object containing the given <i>firmware</i>
        /// merged with the given <i>configuration</i>.
        /// </returns>
        ISRecord Merge(ISRecord firmware, ISRecord configuration);
    }
}
