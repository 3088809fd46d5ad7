namespace Sytavio.MIT.Algorithms.Utilities
{
    using System;
    using Interfaces.Utilities;
    using MIT.Utilities;
    using Components.SRecordManagement;

    /// <summary>
    /// This class checks that a give memory configuration or a srec list
    /// don't have an external flash memory area.
    /// 
    /// Inherit from this class to specify that a algorithm doesn't support
    /// external Flash.
    /// </summary>
    class NoExternalFlashChecker
    {
        /// <summary>
        /// Raise an exception if the memory area list has an external flash bank
        /// </summary>
        /// <param name="areas_list">the memory area list to check</param>
        public void Check(MemoryArea[] areas_list)
        {
            // Only the FlashExternal type is looked for; every other memory type passes.
            MemoryType[] lareas_types = new MemoryType[] { MemoryType.FlashExternal };
            MemoryArea[] ext_areas = new MemoryAreaFilter().Select(areas_list, lareas_types);
            ThrowIfNotEmpty(ext_areas);
        }

        /// <summary>
        /// Raise an exception if the contents list to program has srec with an external 
        /// flash memory component
        /// </summary>
        /// <param name="srec_list"></param>
        public void Check(ContentAndType[] srec_list)
        {
            MemoryType[] lareas_types = new MemoryType[] { MemoryType.FlashExternal };
            ContentAndType[] ext_srec = new SRecordFileFilter().Select(srec_list, lareas_types);
            ThrowIfNotEmpty(ext_srec);
        }

        /// <summary>
        /// The exception type signals that the platform lacks the feature; callers see it before
        /// any device access.
        /// </summary>
        private void ThrowIfNotEmpty(Array list)
        {
            if (list.Length > 0)
            {
                throw new NotImplementedException(
                    "External Flash is not available on this platform.");
            }
        }
    }
}
