/*
 * Loads the inspection settings from the application settings at construction: the bus sniffing
 * time in seconds, and the product line parsed by name, ignoring case.
 */
using Sytavio.BoardDetector.Interfaces;
using Sytavio.BoardDetector.Properties;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using System;

namespace Sytavio.BoardDetector.Services
{
    internal class InspectionSettings : IInspectionSettings
    {
        #region Constructors

        public InspectionSettings()
        {
            this.BusSniffingDurationInSeconds = Settings.Default.BusSniffingDurationInSeconds;
            // A name that matches no ProductLine member makes Enum.Parse throw, so construction
            // fails.
            this.ProductLineToConsider = (ProductLine)Enum.Parse(typeof(ProductLine), Settings.Default.ProductLineToConsider, true);
        }

        #endregion

        #region IInspectionSettings implementation

        public int BusSniffingDurationInSeconds { get; set; }
        public ProductLine ProductLineToConsider { get; set; }

        #endregion
    }
}
