/*
 * Declares the shared values of a compliance run: the two test categories, the individual tests,
 * the state each test reports, and the Signal values used inside the assembly.
 */
namespace Sytavio.Sidekick.Compliance
{
    public enum TestCategory
    {
        DaasTest,
        MacsTest
    }

    public enum ComplianceTest
    {
        RamLoader_BootActivation,
        RamLoader_BoardSelection,
        RamLoader_NullBoardSelection,
        RamLoader_SilenceAfterBoardSelection,
        RamLoader_MoveStack,
        RamLoader_RetrieveInfo,
        RamLoader_ChangeBaudRate,
        RamLoader_Read,
        RamLoader_Erase,
        RamLoader_Program,
        AncRead_Firmware_ANC,
        AncRead_Configuration_ANC,
        AncRead_HW_ID,
        FactoryAlarm
    }

    public enum TestState
    {
        Waiting,
        Running,
        Passed,
        Failed,
        NotAvailable,
        Skipped
    }

    internal enum Signal
    {
        Empty,
        Init,
        Entry,
        Exit,
        StartTests,
        ExecuteTests,
        QuitTests,
        Failure,
        DaasTestsCompleted,
        MacsTestsCompleted,
        Completed,
        CheckBusSilent,
        CheckBusSilentCompleted,
        /// <summary>
        /// MaxSignal comes last, so its numeric value equals the number of signals declared before
        /// it (13).
        /// </summary>
        MaxSignal
    }
}
