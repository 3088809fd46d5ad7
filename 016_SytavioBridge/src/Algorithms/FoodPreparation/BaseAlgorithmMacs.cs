/*
 * Programs a board by passing a single message to a PC3 configurator. RecordSelection loads each
 * dataset record, then reads the Message setting from the first PIF file of the last selected
 * record. BoardConfiguration later hands that message to the configurator, which is bound to the
 * same protocol, so RecordSelection has to run first. Verification only reports a notice, and
 * requests to program only part of the board or to erase memory areas throw.
 */
namespace Sytavio.Bridge.Algorithms.FoodPreparation
{
    using System;
    using System.Linq;
    using Sytavio.Bridge.Interfaces;
    using Sytavio.Bridge.Interfaces.FoodPreparation;
    using Sytavio.Bridge.Protocols;
    using Sytavio.Bridge.Services;
    using Sytavio.Bridge.ServiceData;
    using Sytavio.Bridge.Utilities;
    using Sytavio.MIT.Interfaces.Utilities;
    using static Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;

    public class BaseAlgorithmMacs : AbstractAlgorithm
    {
        public BaseAlgorithmMacs(AbstractProtocol protocol, ISDFFactory sdfFactory)
            : base(sdfFactory)
        {
            this.Protocol = protocol;
            // Registered once per instance, and the translator is given this algorithm.
            this.Protocol.RegisterEventTranslator(new ProgrammingEventTranslator(this));
        }

        private AbstractProtocol Protocol { get; set; }

        private string MacsMessageToSend { get; set; }

        public override void Initialize()
        {
        }

        public override void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF)
        {
            this.LoadRecords(ds);
        }

        private void LoadRecords(BridgeDataSet ds)
        {
            // Each row becomes SelRecord in turn before LoadRecord(true) runs. After the loop
            // SelRecord holds the last row, and with an empty table it keeps its earlier value.
            foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
            {
                this.SelRecord = row;
                this.LoadRecord(true);
            }
        }

        public override void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly)
        {
            this.LoadRecords(ds);
            // Only the first PIF file loaded for the last record is used, and its first interface
            // must carry the Message custom setting.
            var initSdf = this.SDFFactory.LoadPIFFiles(this.SelRecord).FirstOrDefault();
            this.MacsMessageToSend = initSdf.Interfaces[0].CustomSettings["Message"];
            // Both null and empty values throw, so a successful selection always leaves a
            // non-empty message for BoardConfiguration.
            if (string.IsNullOrEmpty(this.MacsMessageToSend))
            {
                throw new BridgeException("Cannot find setting Message in the section [PC3] of the service data file.");
            }
        }

        protected override void QuickConfigurationCheck()
        {
        }

        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
        }

        /// <summary>
        /// The time counters passed by reference are left unchanged. The logger and the
        /// configurator are each set up with the protocol before the stored message is sent.
        /// </summary>
        public override void BoardConfiguration(
            ref int progrTime,
            ref int writeTime,
            ref int totalVerifyTime,
            ref int extraVerifyTime)
        {
            var logger = BridgeFactory.Instance.GetService<IBridgeLogger>();
            logger.Setup(this.Protocol);

            var configurator = BridgeFactory.Instance.GetService<IConfiguratorPc3>();
            configurator.Setup(this.Protocol);
            configurator.ConfigureWithMacsMessage(this.MacsMessageToSend);
        }

        public override void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // Reports a notice at 100 percent instead of verifying, and the time counters stay
            // unchanged.
            this.SendEvent("Verify is not supported on this platform.");
        }

        public override void RestrictProgrammingToFirmware()
        {
            throw new NotImplementedException(
                "Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        public override void RestrictProgrammingToConfiguration()
        {
            throw new NotImplementedException(
                "Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        public override void SetupAreasToErase(MemoryArea[] areasToErase)
        {
            throw new NotImplementedException(
                "Programming only firmware or only configuration is a functionality that is not supported on this platform.");
        }

        public event ProgrammingAlgorithmEventHandler ProgrammingEvent;

        /// <summary>
        /// Raises ProgrammingEvent only when a handler is attached. The four trailing counters are
        /// always zero.
        /// </summary>
        private void SendEvent(string message, int percent = 100)
        {
            if (this.ProgrammingEvent != null)
            {
                this.ProgrammingEvent(this, new ProgrammingAlgorithmEventArgs(message, percent, 0, 0, 0, 0));
            }
        }
    }
}
