using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
    /// <summary>
    /// What the host offers a command assembly: the device connection, references, tests and
    /// firmware routines, and the state of the running procedure.
    /// </summary>
    public interface IHostInterface
    {
        bool Connected { get; }
        string Firmware { get; }
        string Platform { get; }
        bool TestProcedure { get; }
        bool TroubleshootingProcedure { get; }
        string CommandName { get; }
        string TestName { get; }
        string TroubleshootingStepName { get; }
        EventType Event { get; }
        Form ParentForm { get; }

        void ResetDevice(int waitMilliseconds, bool bConnectAgain);
        bool ConnectDevice();
        void Wait(int waitMilliseconds);
        void SendCommandToDevice(int commandCode);
        /// <summary>
        /// The array and count are passed by ref, so the call may replace the caller's array; read
        /// extraData again after the call instead of keeping an earlier reference to it.
        /// </summary>
        CommandResult SendCommandToDevice(int commandCode, int extraDataLength, ref byte[] extraData, ref int resBytes);

        int GetEnumerationItemValue(string enumerationName, string itemName, string itemCode);
        int GetEnumerationItemValue(string enumerationName, string itemName);

        ReferenceType GetReferenceType(string referenceName);
        double ReadReference(string referenceName, bool forceRead);
        void WriteReference(string referenceName, double value);
        /// <summary>
        /// Every value comes back through a ref parameter, so each argument must be an assigned
        /// variable before the call.
        /// </summary>
        void GetReferenceProperties(string referenceName, ref float minGraphLimit, ref float maxGraphLimit, ref float minValue, ref float maxValue, ref bool checkLimits, ref float valMultiplier, ref float valOffset, ref int valPrecision);
        void SetReferenceProperties(string referenceName, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, float valMultiplier, float valOffset, int valPrecision);
        /// <summary>
        /// This overload adds inverseRatio and the display mode to the values of the shorter one;
        /// SetReferenceProperties has the same pair of overloads.
        /// </summary>
        void GetReferenceProperties(string referenceName, ref float minGraphLimit, ref float maxGraphLimit, ref float minValue, ref float maxValue, ref bool checkLimits, ref float valMultiplier, ref float valOffset, ref int valPrecision, ref bool inverseRatio, ref ReferenceDisplayType showShowMode);
        void SetReferenceProperties(string referenceName, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, float valMultiplier, float valOffset, int valPrecision, bool inverseRatio, ReferenceDisplayType showShowMode);
        void SetPhysicalReferenceProperties(string referenceName, int Address, int MemoryOffset, string dataType);
        void GetPhysicalReferenceProperties(string referenceName, ref int Address, ref int MemoryOffset, ref string dataType);
        void AddCalculatedReference(string referenceName, ReferenceType type, float initialValue, float minGraphLimit, float maxGraphLimit, float minValue, float maxValue, bool checkLimits, int valPrecision, ReferenceDisplayType showMode, string units, string description, string enumerationName);
        void RemoveCalculatedReference(string referenceName);
        void HideReference(string referenceName);
        void ShowReference(string referenceName);

        void TestEnd(TestResult testResult);
        void ShowTest(string testName);
        void HideTest(string testName);
        List<KeyValuePair<string, bool>> ListAllTests();

        int GetFirmwareFunctionAddress(string Name);
        int GetFirmwareVariableAddress(string Name);
        int ExecuteFirmwareRoutine(int physicalAddress);
        int ExecuteFirmwareRoutine(int physicalAddress, int param);
        int ExecuteFirmwareRoutine(string variableName);
        int ExecuteFirmwareRoutine(string variableName, int param);

        CultureInfo GetSelectedCulture();
    }

    /// <summary>
    /// Adds access to one item of a multi-item reference and to string references.
    /// </summary>
    public interface IHostInterface2 : IHostInterface
    {
        /// <summary>
        /// These overloads sit beside those of IHostInterface rather than replacing them, so a
        /// caller holding IHostInterface2 can still read and write a reference without an offset.
        /// </summary>
        double ReadReference(string referenceName, bool forceRead, int offset);
        string ReadStringReference(string referenceName);
        void WriteReference(string referenceName, double value, int offset);
    }
}
