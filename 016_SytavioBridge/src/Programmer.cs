/*
 * Programs and verifies target boards from the records of a BridgeDataSet. Each operation first
 * checks the data set against a schema embedded in the assembly, then picks one record and loads
 * from it a list of SDF entries, one per MCU. For each entry it builds a new protocol and
 * algorithm pair, checks the port, selects the record and runs the algorithm's configuration or
 * verification. Those two objects stay in shared fields afterwards, so the Repeat methods and the
 * pass-through properties act on whatever the last initialization left there. Protocol and
 * algorithm events are raised again as ProgrammingStatus and ExtraInformationRequired, and timing
 * and validation results are kept in fields for the caller to read afterwards.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Reflection;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.Bridge;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.Algorithms;
using Sytavio.Bridge.Utilities;
using System.Linq;
using Platform = Sytavio.Bridge.Utilities.Platform;

namespace Sytavio.Bridge
{
	/// <summary>
	/// Settings made through the properties are copied into the algorithm only when one of the
	/// initialization methods builds it, so change them before starting an operation.
	/// </summary>
	public class Programmer : IProgrammer
	{
		/// <summary>
		/// Picks the decoder in ByteArrayToString; ExtractResourceStreamFromBridgeCode uses only
		/// ASCII.
		/// </summary>
		private enum EncodingType { ASCII, Unicode, UTF7, UTF8 };

		/// <summary>
		/// Rebuilt for every MCU by ProgrammerInitialization or
		/// ProgrammerInitializationForFlashRunner; null until the first of these runs, and the
		/// pass-through properties fall back to defaults while it is null.
		/// </summary>
		protected IAbstractAlgorithm _AbstractAlgo = null;
		/// <summary>
		/// Replaced together with the algorithm on every initialization; the algorithm receives
		/// this instance, so the two must be created in this order.
		/// </summary>
		protected AbstractProtocol _AbstractProt = null;

		/// <summary>
		/// Taken from the first interface of the SDF, or from the algorithm's type name on the
		/// FlashRunner/WriteNow path; ComputeTimeout asserts that it is not empty.
		/// </summary>
		private string _AlgorithmName = "";
		private bool _bAlwaysReplaceFirmware = false;
		private bool _bCheckHardwareCompatibility = false;
		private bool _bLog = false;
		/// <summary>
		/// Default name, also restored by the LogFile setter when given null or an empty string.
		/// </summary>
		private string _LogFile = "BRIDGE.LOG";
		private bool _bSkipVerifyAfterProgramming = false;
		private bool _bStoreIDData = true;
		private bool _bWriteFLASH;
		private int _i32AdditionalVerifyTime = 0;
		/// <summary>
		/// Caller's cap on the baud rate; ComputeMaxBaudRateAndTimeout applies it only when it is
		/// above zero and below the SDF maximum.
		/// </summary>
		private int _i32MaximumCommunicationSpeed;
		private int _i32MicroProgrammingTime = 0; // clock time
		private int _i32MicroWriteTime = 0; // clock time
		private int _i32Port = 0;
		private int _i32TotalTime = 0;
		private int _i32TotalVerifyTime = 0;
		/// <summary>
		/// Validation counters and texts are reset at the start of ValidateDataSet and filled by
		/// ValidationHandler.
		/// </summary>
		private int _i32ValidationErrorsCount = 0;
		private int _i32ValidationWarningsCount = 0;
		private string _ValidationErrors = "";
		private string _ValidationWarnings = "";
		/// <summary>
		/// Private setters, so only the two Restrict methods set these flags and nothing in this
		/// class clears them again.
		/// </summary>
		private bool ProgramOnlyFirmware { get; set; }
		private bool ProgramOnlyConfiguration { get; set; }
		/// <summary>
		/// Null means no erase areas were given, and SetupRequestToProgramPartially then skips
		/// SetupAreasToErase.
		/// </summary>
		private MemoryArea[] AreasToErase { get; set; }
		/// <summary>
		/// Rebuilt for every MCU so that status messages carry that MCU's index and count.
		/// </summary>
		private EventsMessageTranslator event_translator;

		/// <summary>
		/// Passed unchanged, null included, to the algorithm factory at each initialization.
		/// </summary>
		public bool? EraseBeforeProgramming { get; set; }

		public bool Log
		{
			get
			{
				return _bLog;
			}

			set
			{
				_bLog = value;
			}
		}
		/// <summary>
		/// Null or empty falls back to the default name rather than being stored, so the getter
		/// never returns an empty string.
		/// </summary>
		public string LogFile { get { return _LogFile; } 
			set { 
				if (value == null || value == "") { 
					_LogFile = "BRIDGE.LOG"; 
					return; 
				} 
				_LogFile = value; } 
		}

		/// <summary>
		/// Gets or sets the check hardware compatibility 
		/// </summary>
		/// <value>
		/// The check hardware compatibility
		/// </value>
		public bool CheckHardwareCompatibility
		{
			get
			{
				// While an algorithm exists its own value is reported; the field is the value a
				// new algorithm receives.
				return (_AbstractAlgo != null) ? _AbstractAlgo.CheckHardwareCompatibility : _bCheckHardwareCompatibility;
			}

			set
			{
				// The field is updated in both branches so the setting survives when the
				// initialization methods replace the algorithm.
				if (_AbstractAlgo != null)
				{
					_AbstractAlgo.CheckHardwareCompatibility = value;
					_bCheckHardwareCompatibility = value;
				}
				else
				{
					_bCheckHardwareCompatibility = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets the maximum communication speed 
		/// </summary>
		/// <value>
		/// The maximum communication speed value
		/// </value>
		public int MaximumCommunicationSpeed
		{
			get
			{
				// After ProgrammerInitialization the algorithm holds the effective speed, so with
				// an SDF maximum of 115200 and a cap of 0 this returns 115200, not 0.
				return (_AbstractAlgo != null) ? (int)_AbstractAlgo.MaximumCommunicationSpeed : _i32MaximumCommunicationSpeed;
			}

			set
			{
				if (_AbstractAlgo != null)
				{
					// A negative value wraps when cast to uint on the algorithm side, while the
					// field keeps the signed value.
					_AbstractAlgo.MaximumCommunicationSpeed = (uint)value;
					_i32MaximumCommunicationSpeed = value;
				}
				else
				{
					_i32MaximumCommunicationSpeed = value;
				}
			}
		}

		public string AdditionalInformation
		{
			get
			{
                // Empty string while no algorithm has been built; the following ID and module
                // properties follow the same rule.
                return (_AbstractAlgo != null) ? _AbstractAlgo.AdditionalInformation : "";
			}
		}

        public string InitialFirmwareID
        {
            get
            {
                return (_AbstractAlgo != null) ? _AbstractAlgo.InitialFirmwareID : "";
            }
        }

        public string InitialFirmwareID1
        {
            get
            {
                return (_AbstractAlgo != null) ? _AbstractAlgo.InitialFirmwareID1 : "";
            }
        }

        public string FinalFirmwareID
        {
            get
            {
                return (_AbstractAlgo != null) ? _AbstractAlgo.FinalFirmwareID : "";
            }
        }

        public string FinalFirmwareID1
        {
            get
            {
                return (_AbstractAlgo != null) ? _AbstractAlgo.FinalFirmwareID1 : "";
            }
        }

        public string FirmwareFirstModule
        {
            get
            {
                return (_AbstractAlgo != null) ? _AbstractAlgo.FirmwareFirstModule : "";
            }
        }

        public string PncParametersFirstModule
        {
            get
            {
                return (_AbstractAlgo != null) ? _AbstractAlgo.PncParametersFirstModule : "";
            }
        }

        public string BmParametersFirstModule
        {
            get
            {
                return (_AbstractAlgo != null) ? _AbstractAlgo.BmParametersFirstModule : "";
            }
        }

        public bool IDDataProgrammed
        {
            get
            {
                // False whenever no algorithm exists.
                return (_AbstractAlgo != null && _AbstractAlgo.IDDataProgrammed);
            }
        }

		/// <summary>
		/// RepeatProgramming and RepeatVerify refuse to run while this is null.
		/// </summary>
		public BridgeDataSet.BridgeDataTableRow SelectedRecord
		{
			get
			{
				return (_AbstractAlgo != null) ? _AbstractAlgo.SelectedRecord : null;
			}
		}

		/// <summary>
		/// This flag, AlwaysReplaceFirmware, SkipVerifyAfterProgramming and StoreIDData are handed
		/// to the algorithm factory at initialization, so a change counts from the next operation
		/// on.
		/// </summary>
		public bool WriteFlash
		{
			get
			{
				return _bWriteFLASH;
			}

			set
			{
				_bWriteFLASH = value;
			}
		}

		public bool AlwaysReplaceFirmware
		{
			get
			{
				return _bAlwaysReplaceFirmware;
			}

			set
			{
				_bAlwaysReplaceFirmware = value;
			}
		}

		public bool SkipVerifyAfterProgramming
		{
			get
			{
				return _bSkipVerifyAfterProgramming;
			}

			set
			{
				_bSkipVerifyAfterProgramming = value;
			}
		}

		public bool StoreIDData { 
            get { 
                return _bStoreIDData;
            }
            set {
                _bStoreIDData = value;
            } 
        }

		/// <summary>
		/// Copied onto the algorithm just before each RecordSelection call.
		/// </summary>
		public int SerialNumber { get; set; }

		/// <summary>
		/// Passed to the protocol factory or protocol constructor at initialization; the port check
		/// reads the port back from the protocol object.
		/// </summary>
		public int Port
		{
			get
			{
				return _i32Port;
			}

			set
			{
				_i32Port = value;
			}
		}

		/// <summary>
		/// Timing values are in the units of AbstractProtocol.GetMillisecondCount and are valid
		/// after an operation has run.
		/// </summary>
		public int MicroWriteTime
		{
			get
			{
				return _i32MicroWriteTime;
			}
		}

		public int MicroprogrammingTime
		{
			get
			{
				return _i32MicroProgrammingTime;
			}
		}

		/// <summary>
		/// Set in every operation's finally block, so it also covers operations that threw.
		/// </summary>
		public int TotalTime
		{
			get
			{
				return _i32TotalTime;
			}
		}

		public int TotalVerifyTime
		{
			get
			{
				return _i32TotalVerifyTime;
			}
		}

		public int AdditionalVerifyTime
		{
			get
			{
				return _i32AdditionalVerifyTime;
			}
		}

		/// <summary>
		/// Refers to the last ValidateDataSet call, which every GetSDFList call makes.
		/// </summary>
		public int ValidationErrorsCount
		{
			get
			{
				return _i32ValidationErrorsCount;
			}
		}

		public string ValidationErrors
		{
			get
			{
				return _ValidationErrors;
			}

		}

		public int ValidationWarningsCount
		{
			get
			{
				return _i32ValidationWarningsCount;
			}

		}
		public string ValidationWarnings
		{
			get
			{
				return _ValidationWarnings;
			}
		}

		/// <summary>
		/// Empty until the first initialization.
		/// </summary>
		public string AlgorithmName
		{
			get
			{
				return _AlgorithmName;
			}
		}

        public bool EnableSingleBoardScenario { get; set; }

        public bool HardwareTest { get; set; }
		/// <summary>
		/// Both initialization methods set this to true, so a false value set beforehand is
		/// overwritten once an operation reaches initialization.
		/// </summary>
		public bool EnablePortManagement { get; set; }
		/// <summary>
		/// Copied to the algorithm only in ProgrammerInitialization; the FlashRunner/WriteNow path
		/// ignores it.
		/// </summary>
		public byte? BoardIdOverride { get; set; }

		public byte? DefaultBoardId
		{
			get
			{
				// Null while no algorithm exists.
				if(_AbstractAlgo != null)
				{
					return _AbstractAlgo.DefaultBoardId;
				}
				return null;
			}
		}

		public Sytavio.MIT.Interfaces.ILogger MitLogger
		{
			get
			{
				// Looked up from the factory singleton on every read, not cached.
				return Sytavio.Bridge.Services.BridgeFactory.Instance.GetService<MIT.Interfaces.ILogger>();
			}
		}

        /// <summary>
        /// Public so they can be replaced after construction; InstantiateAbstractProt and
        /// InstantiateAbstractAlgo read them at each initialization.
        /// </summary>
        public IAbstractAlgorithmFactory AlgoFactory { get; set; }
        public IAbstractProtocolFactory ProtocolFactory { get; set; }
        public ITypeInstantiatorFactory InstantiatorFactory { get; set; }
        public ServiceData.ISDFFactory SDFFactory { get; set; }

        public Programmer() : this(0)
        {
        }

        /// <summary>
        /// The algorithm factory receives the same SDF factory instance that is stored in
        /// SDFFactory.
        /// </summary>
        public Programmer(int connectionPort)
        {
            SDFFactory = new ServiceData.SDFFactory();
            InstantiatorFactory = new TypeInstantiatorFactory();
            ProtocolFactory = new AbstractProtocolFactory();
            AlgoFactory = new AbstractAlgorithmFactory(SDFFactory);

            this._i32Port = connectionPort;
            // Goes through the property; with no algorithm yet this only sets the field that later
            // initializations copy.
            this.CheckHardwareCompatibility = true;
        }

		/// <summary>
		/// Opens a throwaway connection, tries to reach the board and always closes the protocol
		/// again, returning true only when BoardConnect reports OK.
		/// </summary>
		public static bool CheckForConnection(string protocol, int connectionPort, int connectionSpeed)
		{
			DaasProtocol prot = null;
			ProtocolResult result;
            bool ReturnValue = false;

		    try
			{
				// Exact, case-sensitive match; any other name throws before a protocol exists, so
				// finally has nothing to close.
				if (protocol == "DAAS")
                {
                    prot = new DaasProtocol((short)connectionPort, (uint)connectionSpeed, 80);
                }
                else
                {
                    throw new BridgeException("Unknown protocol name: " + protocol + ".");
                }
                
				// The speed is passed again here besides the constructor argument.
				result = prot.BoardConnect(connectionSpeed);
				if (result == ProtocolResult.OK)
				{
					ReturnValue = true;
				}
			}
			finally
			{
				if (prot != null)
				{
					prot.Close();
				}
			}

			return ReturnValue;
		}

		/// <summary>
		/// Returns a new, empty typed data set for the caller to fill before programming.
		/// </summary>
		public static BridgeDataSet GetEmptyDataSet()
		{
			BridgeDataSet ds = new BridgeDataSet();

			return ds;
		}

		/// <summary>
		/// No board code means no row filter, and 0 means no extra verify percentage.
		/// </summary>
		public void DoProgramming(BridgeDataSet ds)
		{
			DoProgramming(ds, "", 0);
		}

		public void DoProgramming(BridgeDataSet ds, string boardCodeToUse)
		{
			DoProgramming(ds, boardCodeToUse, 0);
		}
		

		public void DoProgramming(BridgeDataSet ds, string boardCodeToUse, int extraVerifyPercentage)
		{
            DoProgramming(ds, boardCodeToUse, extraVerifyPercentage, ProgrammingDevice.DefaultProgrammingDevice);
		}

        /// <summary>
        /// Programs each MCU listed for the selected record in turn; any exception stops the loop,
        /// but the finally block still closes the port and records the total time.
        /// </summary>
        public void DoProgramming(BridgeDataSet ds, string boardCodeToUse, int extraVerifyPercentage, ProgrammingDevice programmingDevice)
        {
            int i32StartTime = AbstractProtocol.GetMillisecondCount();
            int i32MicroProgrammingTime = 0;
            int i32MicroWriteTime = 0;
            int i32TotalVerifyTime = 0;
            int i32AdditionalVerifyTime = 0;

            //init time computation (passage in programmer initialization)
            _i32MicroProgrammingTime = 0;
            _i32MicroWriteTime = 0;
            _i32TotalVerifyTime = 0;
            _i32AdditionalVerifyTime = 0;

            try
            {
                BridgeDataSet.BridgeDataTableRow bridgeRecord;
                List<ServiceData.SDFManager> SDFList;

                // Validates the data set, fixes the record to use and returns one SDF per MCU; it
                // throws on a bad or empty data set.
                SDFList = GetSDFList(ds, boardCodeToUse, out bridgeRecord);

                for (int mcuIndex = 0; mcuIndex < SDFList.Count; mcuIndex++)
                {
                    var SDF = SDFList[mcuIndex];

                    // The device path builds the protocol and algorithm from the record's platform
                    // alone and does not use the SDF.
                    if (programmingDevice == ProgrammingDevice.FlashRunner || programmingDevice == ProgrammingDevice.WriteNow)
                    {
                        // if MicromIP (FlashRunner or WriteNow), then special initialization
                        ProgrammerInitializationForFlashRunner(bridgeRecord, extraVerifyPercentage, mcuIndex, SDFList.Count, programmingDevice);
                    }
                    else
                    {
                        ProgrammerInitialization(bridgeRecord, SDF, extraVerifyPercentage, mcuIndex, SDFList.Count, programmingDevice);
                    }

                    // Throws when the protocol reports no port; tests the port only on the first
                    // MCU.
                    ManagePortOpening(mcuIndex);

                    // Record selection runs on the fresh algorithm for this MCU; false selects the
                    // programming path, VerifyProgramming passes true.
                    _AbstractAlgo.SerialNumber = SerialNumber;
                    // Select Record
                    _AbstractAlgo.RecordSelection(ds, boardCodeToUse, SDF, false);
                    NotifyStatus("Record Selection Done", mcuIndex, SDFList.Count);

                    // The algorithm reports its times through these ref locals, which are not
                    // reset between MCUs.
                    _AbstractAlgo.BoardConfiguration(ref i32MicroProgrammingTime, ref i32MicroWriteTime, ref i32TotalVerifyTime, ref i32AdditionalVerifyTime);
                    // Both initialization methods zero these fields at the start of every pass, so
                    // after the loop they hold only what was added during the last pass.
                    _i32MicroProgrammingTime += i32MicroProgrammingTime;
                    _i32MicroWriteTime += i32MicroWriteTime;
                    _i32TotalVerifyTime += i32TotalVerifyTime;
                    _i32AdditionalVerifyTime += i32AdditionalVerifyTime;
                }

                // Sent once after all MCUs, with percent 100.
                OnProgrammingStatus(new ProgEventArgs("Board Configuration Done", 100, 0, 0, 0));
            }
            finally
            {
                // Runs on success and failure alike; the port stays open when port management is
                // off.
                ManagePortClosing();

                _i32TotalTime = AbstractProtocol.GetMillisecondCount() - i32StartTime;
            }
        }

        /// <summary>
        /// Virtual so subclasses can change how the port is released.
        /// </summary>
        protected virtual void ManagePortClosing()
        {
            if (EnablePortManagement && _AbstractProt != null)
            {
                _AbstractProt.Close();
            }
        }

        /// <summary>
        /// Virtual hook; idx is the MCU index, and only index 0 gets the TestPort check, so later
        /// MCUs skip it.
        /// </summary>
        protected virtual void ManagePortOpening(int idx)
        {
            if (_AbstractProt.Port <= 0)
            {
                throw new BridgeException("COM port not assigned.");
            }

            if (idx == 0 && EnablePortManagement == true)
            {
                ProtocolResult result;
                result = _AbstractProt.TestPort();
                if (result != ProtocolResult.OK)
                {
                    // The message reads like "COM3 :" followed by the protocol's error text.
                    throw new BridgeException("COM" + _AbstractProt.Port.ToString() + " :" + AbstractProtocol.GetErrorString(result));
                }
            }
        }

        private void NotifyStatus(string msg, int idx, int mcu_count)
        {
            OnProgrammingStatus(CreateEventArgs(msg, idx, mcu_count));
        }

        private ProgEventArgs CreateEventArgs(string contents, int mcu_idx, int mcu_count)
        {
            // For "Record Selection Done" with index 0 of 2 the text becomes "Record Selection
            // Done (1/2)".
            string content = string.Format(contents + " ({0}/{1})", (mcu_idx + 1).ToString(), mcu_count.ToString());
            return CreateEventArgs(content);
        }
        private static ProgEventArgs CreateEventArgs(string message)
        {
            return new ProgEventArgs(message);
        }

        /// <summary>
        /// Same defaults as the matching DoProgramming overloads.
        /// </summary>
        public void VerifyProgramming(BridgeDataSet ds)
        {
            VerifyProgramming(ds, "", 0);
        }

        public void VerifyProgramming(BridgeDataSet ds, string boardCodeToUse)
        {
            VerifyProgramming(ds, boardCodeToUse, 0);
        }

        public void VerifyProgramming(BridgeDataSet ds, string boardCodeToUse, int extraVerifyPercentage)
        {
            VerifyProgramming(ds, boardCodeToUse, extraVerifyPercentage, ProgrammingDevice.DefaultProgrammingDevice);
        }
        
        /// <summary>
        /// Mirrors DoProgramming but runs VerifyBoardConfiguration and does not touch the
        /// programming and write times.
        /// </summary>
        public void VerifyProgramming(BridgeDataSet ds, string boardCodeToUse, int extraVerifyPercentage, ProgrammingDevice programmingDevice)
		{
			int i32StartTime = AbstractProtocol.GetMillisecondCount();

			int i32TotalVerifyTime = 0;
			int i32AdditionalVerifyTime = 0;

			// init time computation (passage in programmer initialization)
			_i32TotalVerifyTime = 0;
			_i32AdditionalVerifyTime = 0;

			try
			{
				BridgeDataSet.BridgeDataTableRow bridgeRecord;
				List<ServiceData.SDFManager> SDFList;

				SDFList = GetSDFList(ds, boardCodeToUse, out bridgeRecord);

                for (int mcu_index = 0; mcu_index < SDFList.Count; mcu_index++ )
                {
                    var SDF = SDFList[mcu_index];

                    if (programmingDevice == ProgrammingDevice.FlashRunner || programmingDevice == ProgrammingDevice.WriteNow)
                    {
                        // if MicromIP (FlashRunner or WriteNow), then special initialization
                        ProgrammerInitializationForFlashRunner(bridgeRecord, extraVerifyPercentage, mcu_index, SDFList.Count, programmingDevice);
                    }
                    else
                    {
                        ProgrammerInitialization(bridgeRecord, SDF, extraVerifyPercentage, mcu_index, SDFList.Count, programmingDevice);
                    }

                    // Same port checks as ManagePortOpening, written inline, so a subclass
                    // override of that method does not change this path.
                    if (_AbstractProt.Port <= 0)
                    {
                        throw new BridgeException("COM port not assigned.");
                    }

                    if (mcu_index == 0 && EnablePortManagement == true)
                    {
                        ProtocolResult result;
                        result = _AbstractProt.TestPort();
                        if (result != ProtocolResult.OK)
                        {
                            throw new BridgeException("COM" + _AbstractProt.Port.ToString() + " :" + AbstractProtocol.GetErrorString(result));
                        }
                    }
                    _AbstractAlgo.SerialNumber = SerialNumber;
                    // True selects the verify path in the algorithm's record selection.
                    _AbstractAlgo.RecordSelection(ds, boardCodeToUse, SDF, true);

                    NotifyStatus("Record Selection Done", mcu_index, SDFList.Count);
                    // Two status events per MCU: selection finished, then verification starting.
                    NotifyStatus("Verifying", mcu_index, SDFList.Count);

                    _AbstractAlgo.VerifyBoardConfiguration(ref i32TotalVerifyTime, ref i32AdditionalVerifyTime);

                    _i32TotalVerifyTime += i32TotalVerifyTime;
                    _i32AdditionalVerifyTime += i32AdditionalVerifyTime;
                }

                OnProgrammingStatus(new ProgEventArgs("Verify Done"));
			}
			finally
			{
				// Same closing rule as ManagePortClosing, written inline.
				if (EnablePortManagement && _AbstractProt != null)
				{
					_AbstractProt.Close();
				}

				_i32TotalTime = AbstractProtocol.GetMillisecondCount() - i32StartTime;
			}
		}

		/// <summary>
		/// Checks the records against each MCU's SDF without any port check or close; it always
		/// uses the default device path.
		/// </summary>
		public void VerifyDataSetRecords(BridgeDataSet ds)
		{
			int i32StartTime = AbstractProtocol.GetMillisecondCount();

			try
			{
				BridgeDataSet.BridgeDataTableRow bridgeRecord;
				List<ServiceData.SDFManager> SDFList;
				SDFList = GetSDFList(ds, "", out bridgeRecord);
                for (int mcu_index = 0; mcu_index < SDFList.Count; mcu_index++)
                {
                    var SDF = SDFList[mcu_index];
                    ProgrammerInitialization(bridgeRecord, SDF, 0, mcu_index, SDFList.Count, ProgrammingDevice.DefaultProgrammingDevice);
                    _AbstractAlgo.VerifyDatasetRecords(ds, SDF);
                }
                OnProgrammingStatus(new ProgEventArgs("Dataset Verify Done"));
			}
			finally
			{
				_i32TotalTime = AbstractProtocol.GetMillisecondCount() - i32StartTime;
			}
		}

		/// <summary>
		/// Runs the board configuration again with the protocol and algorithm left by the last
		/// initialization, without reloading the data set.
		/// </summary>
		public void RepeatProgramming()
		{
			int i32StartTime;
			i32StartTime = AbstractProtocol.GetMillisecondCount();

			_i32MicroWriteTime = 0;
			_i32MicroProgrammingTime = 0;
			_i32TotalTime = 0;
			_i32TotalVerifyTime = 0;
			_i32AdditionalVerifyTime = 0;

			try
			{
				// Needs a previous operation that built both objects and selected a record.
				if (_AbstractProt == null || _AbstractAlgo == null || _AbstractAlgo.SelectedRecord == null)
				{
					throw new BridgeException("Operation not avaiable.");
				}

				// The fields are passed by ref directly after being zeroed above, so they end up
				// holding just this run's times.
				_AbstractAlgo.BoardConfiguration(ref _i32MicroProgrammingTime, ref _i32MicroWriteTime, ref _i32TotalVerifyTime, ref _i32AdditionalVerifyTime);
				OnProgrammingStatus(new ProgEventArgs("Board Configuration Done", 100, 0, 0, 0));
			}
			finally
			{
				if (EnablePortManagement && _AbstractProt != null)
				{
					_AbstractProt.Close();
				}

				_i32TotalTime = AbstractProtocol.GetMillisecondCount() - i32StartTime;
			}
		}

		/// <summary>
		/// Verify counterpart of RepeatProgramming, with the same preconditions.
		/// </summary>
		public void RepeatVerify()
		{
			int i32StartTime;

			i32StartTime = AbstractProtocol.GetMillisecondCount();

			_i32MicroWriteTime = 0;
			_i32MicroProgrammingTime = 0;
			_i32TotalTime = 0;
			_i32TotalVerifyTime = 0;
			_i32AdditionalVerifyTime = 0;

			try
			{
				if (_AbstractProt == null || _AbstractAlgo == null || _AbstractAlgo.SelectedRecord == null)
				{
					throw new BridgeException("Operation not avaiable.");
				}

				_AbstractAlgo.VerifyBoardConfiguration(ref _i32TotalVerifyTime, ref _i32AdditionalVerifyTime);
				OnProgrammingStatus(new ProgEventArgs("Verify Done"));
			}
			finally
			{
				if (EnablePortManagement && _AbstractProt != null)
				{
					_AbstractProt.Close();
				}
				_i32TotalTime = AbstractProtocol.GetMillisecondCount() - i32StartTime;
			}
		}

		/// <summary>
		/// Uses the first interface of the first SDF; like every GetSDFList caller it revalidates
		/// the data set and resets the validation results.
		/// </summary>
		public string GetAdapterModuleName(BridgeDataSet ds, string boardCodeToUse)
		{
			BridgeDataSet.BridgeDataTableRow selRecord;
			List<ServiceData.SDFManager> SDFList;

			SDFList = GetSDFList(ds, boardCodeToUse, out selRecord);
			return SDFList[0].Interfaces[0].Adapter;
		}

		public string GetAlgorithmName(BridgeDataSet ds, string boardCodeToUse)
		{
			BridgeDataSet.BridgeDataTableRow selRecord;
			List<ServiceData.SDFManager> SDFList;

			SDFList = GetSDFList(ds, boardCodeToUse, out selRecord);
			return SDFList[0].Interfaces[0].Algorithm;
		}

        /// <summary>
        /// Setting one restriction leaves the other flag as it is, and the erase areas of the later
        /// call replace the earlier ones.
        /// </summary>
        public void RestrictProgrammingToFirmware(MemoryArea[] areas_to_erase)
        {
            // Program firmware only, no SLC data is programmed
            ProgramOnlyFirmware = true;
            AreasToErase = areas_to_erase;
        }
        public void RestrictProgrammingToConfiguration(MemoryArea[] areas_to_erase)
        {
            // Program parameter/SLC only, no firmware is programmed
            ProgramOnlyConfiguration = true;
            AreasToErase = areas_to_erase;
        }
        
        #region SDF - related


        /// <summary>
        /// Retrieves the list of SDF to be programmed in the current bridge program operation.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="boardCodeToUse"></param>
        /// <param name="selRecord"></param>
        /// <returns></returns>
        /// <exception cref="BridgeException">Empty dataset., The dataset contains more than one PNC., The dataset contains more than one ELC but the board code is not the same., The dataset does not contain the selected board code.</exception>
        protected virtual List<ServiceData.SDFManager> GetSDFList(BridgeDataSet ds, string boardCodeToUse, out BridgeDataSet.BridgeDataTableRow selRecord)
        {
            // Validation errors make this fail; warnings alone do not.
            if (!ValidateDataSet(ds))
            {
                throw new BridgeException("Bad dataset.");
            }
            BridgeDataSet.BridgeDataTableDataTable bridgeDataTable;

            bridgeDataTable = ds.BridgeDataTable;
            if (bridgeDataTable.Rows.Count == 0)
            {
                throw new BridgeException("Empty dataset.");
            }

            // Row 0 is the reference for the consistency checks; selRecord is reassigned after
            // sorting.
            selRecord = bridgeDataTable[0];
            string pnc = selRecord.PNC;
            string elc = selRecord.ELC;
            string bc = selRecord.BoardCode.Trim();

            // All rows must share the first row's PNC.
            foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
            {
                if (pnc != row.PNC)
                {
                    throw new BridgeException("The dataset contains more than one PNC.");
                }
                else
                {
                    // A row whose ELC differs from the first row's is accepted only if its trimmed
                    // board code equals the first row's, ignoring case; rows with the same ELC may
                    // have any board code.
                    if ((elc != row.ELC) && (String.Compare(bc, row.BoardCode.Trim(), true) != 0))
                    {
                        throw new BridgeException("The dataset contains more than one ELC but the board code is not the same.");
                    }
                }
            }

            // This is the table's shared default view, so the filter and sort set here remain on
            // the caller's data set after return.
            DataView dv = bridgeDataTable.DefaultView;
            if (boardCodeToUse == null || boardCodeToUse.Length == 0)
            {
                dv.RowFilter = "";
            }
            else
            {
                // Doubling single quotes keeps a board code such as O'1 a valid literal in the
                // filter expression.
                dv.RowFilter = "BoardCode='" + boardCodeToUse.Replace("'", "''") + "'";
            }
            // Applies to an empty board code too, though the earlier row count check already rules
            // that case out.
            if (dv.Count == 0)
            {
                throw new BridgeException("The dataset does not contain the selected board code.");
            }

            // sort foward first the Prog field record
            // sorting ensure that the first row will be the Prog field one
            dv.Sort = "Prog DESC";

            // now Prog field containing row is the first one
            selRecord = (BridgeDataSet.BridgeDataTableRow)dv[0].Row;

            // The SDF list comes only from the chosen record.
            var SDFList = SDFFactory.LoadPIFFiles(selRecord);
            return SDFList;
        }
        #endregion
        /// <summary>
        /// IMPLEMENTATION OF FLASH RUNNER PROGRAMMING.
        /// </summary>
        /// <param name="bridgeRecord"></param>
        /// <param name="extraVerifyPercentage"></param>
        /// <param name="mcu_index"></param>
        /// <param name="mcu_count"></param>
        /// <param name="programmingDevice"></param>
        private void ProgrammerInitializationForFlashRunner(BridgeDataSet.BridgeDataTableRow bridgeRecord, int extraVerifyPercentage, int mcu_index, int mcu_count, ProgrammingDevice programmingDevice)
        {
            // Stays 0 and is what the algorithm receives as its maximum communication speed on
            // this path.
            int ui32ActualTimeout = 0;

            this._i32MicroWriteTime = 0;
            this._i32MicroProgrammingTime = 0;
            this._i32TotalTime = 0;
            this._i32TotalVerifyTime = 0;
            this._i32AdditionalVerifyTime = 0;

            // Cleared first so that, if no protocol is created for the device, the null is what
            // the event wiring below meets.
            this._AbstractProt = null;
            this._AbstractAlgo = null;
            if (programmingDevice == ProgrammingDevice.FlashRunner)
            {
                this._AbstractProt = new FlashRunnerProtocol((short)this._i32Port);
            }
            else if (programmingDevice == ProgrammingDevice.WriteNow)
            {
                this._AbstractProt = new WriteNowProtocol((short)this._i32Port);
            }

            // Needs the protocol created just above, since the algorithm is built around it.
            _AbstractAlgo = InstantiateProgrammerAlgorithm(programmingDevice, bridgeRecord, mcu_index, mcu_count);

            _AlgorithmName = _AbstractAlgo.GetType().Name;
            _AbstractAlgo.CheckHardwareCompatibility = this._bCheckHardwareCompatibility;
            _AbstractAlgo.MaximumCommunicationSpeed = (uint)ui32ActualTimeout;


            // Forced on so the caller's operation closes the device port in its finally block.
            this.EnablePortManagement = true;


            // This path wires protocol status straight to AbstractProt_ProtocolStatus instead of
            // using EventsMessageTranslator, and it does not call SetupRequestToProgramPartially.
            this._AbstractProt.ProtocolStatus += new AbstractProtocol.ProtocolStatusEventHandler(this.AbstractProt_ProtocolStatus);
            this._AbstractAlgo.AlgorithmEvent += new AbstractAlgorithm.AlgorithmEventHandler(this.AbstractAlgo_ExtraInfoReq);

            this.OnProgrammingStatus(new ProgEventArgs("Initialization Done"));
        }

        /// <summary>
        /// Chooses the device algorithm from the record's platform; throws when no entry of the
        /// platform map matches or when the device is neither FlashRunner nor WriteNow.
        /// </summary>
        private AbstractAlgorithm InstantiateProgrammerAlgorithm(ProgrammingDevice device, BridgeDataSet.BridgeDataTableRow bridgeRecord, int mcu_index, int mcu_count)
        {
            AbstractAlgorithm aa = null;
            // The first three characters of FirmwareCode are passed along with the platform name,
            // so FirmwareCode must have at least three characters.
            var platform = EnumHelper.ValueOf<Platform>(bridgeRecord.Platform, bridgeRecord.FirmwareCode.Substring(0, 3));
            // Each key is a group of platforms; the first group containing this platform wins.
            foreach (var platforms in Algorithms.BoardRecovery.McuSettings.PlatformsToMcuConfiguration.Keys)
            {
                if (platforms.Contains(platform))
                {
                    if (device == ProgrammingDevice.FlashRunner)
                    {
                        // Use original FlashRunner without MICROM IP
                        var mcu_settings = Algorithms.BoardRecovery.McuSettings.PlatformsToMcuConfiguration[platforms];
                        aa = FlashRunnerAlgorithmFactory.getAlgorithm(_AbstractProt, mcu_settings, this.SDFFactory);
                    }
                    else if (device == ProgrammingDevice.WriteNow)
                    {
                        // Use Micrologic (WriteNow) with MICROM IP
                        aa = new Algorithms.BoardRecovery.WriteNow.WriteNowAlgorithm(_AbstractProt, new Algorithms.BoardRecovery.McuProgrammingAlgorithms.RNSS_B(), this.SDFFactory, mcu_index, mcu_count);
                    }

                    // Stops at the first matching group even if no algorithm was created for it.
                    break;
                }
            }

            if (aa == null)
            {
                throw new BridgeException(bridgeRecord, "Platform not supported for Board Recovery: " + bridgeRecord.Platform);
            }
            return aa;
        }

        /// <summary>
        /// Creates an instance of the protocol class for communicating with the target board,
        /// the algorithm class for configuring the target board and register event handlers as well.
        /// </summary>
        /// <param name="bridgeRecord"></param>
        /// <param name="SDF"></param>
        /// <param name="extraVerifyPercentage"></param>
        /// <param name="mcu_index"></param>
        /// <param name="mcu_count"></param>
        /// <param name="programmingDevice"></param>
        private void ProgrammerInitialization(BridgeDataSet.BridgeDataTableRow bridgeRecord, ServiceData.SDFManager SDF, int extraVerifyPercentage, int mcu_index, int mcu_count, ProgrammingDevice programmingDevice)
        {
            // Clears timings and the algorithm name first, so even a failing initialization leaves
            // no values from the previous MCU.
            this._i32MicroWriteTime = 0;
            this._i32MicroProgrammingTime = 0;
            this._i32TotalTime = 0;
            this._i32TotalVerifyTime = 0;
            this._i32AdditionalVerifyTime = 0;
            this._AlgorithmName = "";

            this._AbstractProt = null;
            this._AbstractAlgo = null;

            // Must come before ComputeMaxBaudRateAndTimeout, whose ComputeTimeout asserts a
            // non-empty name, and before the algorithm factory, which receives it.
            _AlgorithmName = RetrieveAlgorithmName(SDF);
            EnablePortManagement = true;

            uint ui32ActualTimeout = 0;
            int i32MaxSpeedForTimeout;
            // Both outputs stay 0 unless the SDF's first interface uses the DAAS protocol.
            ComputeMaxBaudRateAndTimeout(SDF, out ui32ActualTimeout, out i32MaxSpeedForTimeout);

            // Create instance of protocol class
            InstantiateAbstractProt(SDF, ui32ActualTimeout, bridgeRecord, programmingDevice);

            // Create instance of algorithm class
            InstantiateAbstractAlgo(SDF, bridgeRecord, extraVerifyPercentage, mcu_index, mcu_count);

            // Copies the stored settings onto the new algorithm, which also fixes what
            // CheckHardwareCompatibility and MaximumCommunicationSpeed report from now on.
            _AbstractAlgo.CheckHardwareCompatibility = _bCheckHardwareCompatibility;
            _AbstractAlgo.MaximumCommunicationSpeed = (uint)i32MaxSpeedForTimeout;
            _AbstractAlgo.BoardIdOverride = BoardIdOverride;
            // The translator receives OnProgrammingStatus and the algorithm so that protocol
            // events reach the caller tagged with this MCU's position.
            event_translator = new EventsMessageTranslator(mcu_index, mcu_count, OnProgrammingStatus, _AbstractAlgo);
            _AbstractProt.ProtocolStatus += event_translator.OnProtocolStatusEventHandler;

            _AbstractAlgo.AlgorithmEvent += new AbstractAlgorithm.AlgorithmEventHandler(this.AbstractAlgo_ExtraInfoReq);

            // Applies any firmware-only or configuration-only restriction to the new algorithm.
            SetupRequestToProgramPartially();
            OnProgrammingStatus(new ProgEventArgs("Initialization Done"));
        }

        /// <summary>
        /// Virtual, so subclasses may change the timeout computation for other protocols.
        /// </summary>
        protected virtual void ComputeMaxBaudRateAndTimeout(ServiceData.SDFManager SDF, out uint ui32ActualTimeout, out int i32MaxSpeedForTimeout)
        {
            i32MaxSpeedForTimeout = 0;
            ui32ActualTimeout = 0;
            if (SDF.Interfaces[0].Protocol == "DAAS")
            {
                uint ui32MaxRowSize = 0;
                uint ui32Temp;
                foreach (ServiceData.SDFManager.PIFMemMap map1 in SDF.Maps)
                {
                    // Integer division gives the row size of each memory map, for example a 512
                    // page size with 2 rows gives 256, and the loop keeps the largest row size.
                    ui32Temp = map1.ui32PageSize / map1.ui16PageRows;
                    if (ui32MaxRowSize < ui32Temp) ui32MaxRowSize = ui32Temp;
                }
                i32MaxSpeedForTimeout = (int)SDF.Interfaces[0].ui32MaxBaudRate;

                // A cap of 0 means no cap; a cap above the SDF maximum is ignored, so 57600 with a
                // maximum of 115200 gives 57600.
                if (_i32MaximumCommunicationSpeed > 0 && _i32MaximumCommunicationSpeed < i32MaxSpeedForTimeout)
                {
                    i32MaxSpeedForTimeout = _i32MaximumCommunicationSpeed;
                }

                // Worked example in ComputeTimeout.
                ui32ActualTimeout = ComputeTimeout(ui32MaxRowSize, i32MaxSpeedForTimeout);
            }
        }

        /// <summary>
        /// Virtual so subclasses can choose the algorithm differently; the base version reads the
        /// first interface only.
        /// </summary>
        protected virtual string RetrieveAlgorithmName(ServiceData.SDFManager sdf)
        {
            return sdf.Interfaces[0].Algorithm;
        }


        /// <summary>
        /// Virtual so subclasses can supply another protocol; the port comes from the field, not
        /// from the protocol.
        /// </summary>
        protected virtual void InstantiateAbstractProt(ServiceData.SDFManager SDF, uint ui32ActualTimeout, BridgeDataSet.BridgeDataTableRow bridgeRecord, ProgrammingDevice programmingDevice)
        {
            _AbstractProt = ProtocolFactory.InstantiateAbstractProt(SDF, ui32ActualTimeout, bridgeRecord, _i32Port, programmingDevice);
        }

        protected virtual void InstantiateAbstractAlgo(ServiceData.SDFManager SDF, BridgeDataSet.BridgeDataTableRow bridgeRecord, int extraVerifyPercentage, int mcu_index, int mcu_count)
		{
            // The algorithm gets the protocol created just before and the settings current at this
            // moment.
            _AbstractAlgo = AlgoFactory.InstantiateAbstractAlgorithm(SDF, bridgeRecord, extraVerifyPercentage, mcu_index, mcu_count, _AlgorithmName, _AbstractProt, _bAlwaysReplaceFirmware, _bSkipVerifyAfterProgramming, _bStoreIDData, _bWriteFLASH, EraseBeforeProgramming, _bLog, _LogFile, this.HardwareTest);
            // Set after construction, so the algorithm constructor itself cannot use the
            // instantiator factory.
            _AbstractAlgo.InstantiatorFactory = this.InstantiatorFactory;
		}

		private uint ComputeTimeout(uint ui32MaxRowSize, int i32MaxSpeedForTimeout)
        {
            // Product-line lookup below needs the name, so initialization must set it before
            // calling this.
            Trace.Assert(_AlgorithmName.Length > 0);
            
            uint ActualTimeout = 0;	// [ms]
            uint ActualToleranceTimeout = 150; // [ms]
            if (Info.IsSupportedAlgorithm(ProductLine.FoodPreparation, _AlgorithmName) ||
                Info.IsSupportedAlgorithm(ProductLine.DishCare, _AlgorithmName))
            {
                ActualToleranceTimeout = 4000; // [ms]
            }
            // With 115200 baud and a 256 row size: 13200 / 115200 * 256 is about 29.3, plus 150
            // gives 179 after truncation, or 4029 for the two product lines with the larger
            // tolerance.
            ActualTimeout = (uint)(13200d / i32MaxSpeedForTimeout * ui32MaxRowSize + ActualToleranceTimeout);
            // Keeps the timeout at least 80 ms.
            if (ActualTimeout < 80)
                ActualTimeout = 80;
            return ActualTimeout;
        }

        /// <summary>
        /// Called once per initialization, after the algorithm exists.
        /// </summary>
        private void SetupRequestToProgramPartially()
        {
            // Restrict programming to firmware or configuration
            if (ProgramOnlyFirmware)
            {
                // Both restrictions may be set on this instance, and the assert reports that case;
                // in release builds firmware-only wins.
                Trace.Assert(!ProgramOnlyConfiguration);
                _AbstractAlgo.RestrictProgrammingToFirmware();
            }
            else if (ProgramOnlyConfiguration)
            {
                // must come before _AbstractAlgo.SetupAreasToErase
                _AbstractAlgo.RestrictProgrammingToConfiguration();
            }
            // Applies to both restrictions and to the unrestricted case alike.
            if (AreasToErase != null)
            {
                _AbstractAlgo.SetupAreasToErase(AreasToErase);
            }
        }

        /// <summary>
        /// Decodes the first count bytes of the buffer with the chosen encoding.
        /// </summary>
        private string ByteArrayToString(byte[] bytes, int count, EncodingType encodingType)
        {
            Encoding encoding = null;
            switch (encodingType)
            {
                case EncodingType.ASCII:
                    encoding = new ASCIIEncoding();
                    break;
                case EncodingType.Unicode:
                    encoding = new UnicodeEncoding();
                    break;
                case EncodingType.UTF7:
                    encoding = new UTF7Encoding();
                    break;
                case EncodingType.UTF8:
                    encoding = new UTF8Encoding();
                    break;
            }
            return encoding.GetString(bytes, 0, count);
        }
        
        /// <summary>
        /// Reads an embedded resource from the assembly that contains AbstractAlgorithm and returns
        /// its text, or an empty string when no such resource exists.
        /// </summary>
        private string ExtractResourceStreamFromBridgeCode(string resourceName)
        {
            StringBuilder data = new StringBuilder();
            Assembly dotnetExecutingAssembly = Assembly.GetAssembly(typeof(Sytavio.Bridge.Algorithms.AbstractAlgorithm));
            Stream resourceStream = dotnetExecutingAssembly.GetManifestResourceStream(resourceName);
            if (resourceStream != null)
            {
                // Reads in 2048-byte chunks; ASCII maps one byte to one character, so decoding
                // chunk by chunk cannot split a character.
                byte[] buffer = new byte[2048];
                int read;
                do
                {
                    read = resourceStream.Read(buffer, 0, buffer.Length);
                    if (read > 0)
                    {
                        data.Append(ByteArrayToString(buffer, read, EncodingType.ASCII));
                    }
                } while (read > 0);
            }
            return data.ToString();
        }

        /// <summary>
        /// Handler for the xmlReader validation event.
        /// </summary>
        /// <param name="args"></param>
        private void ValidationHandler(object sender, ValidationEventArgs args)
        {
            // Each message is numbered by its running count, so the second error adds "2. " plus
            // the message and a newline.
            if (args.Severity == XmlSeverityType.Error)
            {
                _i32ValidationErrorsCount++;
                _ValidationErrors += _i32ValidationErrorsCount + ". " + args.Message + Environment.NewLine;
            }
            else
            {
                _i32ValidationWarningsCount++;
                _ValidationWarnings += _i32ValidationWarningsCount + ". " + args.Message + Environment.NewLine;
            }
        }

        /// <summary>
        /// See if the data in the client-provided DataSet is consistent relative to schema rules.
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private bool ValidateDataSet(DataSet ds)
        {
            // Only a run with zero errors returns true.
            Boolean result = false;

            // Cleared here so the counts describe this data set only.
            _i32ValidationErrorsCount = 0;
            _ValidationErrors = "";
            _i32ValidationWarningsCount = 0;
            _ValidationWarnings = "";

            // The data set is serialized to XML and checked as text against the schema.
            string s = ds.GetXml();
            string xsdResourceFile = ExtractResourceStreamFromBridgeCode("Sytavio.Bridge.BridgeDataSet.xsd");
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.CheckCharacters = false;
            // The schema text comes from the embedded BridgeDataSet.xsd resource.
            XmlSchema schema = XmlSchema.Read(new StringReader(xsdResourceFile), null);
            settings.Schemas.Add(schema);
            settings.ValidationEventHandler += new ValidationEventHandler(ValidationHandler);
            settings.CheckCharacters = false;

            using (StringReader stringReader = new StringReader(s))
            {
                using (XmlReader reader = XmlReader.Create(stringReader, settings))
                {
                    // Reading to the end drives validation; errors and warnings arrive through
                    // ValidationHandler instead of being thrown.
                    while (reader.Read()) { }
                    if (ValidationErrorsCount == 0)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

		/// <summary>
		/// Receives status from the operations, from the event translator and from device protocol
		/// events.
		/// </summary>
		public event ProgrammingStatusEventHandler ProgrammingStatus;
		/// <summary>
		/// Virtual so subclasses can intercept status; without subscribers the event is dropped.
		/// </summary>
		protected virtual void OnProgrammingStatus(ProgEventArgs e)
		{
			if (ProgrammingStatus != null)
				this.ProgrammingStatus(this, e);
		}
		/// <summary>
		/// Used only on the FlashRunner/WriteNow path; it adds the algorithm's initial firmware ID
		/// and Prog value to the protocol's progress data.
		/// </summary>
		private void AbstractProt_ProtocolStatus(object sender, ProtocolEventArgs e)
		{
			this.OnProgrammingStatus(new ProgEventArgs(e.Description, e.PercentDone, e.StartAddress, e.EndAddress, e.CurrentAddress, e.BaudRate, _AbstractAlgo.InitialFirmwareID, _AbstractAlgo.Prog));
		}

		/// <summary>
		/// Raised when the algorithm needs an SQL statement answered by the caller.
		/// </summary>
		public event ExtraInformationRequiredEventHandler ExtraInformationRequired;
		protected virtual void OnExtraInformationRequired(ExtraInformationRequiredEventArgs e)
		{
			if (ExtraInformationRequired != null)
				this.ExtraInformationRequired(this, e);
		}
		/// <summary>
		/// Passes the statement to subscribers and copies their Result back into the algorithm's
		/// event args, so the algorithm reads the answer after the event returns.
		/// </summary>
		private void AbstractAlgo_ExtraInfoReq(object sender, AlgorithmEventArgs e)
		{
			ExtraInformationRequiredEventArgs args = new ExtraInformationRequiredEventArgs(e.SQLStatement);
			OnExtraInformationRequired(args);
			e.Result = args.Result;
		}
    }
}
