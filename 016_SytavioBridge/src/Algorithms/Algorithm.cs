using System;
using Sytavio.Bridge.ServiceData;
using Sytavio.MIT.Interfaces.Utilities;
using static Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;

namespace Sytavio.Bridge.Algorithms
{
    /// <summary>
    /// The Rulerdelegate that's responsible for figuring out "compatible firmware and board"
    /// </summary>
    public delegate bool FirmwareCompatibilityRulerDelegate(string firmwareIDBeforeProgramming, string firmwareCode, string hardwareID, string firmware);

    /// <summary>
    /// Another ruler... this one gets the actual firmware code since the fwCode from the board might have been "wrong"
    /// </summary>
    public delegate string RetrieveActualFirmwareCodeRulerDelegate(string currentFirmwareCode, string firmwareContent);

    /// <summary>
    /// Interface to work with algorithms in a common way
    /// </summary>
    public interface IAbstractAlgorithm
    {
        Utilities.ITypeInstantiatorFactory InstantiatorFactory { get; set; }
        
        #region API
        bool CheckHardwareCompatibility { get; set; } //property to enable the check of the hardware in the board before the start of programming
        /// <summary>
        /// This value is a uint, while IProgrammer exposes it as an int.
        /// </summary>
        uint MaximumCommunicationSpeed { get; set; } //property for de support for special speed... normally it starts with 9600...

        #region Read-Only Status Info
        bool IDDataProgrammed { get; } //flag to know if the identification data was or not programmed to the board.

        int SerialNumber { get; set; } //property to get or set the serial number information
        int Prog { get; } //property to get numeric identification of the program made with the dburidg.sdb database
        BridgeDataSet.BridgeDataTableRow SelectedRecord { get; }
        
        string AdditionalInformation { get; } //property to get the additional information about the programming process
        string InitialFirmwareID { get; } //property to get the firmware identification before the programming process
        string FinalFirmwareID { get; } //property to get the firmware identification after the programming process
        string InitialFirmwareID1 { get; } //property to get the firmware identification of the second module before the programming process
        string FinalFirmwareID1 { get; } //property to get the firmware identification of the second module after the programming process
        string FirmwareFirstModule { get; } //propery to get the firmware version of the firset module

        // PncParameters and BmParameters have been added due to bus FS-71474
        string PncParametersFirstModule { get; } //propery to get the Pnc firmware version of the firset module
        string BmParametersFirstModule { get; } //propery to get the Bm firmware version of the firset module

        #endregion
        #endregion

        #region Generic API
        bool HardwareTest { get; set; } //property to enable the hardware test.
        /// <summary>
        /// Null means the board ID comes from the selected record. DefaultBoardId may also be null.
        /// </summary>
        Nullable<byte> BoardIdOverride { get; set; } //set the board id overriding the selected record.
        Nullable<byte> DefaultBoardId { get; } //get the default board id.

        void Initialize(); //method to initialize an algorithm during or after creation.
        void VerifyDatasetRecords( //method to verify all the records in the dataset. The idea is only report errors.
            BridgeDataSet ds,
            SDFManager initialSDF);

        /// <summary>
        /// A null or empty boardCodeToUse lets the record data decide. When verifyOnly is true, the
        /// selection is for verification only.
        /// </summary>
        void RecordSelection( //method to execute the programming algorithm
            BridgeDataSet ds,     //the dataset with all the programming information
            string boardCodeToUse, //the supported board code from the board... if null or empty the information in the node will take precedence
            SDFManager initialSDF,
            bool verifyOnly);

        /// <summary>
        /// The times are passed by ref so the algorithm can report the measured durations back to
        /// the caller.
        /// </summary>
        void BoardConfiguration(  //method to enable the board to be used
            ref int progrTime,  //Specify the required time to program the information in the board
            ref int writeTime,  //Specify the required time for the microcontroller in you board to internally save programmed configuration
            ref int totalVerifyTime,   //Specify the total time spent in event verification
            ref int extraVerifyTime);  //Specify the extra time required to verify data

        void VerifyBoardConfiguration( //method to enable code verifying in a board
            ref int totalVerifyTime,   //Specify the total time spent in event verification
            ref int extraVerifyTime);  //Specify the extra time required to verify data
        #endregion

        #region Static Areas Support
        /// <summary>
        /// API for erasing only firmware areas
        /// </summary>
        void RestrictProgrammingToFirmware();

        /// <summary>
        /// API for erasing only configuration areas
        /// </summary>
        void RestrictProgrammingToConfiguration();

        /// <summary>
        /// Internal API for setting up configuration regarding erase areas
        /// </summary>
        void SetupAreasToErase(MemoryArea[] areasToErase);
        #endregion

        #region Events
        event AbstractAlgorithm.AlgorithmEventHandler AlgorithmEvent; //notification of the events in the algorithm object
        #endregion
    }
}
