using System;
using System.Collections.Generic;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.Motorola;
using Sytavio.RENBETIX.SRec;
using System.Globalization;
using XmlTextField = Sytavio.Bridge.ServiceData.XmlTextField;

namespace Sytavio.Bridge.Algorithms
{
    /// <summary>
    /// Base for programming procedures: holds the selected database record, the PIF files and the
    /// S-record images loaded from it, and the mass erase settings derived from them.
    /// </summary>
    public abstract class AbstractAlgorithm : IAbstractAlgorithm
    {
        #region Data

        /// <summary>
        /// Reset to null when loading fails, which in turn makes IDDataProgrammed false and Prog 0.
        /// </summary>
        protected BridgeDataSet.BridgeDataTableRow SelRecord = null;
        /// <summary>
        /// Each list holds one entry per item of the record field; the single-item fields point at
        /// the first entry.
        /// </summary>
        protected List<SDFManager> ServiceDataFileList = null;
        protected SDFManager ServiceDataFile = null;
        protected List<SimpleSRecord> HexFileList = null;
        protected SimpleSRecord HexFile = null;
        protected List<SimpleSRecord> MCFFileList = null;
        protected SimpleSRecord MCFFile = null;
        protected List<SimpleSRecord> CCFFileList = null;
        protected SimpleSRecord CCFFile = null;

        /// <summary>
        /// Filled by SetMassEraseData; delay and code are forced back to 0 whenever no erase is
        /// needed.
        /// </summary>
        protected bool bMassErase = false;
        protected ushort ui16MassEraseDelay = 0;
        protected ushort ui16MassEraseCode = 0;
        protected int i32ExtraVerifyCoverage = 0;

        protected bool bReplaceFWAnyway = false;
        protected bool bVerifyAfterProgram = false;
        
        protected bool bProgramIdData = false;
        protected bool bIdDataProgrammed = false;

        protected string FirmwareIDBeforeProgramming = "";
        protected string FirmwareIDAfterProgramming = "";
        /// <summary>
        /// Stays empty until programming has completed.
        /// </summary>
        protected string ExpectedFirmwareIDAfterProgramming = ""; //only valid after the programming

        protected string FirmwareID1BeforeProgramming = "";
        protected string ExpectedFirmwareID1AfterProgramming = ""; //only valid after the programming

        protected string ExtraInfo = "";
        protected string AlgorithmName;

        private bool _bCheckHardwareCompatibility = false;
        /// <summary>
        /// Zero means no user limit, so only the PIF interface limit is applied.
        /// </summary>
        private uint _ui32MaximumCommunicationSpeed = 0;
        private int _i32SerialNumberToStore = 0; //used if the BoardConfig data is a pointer to some serial number field.
        #endregion Data

        public ISDFFactory SDFFactory { get; set; }

        protected AbstractAlgorithm(ISDFFactory sdfFactory)
        {
            SDFFactory = sdfFactory;
        }

        public ITypeInstantiatorFactory InstantiatorFactory { get; set; }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether is necessary to check the hardware compatibility before
        /// the run of the algorithm.
        /// </summary>
        /// <value>
        /// <c>true</c> if it's necessary; otherwise, <c>false</c>.
        /// </value>
        public bool CheckHardwareCompatibility
        {
            get { return _bCheckHardwareCompatibility; }
            set { _bCheckHardwareCompatibility = value; }
        }
        /// <summary>
        /// Result is the lower of the user limit and the first interface's ui32MaxBaudRate; with
        /// limits 38400 and 115200 it gives 38400. Before a PIF is loaded only the user value is
        /// returned, which may be 0.
        /// </summary>
        public uint MaximumCommunicationSpeed
        {
            get 
            { 
            	if (ServiceDataFile != null)
            	{
					// Return the minimum of user-defined and limit speed but only if user has defined the maximum communication speed.
					if (_ui32MaximumCommunicationSpeed > 0)
					{
						return (_ui32MaximumCommunicationSpeed < ServiceDataFile.Interfaces[0].ui32MaxBaudRate)?_ui32MaximumCommunicationSpeed:ServiceDataFile.Interfaces[0].ui32MaxBaudRate;
					}
					else
					{
						return ServiceDataFile.Interfaces[0].ui32MaxBaudRate;
					}
				}
				else
				{            	
            		return _ui32MaximumCommunicationSpeed;
				}
            }
            set { _ui32MaximumCommunicationSpeed = value; }
        }

