namespace Sytavio.Bridge.Interfaces.FoodPreservation
{
    using Sytavio.RENBETIX.SRec;

    /// <summary>
    /// Defines a file merger for food preservation products.
    /// This file merger should be able to combine two given files (firmware + storage)
    /// and return an merged ISRecord object.
    /// </summary>
    public interface IFoodPreservationFileMerger
    {
        /// <summary>
        /// Merges the given firmware ISRecord with the storage ISRecord.
        /// </summary>
        /// <returns>
        /// An <see cref="ISRecord"/> object containing the given <i>firmware</i>
        /// merged with the given <i>storage</i>.
        /// </returns>
        ISRecord Merge(ISRecord firmware, ISRecord storage);
    }
}
