/*
 * Defines the contracts the host exposes for diagnosing boards. IHostInterface3 extends
 * IHostInterface2 with board detection and identification, retrievers for configuration, loads and
 * alarm history, data-flash access as long operations, and the reading, writing and describing of
 * named references and enumerations. The types chain together: IConfigurationRetriever.Result
 * yields the ConfigurationReport array that ILoadConfigurationRetriever.Retrieve takes, and
 * Retrieve returns the LoadTestsDescriptor that ILoadActivator.Setup takes. RegistrationToken
 * calls IMessageNotifier.ActivateToken and DeactivateToken, and MacsAddressInterpreter implements
 * IMacsAddressInterpreter.
 */
using System;
using System.Collections.Generic;

using Sytavio.Sidekick.Diagnostics.Protocols.Macs;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
    public interface IHostInterface3 : IHostInterface2 {
        
        DetectionReport MACS_BoardsReport { get; }
        Identification MACS_GetBoardIdentification(BoardId? id);
        IConfigurationRetriever MACS_GetConfigurationRetriever();

        IMessageNotifier MACS_GetMessageNotifier();

        ILoadActivator MACS_GetLoadActivator();

        ILoadConfigurationRetriever MACS_GetLoadConfigurationRetriever();

        /// <summary>
        /// Operation is passed by ref, so an implementation may replace the caller's ILongOperation
        /// variable as well as read it.
        /// </summary>
        object MACS_GetLongOperationResult(ref ILongOperation Operation);

        /// <summary>
        /// Reader is also passed by ref, so the caller's variable may be reassigned by the
        /// implementation.
        /// </summary>
        void MACS_SavingDataFlash(ref ILongOperation Reader, BoardId board, uint startAddress, uint endAddress);

        ILongOperation MACS_ReadingDataFlash(BoardId board,
            uint startAddress,
            uint endAddress);

        IMessageInspector<M> MACS_GetMessageInspector<M>() where M : MacsMessage;
        IActionRepeater MACS_GetActionRepeater();
        IAlarmHistoryRetriever MACS_GetAlarmHistoryRetriever();


        void UpdateLog();

        /// <summary>
        /// Writes a specified value of a reference
        /// </summary>
        /// <param name="referenceName">Name of reference</param>
        /// <param name="value">New value of the reference</param>
        /// <param name="id">Id board</param>
        void WriteReference(string referenceName, double value, BoardId? id);

        void AddCalculatedReference(string referenceName, ReferenceType reftype, double initialValue, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, int valPrecision, ShowMode showMode, string units, string description, string enumerationName, DataType type, int items, string displayName, VariableType varType, BoardId? board, OriginType origin, ProductLine productLine);

        void RemoveCalculatedReference(string referenceName, BoardId? board);

        double ReadReference(string referenceName, bool forceRead, BoardId? board);

        double ReadReference(string referenceName, bool forceRead, int offset, BoardId? board);

        SidekickPCEnumerations GetItemsOfEnum(BoardId board, string EnumerationName);

        MemoryReferenceItem GetMemoryReferenceItem(string referenceName, BoardId? board);

        BitFieldItemsCollection GetAssociatedBitFields(string referenceName, BoardId? board);

        int GetEnumerationItemValue(BoardId board, string enumerationName, string itemName, string itemCode);

        int GetEnumerationItemValue(BoardId board, string enumerationName, string itemName);

        ReferenceType GetReferenceType(BoardId? board, string referenceName);

        /// <summary>
        /// Every property comes back through a ref parameter, and ref requires each argument
        /// variable to be definitely assigned before the call.
        /// </summary>
        void GetReferenceProperties(BoardId board, string referenceName,
                                                   ref float minGraphLimit, ref float maxGraphLimit,
                                                   ref float minValue, ref float maxValue, ref bool checkLimits,
                                                   ref float valMultiplier, ref float valOffset, ref int valPrecision,
                                                   ref bool inverseRatio, ref ReferenceDisplayType showShowMode);

        /// <summary>
        /// Takes the same properties in the same order as GetReferenceProperties, by value.
        /// </summary>
        void SetReferenceProperties(BoardId board, string referenceName, float minGraphLimit, float maxGraphLimit,
                                                   float minValue, float maxValue, bool checkLimits,
                                                   float valMultiplier, float valOffset, int valPrecision, bool inverseRatio,
                                                   ReferenceDisplayType showShowMode);

        /// <summary>
        /// Returns the variable address
        /// </summary>
        /// <param name="Name">Variable name</param>
        int GetFirmwareVariableAddress(BoardId board, string Name);

        void ShowReference(string referenceName, BoardId? board);

        void HideReference(string referenceName, BoardId? board);

        List<byte> ReadMemoryRange(int startAddress, int stopAddress, int bank);

        void AddDiagnosticTest(string serviceData, string name, string description, string displayName, string commandName, double paramValue, string insertBy);

        SidekickPCEnumerations GetItemsOfEnum(string EnumerationName);
    }

    public interface ILoadActivator {
        void Setup(LoadTestsDescriptor tests);
        void Set(LoadConfiguration load, bool active);
        void Teardown();
    }

    public interface ILoadConfigurationRetriever
    {
        LoadTestsDescriptor Retrieve(ConfigurationReport[] configurationReports);
    }

    /// <summary>
    /// The progress callback defaults to null, so callers may run the operation without progress
    /// reporting.
    /// </summary>
    public interface ILongOperation
    {
        TimeSpan Duration { get; }
        void Execute(Action<byte> progressNotifier = null);
        void Cancel();
    }

    /// <summary>
    /// MacsAddressInterpreter implements this with a one-byte layout of five unit bits and three
    /// distinctive bits.
    /// </summary>
    public interface IMacsAddressInterpreter
    {
        MacsAddress Decode(byte encodedAddress);
        byte Encode(MacsAddress macsAddress);
    }

    /// <summary>
    /// Inspect receives the request as a plain MacsMessage, while the executor is typed to R, which
    /// must derive from MacsMessage.
    /// </summary>
    public interface IMessageInspector<R> where R : MacsMessage
    {
        void Inspect(MacsMessage request, Action<R> inspectionExecutor);
    }

    /// <summary>
    /// RegistrationToken.Activate and Deactivate call ActivateToken and DeactivateToken with the
    /// token itself, after setting its State.
    /// </summary>
    public interface IMessageNotifier
    {
        RegistrationToken GetToken();
        void ActivateToken(RegistrationToken token);
        void DeactivateToken(RegistrationToken token);
        void Notify();
    }

    /// <summary>
    /// RegistrationToken starts tokens in Idle, Activate sets Listening and Deactivate sets
    /// Completed; RegistrationToken itself never sets Interrupted.
    /// </summary>
    public enum TokenState
    {
        Idle,
        Listening,
        Completed,
        Interrupted
    }

    /// <summary>
    /// In Boards.Info, TS1 and ALL use Null and every other entry uses FoodPreparation, so
    /// RetrieveId finds no board for the other lines.
    /// </summary>
    public enum ProductLine
    {
        Null,
        FoodPreparation,
        FoodPreservation,
        DishCare,
        FabricCare,
        // The host's own kinds of connected product, which have no boards in Boards.Info.
        MACS,
        DAAS,
        PlHotsurface,
        PLM,
        BCM,
        ezsteam,
    }
}