        public bool IDDataProgrammed
        {
            get { return (SelRecord != null) && bIdDataProgrammed; }
        }

        public int SerialNumber
        {
            get { return _i32SerialNumberToStore; }
            set { _i32SerialNumberToStore = value; }
        }

        public int Prog
        {
            get { return (SelRecord == null) ? 0 : SelRecord.Prog; }
        }

        public BridgeDataSet.BridgeDataTableRow SelectedRecord
        {
            get { return SelRecord; }
        }

        public string AdditionalInformation
        {
            get { return ExtraInfo; }
        }

        public string InitialFirmwareID
        {
            get { return FirmwareIDBeforeProgramming; }
        }

        public string FinalFirmwareID
        {
            get { return ExpectedFirmwareIDAfterProgramming; }
        }

        public string InitialFirmwareID1
        {
            get { return FirmwareID1BeforeProgramming; }
        }

        public string FinalFirmwareID1
        {
            get { return ExpectedFirmwareID1AfterProgramming; }
        }

        public string FirmwareFirstModule
        {
            get { return (HexFile == null)? "": HexFile.FirstModule; }
        }

        public string PncParametersFirstModule
        {
            get { return (MCFFile == null) ? "" : MCFFile.FirstModule; }
        }

        public string BmParametersFirstModule
        {
            get { return (CCFFile == null) ? "" : CCFFile.FirstModule; }
        }

        public bool HardwareTest { get; set; }

        /// <summary>
        /// This property provides access to a board ID valid for flagging a 'dummy' firmware. This can 
        /// be used by some interfaces to allow for simulation of board responses when using a dummy
        /// firmware.
        /// </summary>
        public virtual byte? BoardIdOverride { get; set; }
        
        /// <summary>
        /// This property provides access to the default board ID as set in the PIF. This is the Board ID
        /// that would be provided by the firmware and can be used to pre-define the value expected once a
        /// firmware has been programmed. Returns null if unable to get the value from the PIF (i.e. no 
        /// such value exists).
        /// </summary>
        public virtual byte? DefaultBoardId
        {
            get
            {
                byte? result =  null;
                
                // Only the first interface is looked at. The getter does not check ServiceDataFile
                // for null, so it must be loaded first.
                if ((ServiceDataFile.Interfaces != null) &&
                    (ServiceDataFile.Interfaces.Count > 0) &&
                    (ServiceDataFile.Interfaces[0].CustomSettings != null) &&
                    ServiceDataFile.Interfaces[0].CustomSettings.ContainsKey("General_DefaultBoardId"))
                {
                    try
                    {
                        string text = ServiceDataFile.Interfaces[0].CustomSettings["General_DefaultBoardId"];
                        
                        // A "0x" prefix in any case means hex, so "0x1A" gives 26; otherwise
                        // decimal, so "26" also gives 26.
                        if (text.ToLower().StartsWith("0x"))
                        {
                            result = byte.Parse(text.Remove(0, "0x".Length), NumberStyles.AllowHexSpecifier);
                        }
                        else
                        {
                            result = byte.Parse(text, NumberStyles.Integer);        
                        }
                    }
                    catch
                    {
                        // Text that cannot be parsed or is out of byte range, such as "300",
                        // yields null rather than an exception.
                        result = null;
                    }
                }
                return result;                
            }            
        }
        #endregion Properties

        #region Methods
        private SimpleSRecord LoadSRecordInformation(string sRecordText, BridgeDataSet.BridgeDataTableRow DBRecord)
        {
            SimpleSRecord sr = new SimpleSRecord();
            ReturnCodes result = sr.LoadData(sRecordText);
            if (result != ReturnCodes.READ_DATA_OK)
            {
                throw new BridgeException(DBRecord, sr.GetErrorString(result));
            }
            return sr;
        }

        /// <summary>
        /// A field holding XML gives one image per item; plain text gives a list of exactly one.
        /// Every image must load, or a BridgeException naming the record is thrown.
        /// </summary>
        private List<SimpleSRecord> LoadProgrammingFiles(string textField, BridgeDataSet.BridgeDataTableRow DBRecord)
        {
            List<SimpleSRecord> fileList = new List<SimpleSRecord>();
            
            if (XmlTextField.IsTextXML(textField))
            {
                // Firmware field (and maybe other fields) stored in the DB could contain XML formats.
                XmlTextField itemList = ExtractItemList(textField, DBRecord);
                foreach (string sRec in itemList.TextFields)
                {
                    fileList.Add(LoadSRecordInformation(sRec, DBRecord));
                }
            }
            else
            {
                fileList.Add(LoadSRecordInformation(textField, DBRecord));
            }
            return fileList;
        }

