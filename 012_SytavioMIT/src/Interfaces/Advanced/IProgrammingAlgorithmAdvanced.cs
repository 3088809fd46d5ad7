/*
 * Repeats the methods and event of IProgrammingAlgorithm without inheriting from it, then exposes
 * the collaborators an algorithm works through: settings, logger, the device adapter, executors,
 * S-record splitters, shifters and mergers, plugin helpers, progress and timing services. Every
 * property has only a getter, so none can be reassigned through this interface.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IProgrammingAlgorithmAdvanced {

        // Utility

        SetupInfo Setup ();

        void SetupCollaborators ();

        void ExecuteProgram (ContentAndType[] contentsToProgram);

        void ExecuteErase ();

        void ExecuteBootProtection ();

        void TearDown ();

        ContentAndType[] ExecuteRead ();

        event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

        // Properties

        ISettings Settings { get; }

        ILogger Logger {get;}

        IDaasLibAdapter DaasLib {get;}

        ISRecordChunkDivider Divider {get;}

        IPluginUploader Uploader {get;}

        IApplianceProxy Appliance {get;}

        IPluginActivator Activator {get;}

        IProgrammingExecutor ProgramExecutor {get;}

        IRestartingExecutor RestartExecutor {get;}

        /// <summary>
        /// EraseExecutor and Erase expose different interfaces that declare the same
        /// EraseMemoryMaps signature.
        /// </summary>
        IErasingExecutor EraseExecutor {get;}
        
        ISRecordSplitter Splitter {get;}

        ISRecordFactory SrecFactory {get;}

        ISRecordSectorSplitter SectorSplitter {get;}

        IAreaSectorSplitterGrouper AreaSplittergrouper {get;}

        IRelativeAddressComputer RelAddrComputer {get;}

        ITimeService TimeService {get;}

        IProcedureProgressNotifier Notifier {get;}

        IContentSizeComputer SizeComputer {get;}

        /// <summary>
        /// RetrieveContents and RetrieveContentsExtflash share one type, so callers choose by
        /// property and not by type; Erase and EraseExtflash, and NormalProgram and
        /// NormalProgramExtflash, pair the same way.
        /// </summary>
        IRetrieveContents RetrieveContents {get;}

        IRetrieveContents RetrieveContentsExtflash {get;}

        ISRecordChunkAddressShifter Shifter {get;}

        ISRecordChunkMerger Merger {get;}

        IReadingExecutor ReadExecutor {get;}

        IMoveStack Move {get;}

        ISRecordRowCompleter Completer {get;}

        IBurstPreparer Preparer {get;}

        IChangeBaudRate BaudChange {get;}

        IRetrieveInfo RetrieveInfo {get;}

        IErase Erase {get;}
        
        IBootProtection BootProtector {get;}

        IErase EraseExtflash {get;}

        ISelectSector SelectSector {get;}

        IBurstProgram BurstProgram {get;}

        INormalProgram NormalProgram {get;}

        INormalProgram NormalProgramExtflash { get; }

        IGatewayActivator GatewayActivator { get; }
    }
}