        private static XmlTextField ExtractItemList(string textField, BridgeDataSet.BridgeDataTableRow DBRecord)
        {
            XmlTextField itemList = null;
            try
            {
                itemList = new XmlTextField(textField);
            }
            catch (Exception ex)
            {
                throw new BridgeException(DBRecord, "The XML structure for the S-Record file list is not valid.", ex);
            }
            // An XML list with no items is refused, so callers can always read element 0 of the
            // result.
            if (itemList.TextFields.Length <= 0)
            {
                throw new BridgeException(DBRecord, "The XML structure for the S-Record file list does not contain any items.");
            }
            return itemList;
        }
        
		/// <summary>
		/// Plain text counts as a single item, so a non-XML field matches a single firmware image.
		/// </summary>
		private int GetExtraInfoItems(BridgeDataSet.BridgeDataTableRow DBRecord)
		{
            // A lenght of zero should never happen, since the QueryManager never returns a 'null' record from
            // the DB and throws an exeception if the firmware.txt field is empty. 
            // At least, an item count of one is expected. 
            int NumberOfItems = 1;

            string XMLList = DBRecord.ExtraInfo;
            if (XmlTextField.IsTextXML(XMLList))
            {
                // Firmware field (and maybe other fields) stored in the DB could contain XML formats.
                XmlTextField itemList = null;
                try
                {
                    itemList = new XmlTextField(XMLList);
                }
                catch (Exception ex)
                {
                    throw new BridgeException(DBRecord, "The XML structure for the Symbol File list is not valid.", ex);
                }
                if (itemList.TextFields.Length <= 0)
                {
                    throw new BridgeException(DBRecord, "The XML structure for the Symbol File list does not contain any items.");
                }
                NumberOfItems = itemList.TextFields.Length;
            }

            return NumberOfItems;			
		}
		
        /// <summary>
        /// All counts must agree: firmware images, PIF files and items in the ExtraInfo field.
        /// Parameter image lists are not checked against them.
        /// </summary>
        protected void LoadRecord(bool bLoadBM, bool bLoadPNC)
        {
            try
            {

                ServiceDataFileList = SDFFactory.LoadPIFFiles(SelRecord);
                // Taken before the count checks, so an empty PIF list fails here with an index
                // error rather than with the mismatch message.
                ServiceDataFile = ServiceDataFileList[0];

                HexFileList = LoadProgrammingFiles(SelRecord.Firmware, SelRecord);
                HexFile = HexFileList[0];
                
                if (HexFileList.Count != ServiceDataFileList.Count)
                {
                    throw new BridgeException(SelRecord, String.Format("The number of Firmware Files ({0}) does not match the number of PIF Files ({1}).", HexFileList.Count, ServiceDataFileList.Count));
                }
                
                int NumberOfItemsInExtraInfoField = GetExtraInfoItems(SelRecord);
                
                if (HexFileList.Count != NumberOfItemsInExtraInfoField)
                {
                    throw new BridgeException(SelRecord, String.Format("The number of Firmware Files ({0}) does not match the number of Symbol Files ({1}).", HexFileList.Count, NumberOfItemsInExtraInfoField));
                }

                // Assuming that all HEX files are required to have an associated SDF. If they do not,
                // it will be necessary to return some indication of a valid SDF for each of them 
                // when the above has been tested.
                
                if (bLoadPNC)
                {
                    MCFFileList = LoadProgrammingFiles(SelRecord.PncParData, SelRecord);
                    MCFFile = MCFFileList[0];
                }

                if (bLoadBM)
                {
                    CCFFileList = LoadProgrammingFiles(SelRecord.BmParData, SelRecord);
                    CCFFile = CCFFileList[0];
                }
            }
            catch (BridgeException bex)
            {
                // On any BridgeException the selection is cleared, so a half-loaded record is
                // never left selected; other exception types keep SelRecord.
                SelRecord = null;
                throw bex;
            }
        }

        // For backward compatibility with the HR and HS handlers ONLY.
        protected void LoadRecord(bool bLoadBM)
        {
            // The PNC parameter image is always loaded by this overload.
            LoadRecord(bLoadBM, true);
        }

        // To compute the correct value of the flags and delay to be used during the ROM
        // mass erase.
        protected void SetMassEraseData(SDFManager.PIFMemMap map, SimpleSRecord srecord)
        {
            // Map settings are the starting point; a mass erase region that covers nonzero image
            // data then overrides them.
            bMassErase = map.bMassErase;
            ui16MassEraseDelay = map.ui16MassEraseDelay;
            ui16MassEraseCode = map.ui16MassEraseCode;
            
            // Set the default erase command for the correct memory bank.
            if (ui16MassEraseCode == 0)
            	ui16MassEraseCode = (ushort)(0x24 | srecord.MemoryBank);
                
            // A region counts only if its range overlaps the image, and then only over the shared
            // part: a region from 0x1000 to 0x1FFF with an image from 0x1800 to 0x27FF is checked
            // from 0x1800 to 0x1FFF.
            SDFManager.PIFMemRegion region;
            for (int regioncnt = 0; regioncnt < map.Regions.Count; regioncnt++)
            {
                region = map.Regions[regioncnt];
                
                if (region.bMassErase)
                {
                    if ((region.ui32StartAddress <= srecord.MaxAddress) && 
                        (region.ui32StopAddress >= srecord.MinAddress))
                    {
                        uint startAddress
                            = (region.ui32StartAddress > srecord.MinAddress)
                        ? region.ui32StartAddress : srecord.MinAddress;
                        
                        uint stopAddress 
                            = (region.ui32StopAddress < srecord.MaxAddress)
                        ? region.ui32StopAddress : srecord.MaxAddress;
                        
                        // The buffer is indexed relative to the image start, so address MinAddress
                        // maps to FillBuffer[0].
                        for (uint i = startAddress; i <= stopAddress; i++)
                        {
                            // A region that overlaps the image but holds only zero bytes does not
                            // switch mass erase on.
                            if (srecord.FillBuffer[i - srecord.MinAddress] != 0x00)
                            {
                                bMassErase = true;
                                // Load the mass erase delay and instruction code.
                                ui16MassEraseDelay = region.ui16MassEraseDelay;
                                ui16MassEraseCode = region.ui16MassEraseCode;
                                
                                // If we still don't have a valid mass erase instruction,
                                // take the default for the right memory bank.
                                if (ui16MassEraseCode == 0)
                                    ui16MassEraseCode = (ushort)(0x24 | srecord.MemoryBank);
                                // Leaves only the scan of this region; later matching regions can
                                // still override delay and code, so the last match wins.
                                break;
                            }
                        }
                    }
                }
            }
            // With erase off, delay and code are zeroed even if a default code was set above.
            if (!bMassErase)
            {
                ui16MassEraseDelay = 0;
                ui16MassEraseCode = 0;
            }
        }
        #endregion Methods

		#region Events

        public delegate void AlgorithmEventHandler(object sender, AlgorithmEventArgs e);
		public event AlgorithmEventHandler AlgorithmEvent;
        
        protected virtual void OnAlgorithmEvent(AlgorithmEventArgs e)
        {
        	if (AlgorithmEvent != null)
        	{
                AlgorithmEvent(this, e);
            }
		}

		#endregion Events

        public abstract void Initialize();

        public abstract void VerifyDatasetRecords(BridgeDataSet ds, SDFManager initialSDF);

        public abstract void RecordSelection(BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly);

        protected abstract void QuickConfigurationCheck();

        protected abstract void AdditionalConfigurationCheck(ref int verifyTime);

        public abstract void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime);

        /// <summary>
        /// Verifies the configuration programmed into the connected ECU.
        /// </summary>
        /// <param name="totalVerifyTime">Total time required to verify.</param>
        /// <param name="extraVerifyTime">Extra time required to verify.</param>
        public abstract void VerifyBoardConfiguration(ref int totalVerifyTime, ref int extraVerifyTime);

        public abstract void RestrictProgrammingToFirmware();

        public abstract void RestrictProgrammingToConfiguration();

        public abstract void SetupAreasToErase(Sytavio.MIT.Interfaces.Utilities.MemoryArea[] areasToErase);
    }
}
