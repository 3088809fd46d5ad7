/*
 * Programs and verifies boards over a DaasProtocol connection. It writes a firmware image to
 * memory bank 0 and a machine configuration file (MCF) to bank 1, or, when the service data file
 * has a single memory map, merges both into bank 0. RecordSelection connects to the board, reads
 * its current firmware ID and picks a dataset row; LoadRecord then loads and cross-checks the
 * service data, firmware, machine and basic configuration files for that row. BoardConfiguration
 * erases and writes each bank, resets the board and, unless verify was skipped, calls
 * VerifyBoardConfiguration. The S0 offsets and the bDiva2 and bFlashBoard flags set during
 * selection drive every later step, so selection must run first.
 */
using System;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.Motorola;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.Utilities;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Bridge.Algorithms.Legacy
{
    public class EDW1Algorithm : AbstractAlgorithm
    {
	#region Constants
	/// <summary>
	/// Fixed layout of a 60-character S0 record, used when the record ends with the MCF marker.
	/// Otherwise CheckPNCInformation derives the same offsets from length fields inside the record.
	/// </summary>
	private const int	CCF_S0_RECORD_LENGTH = 60;
	private const int 	MCF_S0_RECORD_LENGTH = 60;
	private const int 	PLATFORM_START_POS = 12;
	private const int 	PLATFORM_NAME_LEN = 8;
	private const int 	FW_VERSION_START_POS = 36;
	private const int 	FW_VERSION_NAME_LEN = 8;
	private const int 	EE_VER_ROUTINE_ADDR_POS = 44;
	private const int 	EE_VER_ROUTINE_ADDR_SIZE = 4;
	private const int	EE_VER_ADDR_POS = 48;
	private const int	EE_VER_ADDR_SIZE = 4;
	private const int	EE_VER_VALUE_POS = 52;
	private const int	EE_VER_VALUE_SIZE = 2;
	/// <summary>
	/// First EEPROM address checked by AdditionalConfigurationCheck. The first value applies to
	/// expected firmware starting C07 or C09, the second to any other firmware.
	/// </summary>
	private const uint	FIRST_MCF_ADDR_TO_VERIFY_MASK_1 = 0x50;
	private const uint	FIRST_MCF_ADDR_TO_VERIFY_MASK_2 = 0x100;
	/// <summary>
	/// Inclusive address range left out of the bank 0 verify when bDiva2 is set.
	/// </summary>
	private const uint	DIVA2_SKIP_CHECK_START_ADDR = 0xF800;
	private const uint	DIVA2_SKIP_CHECK_END_ADDR = 0xFDFF;
	/// <summary>
	/// Cap for the verify baud rate; LoadRecord takes the lower of this and
	/// MaximumCommunicationSpeed.
	/// </summary>
	private const uint	MAX_BR_VER = 38400;
	/// <summary>
	/// Milliseconds to wait between polls of the checksum routine.
	/// </summary>
	private const int	CHKS_VERIFY_SLEEP_TIME = 20;
	#endregion

	#region Local members
	/// <summary>
	/// Offsets and lengths into MCFFile.FirstModule, filled by CheckPNCInformation either from the
	/// fixed constants or from the record's own length fields. HardwareVerify and ChecksumVerify
	/// read them, so they are valid only after LoadRecord.
	/// </summary>
	private int	platformStartPos;
	private int	platformNameLen;
	private int	fwVersionStartPos;
	private int	fwVersionNameLen;
	private int	eeVerRoutineAddrPos;
	private int	eeVerRoutineAddrSize;
	private int	eeVerAddrPos;
	private int	eeVerAddrSize;
	private int	eeVerValuePos;
	private int	eeVerValueSize;
	private DaasProtocol Protocol;

	/// <summary>
	/// Baud rate for the verify connection. It starts at MAX_BR_VER and LoadRecord lowers it when
	/// the maximum speed is smaller.
	/// </summary>
	private uint	ui32MaxBRForVerify = MAX_BR_VER;
	/// <summary>
	/// Set by RecordSelection from the current firmware ID, and forced true when bDiva2 is set.
	/// </summary>
	private bool	bFlashBoard;
	/// <summary>
	/// Whether a FLASH board gets new firmware in bank 0; masked boards only get the EEPROM
	/// written.
	/// </summary>
	private bool	bReplaceFLASH;
	/// <summary>
	/// True when the service data file has exactly one memory map. In that case no EEPROM pass runs
	/// and the configuration travels inside HexFile.
	/// </summary>
	private bool	bDiva2;
	#endregion

	/// <summary>
	/// Only a DaasProtocol is accepted; a null or other protocol throws before any field is set.
	/// Extra verify coverage is capped at 100 but not raised, so zero or a negative value turns off
	/// the extended checks that test for a value above zero.
	/// </summary>
	public EDW1Algorithm( AbstractProtocol CommunicationProtocol,
	    int i32ExtraMemCheckCoverage,
	    bool bChangeFLASH,
	    bool bAlwaysReplaceFW,
	    bool bSkipVerify,
	    ISDFFactory sdfFactory
	)
		: base( sdfFactory )
	{
	    if(CommunicationProtocol == null || !(CommunicationProtocol is DaasProtocol))
		throw new BridgeException( SelRecord, "Bad communication protocol." );

	    AlgorithmName			= "EDW1xxx/EDW2xxx/DIVA2";

	    this.Protocol			= (DaasProtocol)CommunicationProtocol;
	    this.i32ExtraVerifyCoverage		= ( i32ExtraMemCheckCoverage > 100 ) ? 100 : i32ExtraMemCheckCoverage;

	    this.bReplaceFLASH			= bChangeFLASH;
	    this.bReplaceFWAnyway		= bAlwaysReplaceFW;
	    this.bVerifyAfterProgram		= !bSkipVerify;
	    this.bProgramIdData			= false;
	    this.bDiva2				= false;
	}

	/// <summary>
	/// A null argument throws.
	/// </summary>
	private static bool IsHardwareTestFirmware(string firmwareId)
	{
	    return firmwareId.StartsWith("HT") || firmwareId.StartsWith("HH");
	}

	/// <summary>
	/// Doubles every single quote so the value can sit inside a quoted SQL string literal; null is
	/// returned unchanged.
	/// </summary>
	private static string EscapeSqlLiteral(string value)
	{
	    return ( value == null ) ? value : value.Replace( "'", "''" );
	}

	#region Local methods
	/// <summary>
	/// Skipped for hardware test firmware during a hardware test, and when the EDW1 options leave
	/// checksum checking off. The routine address is read from the MCF S0 record and executed on
	/// the board. While the returned status byte is 0x80 it sleeps and polls again; a final 0x00
	/// passes and any other value throws.
	/// </summary>
	private void ChecksumVerify()
	{
	    if(HardwareTest && IsHardwareTestFirmware(this.ExpectedFirmwareIDAfterProgramming))
	    {
		return;
	    }

	    if( ServiceDataFile.Interfaces[0].EDW1Options.bChecksumVerify == true )
	    {
		ushort routineAddr;
		// Starts at the polling value so the routine runs at least once.
		byte verResult = (byte)0x80;

		try
		{
		    // A short record and bad hex both land in the catch below; for example, "1A2F" parses
		    // to 0x1A2F.
		    string strRoutineAddr = MCFFile.FirstModule.Substring( this.eeVerRoutineAddrPos, this.eeVerRoutineAddrSize );
		    routineAddr = Convert.ToUInt16( strRoutineAddr, 16 );
		}
		catch
		{
		    throw new BridgeException( SelRecord, "Invalid EEPROM verify routine address in the S0 record of the Machine Configuration File." );
		}

		//Run the routine until it succeeds or fails
		while( verResult == (byte)0x80 )
		{
		    ProtocolResult result = Protocol.ExecuteRoutine( routineAddr, ref verResult );

		    if( result != ProtocolResult.OK )
			throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );
		    
		    //Sleep until verification is done
		    if( verResult == (byte)0x80 )
			System.Threading.Thread.Sleep( CHKS_VERIFY_SLEEP_TIME );
		}

		//If error
		if( verResult != (byte)0x00 )
		    throw new BridgeException( SelRecord, "Checksum verify error." );
	    }
	}

	/// <summary>
	/// Skipped during a hardware test or when the EDW1 options leave it off. It reads one byte from
	/// bank 1 at the address stored in the S0 record and checks it against the compare value from
	/// the same record.
	/// </summary>
	private void HardwareVerify()
	{
	    if(!HardwareTest && ServiceDataFile.Interfaces[0].EDW1Options.bHardwareVerify == true )
	    {
		byte[] buffer = new byte[2];
		ushort verAddr;
		byte verValue;

		try
		{
		    string strVerAddr = MCFFile.FirstModule.Substring( eeVerAddrPos, eeVerAddrSize );
		    verAddr = Convert.ToUInt16( strVerAddr, 16 );
		}
		catch
		{
		    throw new BridgeException( SelRecord, "Invalid EEPROM verify address in the S0 record of the Machine Configuration File." );
		}

		try
		{
		    string strVerValue = MCFFile.FirstModule.Substring( eeVerValuePos, eeVerValueSize );
		    verValue = Convert.ToByte( strVerValue, 16 );
		}
		catch
		{
		    throw new BridgeException( SelRecord, "Invalid hardware compare value in the S0 record of the Machine Configuration File." );
		}

		//Read verification address
		ProtocolResult result = Protocol.ReadWithAttempts( verAddr, 0x01, ref buffer, CommandCode.BANK_1 );
		if( result != ProtocolResult.OK )
		    throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );

		// (read XOR value) AND value keeps only bits that are set in the compare value but clear
		// in the read byte, so the check passes when every bit of the compare value is set and
		// ignores other bits. For example, with value 0x0C, a read of 0x0E gives 0x02 & 0x0C =
		// 0x00, a pass, while a read of 0x08 gives 0x04 & 0x0C = 0x04, a failure.
		buffer[0] = (byte)( ( buffer[0] ^ verValue ) & verValue );
		if( buffer[0] != 0x00 )
		    throw new BridgeException( SelRecord, "Bad hardware verify value." );
	    }
	}


	
	/// <summary>
	/// Requires one interface with the big-endian flag set and one or two memory maps. Each map
	/// must be in program and page mode without automatic page mode. The map count also sets
	/// bDiva2, which CheckPNCInformation and LoadRecord rely on, so this must run before them.
	/// </summary>
	private void CheckSDFInformation()
	{
	    if( ( ServiceDataFile.Interfaces.Count != 1 ) )
	    {
		// Each failing check clears SelRecord before building the exception, so the exception
		// carries a null record and the selection is dropped.
		SelRecord = null;
		throw new BridgeException( SelRecord, "Bad number of interfaces in the Programming Information File." );
	    }

	    if( ( ServiceDataFile.Maps.Count != 1 ) && ( ServiceDataFile.Maps.Count != 2 ) )
	    {
		SelRecord = null;
		throw new BridgeException( SelRecord, "Bad number of maps in the Programming Information File." );
	    }

	    if(ServiceDataFile.Maps.Count == 1)
	    {
		bDiva2 = true;
	    }
	    else
	    {
		bDiva2 = false;
	    }

	    if( ServiceDataFile.Interfaces[0].bBigEndian == false )
	    {
		SelRecord = null;
		throw new BridgeException( SelRecord, "Big-endian flag not set in the Programming Information File." );
	    }

	    if( (ServiceDataFile.Maps[0].bProgramMode != true) || (ServiceDataFile.Maps[0].bPageMode != true) || (ServiceDataFile.Maps[0].bAutomaticPageMode != false) )
	    {
		SelRecord = null;
		throw new BridgeException( SelRecord, "bad flag values for the internal memory bank in the Programming Information File." );
	    }

	    if(!bDiva2)
	    {
		if( (ServiceDataFile.Maps[1].bProgramMode != true) || (ServiceDataFile.Maps[1].bPageMode != true) || (ServiceDataFile.Maps[1].bAutomaticPageMode != false) )
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord, "Bad flag values for the external memory bank in the Programming Information File." );
		}
	    }

	}

	/// <summary>
	/// Firmware must target bank 0 in both the one-map and two-map layouts.
	/// </summary>
	private void CheckFirmwareInformation()
	{
	    if( HexFile.MemoryBank != (byte)BankInfo.BANK_0 )
	    {
		SelRecord = null;
		throw new BridgeException( SelRecord, "Bad memory bank in the Firmware File." );
	    }
	}

	/// <summary>
	/// Locates the S0 field offsets. Unless this is hardware test firmware during a hardware test,
	/// it then checks the MCF bank, record count, platform and firmware against the selected row.
	/// </summary>
	private void CheckPNCInformation()
	{
	    string boardName = "";
	    string firmwareName = "";

	    int pos = 0;
	    int mcfPos = -1;

	    // A record ending with "MCF" uses the fixed 60-character layout; any other record must
	    // carry length fields after an MCF marker.
	    if(!MCFFile.FirstModule.EndsWith("MCF"))
	    {
	    
		// Scans every occurrence and keeps the last one past index 0, so a marker at the very
		// start never counts.
		do
		{
		    pos = MCFFile.FirstModule.IndexOf( "MCF", pos );

		    if( pos >= 0 )
		    {
			if( pos > 0 )
			    mcfPos = pos;

			pos += 3;
		    }

		}while( pos >= 0 );

		if( mcfPos < 0 )
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord, ( "MCF marker not found in the S0 record of the Machine Configuration File:" + Environment.NewLine) + MCFFile.FirstModule );
		}

		string addressLengthRecord = MCFFile.FirstModule.Substring( mcfPos + "MCF".Length );

		// With a limit of 8, any surplus stays in an eighth piece, so exactly seven '|'-separated
		// values must follow the marker.
		string[] fields = addressLengthRecord.Split( new char[]{'|'}, 8 );
		if( ( fields == null ) || ( fields.Length != 7 ) )
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord,  ( "Invalid number of length fields in the S0 record of the Machine Configuration File:" + Environment.NewLine) + MCFFile.FirstModule );
		}

		int[] fieldValues = new int[fields.Length];
		int fieldSum = 0;

		for( int i=0; i<fields.Length; i++ )
		{
		    try
		    {
			fieldValues[i] = Convert.ToInt32( fields[i] );
		    }
		    catch( Exception )
		    {
			SelRecord = null;
			throw new BridgeException( SelRecord, ( "Error converting length field in the S0 record of the Machine Configuration File:" + Environment.NewLine ) + MCFFile.FirstModule );
		    }

		    if( fieldValues[i] <= 0 )
		    {
			SelRecord = null;
			throw new BridgeException( SelRecord,  ( "Zero or negative value of length field in the S0 record of the Machine Configuration File:" + Environment.NewLine) + MCFFile.FirstModule );
		    }

		    fieldSum += fieldValues[i];
		}

		// The last field must hold the 4-digit routine address, the 4-digit verify address and the
		// 2-digit compare value, 10 characters in all.
		if( fieldValues[6] < 10 )
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord,  ( "Address range field must be at least 10 characters long in the S0 record of the Machine Configuration File:" + Environment.NewLine) + MCFFile.FirstModule );
		}

		// The fields describe the text before the marker, so their total may not exceed the
		// marker's index.
		if( fieldSum > mcfPos )
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord,  ( "The total length of fields in S0 record of the Machine Configuration File goes beyond the MCF marker:" + Environment.NewLine) + MCFFile.FirstModule );
		}

		// For example, fields 2|10|8|8|8|8|10 put the platform at 2+10 = 12 for 8 characters and
		// the firmware at 2+10+8+8+8 = 36 for 8. The routine address then falls at 44, the verify
		// address at 48 and the compare value at 52, the same offsets as the fixed layout.
		platformStartPos		=	fieldValues[0] + fieldValues[1];
		platformNameLen			=	fieldValues[2];
		fwVersionStartPos		=	fieldValues[0] + fieldValues[1] + fieldValues[2] + fieldValues[3] + fieldValues[4];
		fwVersionNameLen		=	fieldValues[5];
		eeVerRoutineAddrPos		=	fieldValues[0] + fieldValues[1] + fieldValues[2] + fieldValues[3] + fieldValues[4] + fieldValues[5];
		eeVerRoutineAddrSize		=	4;
		eeVerAddrPos			=	eeVerRoutineAddrPos + 4;
		eeVerAddrSize			=	4;
		eeVerValuePos			=	eeVerAddrPos + 4;
		eeVerValueSize			=	2;
	    }
	    else
	    {
		// The single-map layout has no fixed S0 format, so its record must carry the length
		// fields.
		if(bDiva2)
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord, "Missing length fields in the S0 record record of the Machine Configuration File." + Environment.NewLine + MCFFile.FirstModule );
		}
	    
		if( MCFFile.FirstModule.Length != MCF_S0_RECORD_LENGTH )
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord,  ( "Invalid S0 record length in the Machine Configuration File." + Environment.NewLine) + MCFFile.FirstModule );
		}

		platformStartPos	=	PLATFORM_START_POS;
		platformNameLen		=	PLATFORM_NAME_LEN;
		fwVersionStartPos	=	FW_VERSION_START_POS;
		fwVersionNameLen	=	FW_VERSION_NAME_LEN;
		eeVerRoutineAddrPos	=	EE_VER_ROUTINE_ADDR_POS;
		eeVerRoutineAddrSize	=	EE_VER_ROUTINE_ADDR_SIZE;
		eeVerAddrPos		=	EE_VER_ADDR_POS;
		eeVerAddrSize		=	EE_VER_ADDR_SIZE;
		eeVerValuePos		=	EE_VER_VALUE_POS;
		eeVerValueSize		=	EE_VER_VALUE_SIZE;
	    }

	    if(!HardwareTest || !IsHardwareTestFirmware(SelRecord.FirmwareCode))
	    {
		boardName = MCFFile.FirstModule.Substring( platformStartPos, platformNameLen );
		firmwareName = MCFFile.FirstModule.Substring( fwVersionStartPos, fwVersionNameLen );

		// With two maps the configuration is written to bank 1; with one it is merged into bank 0
		// and must already target it.
		if( ( ( bDiva2 == false ) && ( MCFFile.MemoryBank != (byte)BankInfo.BANK_1 ) ) || ( ( bDiva2 == true ) && ( MCFFile.MemoryBank != (byte)BankInfo.BANK_0 ) ) )
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord, "Bad memory bank in the Machine Configuration File." );
		}

		// The file's data record count must equal its ProgramEntry value.
		if( MCFFile.DataRecords != MCFFile.ProgramEntry )
		{
		    SelRecord = null;
		    throw new BridgeException( SelRecord, "Bad number of data records in the Machine Configuration File." );
		}

		if( boardName != SelRecord.Platform )
		{
		    string currentPlatform = SelRecord.Platform;
		    SelRecord = null;
		    throw new BridgeException( SelRecord, "Platform mismatch in the Machine Configuration File." + Environment.NewLine + "MCF requires platform: " + boardName + Environment.NewLine + "Selected record requires platform: " + currentPlatform );
		}

		// A different firmware name is still accepted when both firmware codes share a
		// compatibility group for the selected platform. The query goes to the OnAlgorithmEvent
		// handler, which must fill Result; a missing result or zero rows means a mismatch.
		if( firmwareName != SelRecord.FirmwareCode )
		{
		    string payLoad = string.Format("select distinct CompatibilityGroup from DC_Firmware_Compatibility where Firmware = '{0}' and Platform = '{2}' and CompatibilityGroup in ( select distinct CompatibilityGroup from DC_Firmware_Compatibility where Firmware = '{1}' and Platform = '{2}' )", EscapeSqlLiteral( firmwareName ), EscapeSqlLiteral( SelRecord.FirmwareCode ), EscapeSqlLiteral( SelRecord.Platform ));

		    AlgorithmEventArgs currentArgs = new AlgorithmEventArgs( payLoad );

		    try
		    {
			OnAlgorithmEvent( currentArgs );
		    }
		    catch( Exception e )
		    {
			SelRecord = null;
			throw new BridgeException( SelRecord, "A problem occorred while invoking the Extra Information Required event: " + Environment.NewLine + e.Message + Environment.NewLine + e.Source );
		    }

		    if( ( currentArgs.Result == null ) || ( currentArgs.Result.Tables[0].Rows.Count <= 0 ) )
		    {
			string current = SelRecord.FirmwareCode;
			SelRecord = null;
			throw new BridgeException( SelRecord, "Firmware mismatch in the Machine Configuration File." + Environment.NewLine + "MCF requires firmware: " + firmwareName + Environment.NewLine + "Selected record requires firmware: " + current );
		    }

		    // Builds ExtraInfo as "Firmware Compatibility Group(s): " followed by the group names
		    // joined with ", ".
		    for( int i=0; i<currentArgs.Result.Tables[0].Rows.Count; i++ )
		    {
			if( i != 0 )
			{
			    this.ExtraInfo = this.ExtraInfo + ", " + currentArgs.Result.Tables[0].Rows[i]["CompatibilityGroup"].ToString();
			}
			else
			{
			    this.ExtraInfo = "Firmware Compatibility Group(s): " + currentArgs.Result.Tables[0].Rows[i]["CompatibilityGroup"].ToString();
			}
		    }
		}
	    }
	}

	/// <summary>
	/// The basic configuration file needs a 60-character S0 record and no data records. It passes
	/// only when DataRecords equals ProgramEntry and is not above zero.
	/// </summary>
	private void CheckBMInformation()
	{
	    if( CCFFile.FirstModule.Length != CCF_S0_RECORD_LENGTH )
	    {
		SelRecord = null;
		throw new BridgeException( SelRecord, "Invalid S0 record length in the Basic Configuration File." );
	    }

	    if(( CCFFile.DataRecords != CCFFile.ProgramEntry) || ( CCFFile.DataRecords > (uint)0 ))
	    {
		SelRecord = null;
		throw new BridgeException( SelRecord, "Bad number of data records in the Basic Configuration File." );
	    }
	}

	/// <summary>
	/// Loads and validates the files for SelRecord. ExtraInfo is cleared first so a compatibility
	/// note from an earlier row does not remain. The order of checks matters, because
	/// CheckSDFInformation sets bDiva2 before the others read it.
	/// </summary>
	private void LoadRecord()
	{
	    this.ExtraInfo = "";

	    LoadRecord(true);

	    CheckSDFInformation();
	    CheckFirmwareInformation();
	    CheckPNCInformation();
	    CheckBMInformation();

	    // The selected row's firmware becomes the ID that QuickConfigurationCheck expects after
	    // programming.
	    this.ExpectedFirmwareIDAfterProgramming = SelRecord.FirmwareCode;

	    if(this.bDiva2)
	    {
	      //For Diva2 the configuration file is merged into the firmware file
	      this.HexFile += (ISRecord)this.MCFFile;
	    }

	    // For example, a maximum speed of 115200 gives 38400, while 19200 stays 19200.
	    this.ui32MaxBRForVerify    = ( MaximumCommunicationSpeed >= MAX_BR_VER ) ? MAX_BR_VER : MaximumCommunicationSpeed; 
	}
	#endregion

	#region AbstractAlgorithm implementation
	/// <summary>
	/// Nothing to prepare; setup happens in RecordSelection and LoadRecord.
	/// </summary>
	public override void Initialize()
	{
	}

	/// <summary>
	/// Validates every row by loading it as if it were selected. The first invalid row throws with
	/// its error, and SelRecord is cleared only when all rows pass.
	/// </summary>
	public override void VerifyDatasetRecords( BridgeDataSet ds, SDFManager initialSDF )
	{
	    if(initialSDF == null)
		throw new BridgeException( SelRecord, "Bad SDF object reference." );

	    if( initialSDF.Interfaces[0].EDW1Options == null )
		throw new BridgeException( SelRecord, "EDW1 options not available in the SDF data." );

	    foreach(BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
	    {
		SelRecord = row;

		LoadRecord();		
	    }

	    SelRecord = null;
	}

	/// <summary>
	/// Turns an 'M' into 'F' at index 5 for IDs starting "C0" and at index 6 otherwise. Any other
	/// character at that index stays, so an ID already in FLASH form comes back unchanged. The ID
	/// must be long enough to reach the replaced index, or the calls throw.
	/// </summary>
	private string GetFirmwareIFOfFLASHBoard( string firmwareOfMASKEDBoard )
	{
	    string retVal;
	    string starting2 = firmwareOfMASKEDBoard.Substring( 0, 2 );
	    System.Text.StringBuilder tempString = new System.Text.StringBuilder( firmwareOfMASKEDBoard );

	    if(starting2 == "C0")
	    {
		tempString.Replace( 'M', 'F', 5, 1 );
	    }
	    else
	    {
		tempString.Replace( 'M', 'F', 6, 1 );
	    }

	    retVal = tempString.ToString();

	    return retVal;
	}

	/// <summary>
	/// Connects, reads the current firmware ID, picks the first dataset row that fits and loads it
	/// through LoadRecord. An empty boardCodeToUse allows any row; otherwise only rows with that
	/// board code are considered.
	/// </summary>
	public override void RecordSelection( BridgeDataSet ds, string boardCodeToUse, SDFManager initialSDF, bool verifyOnly )
	{
	    if(initialSDF == null)
		throw new BridgeException( SelRecord, "Bad SDF object reference." );

	    if( initialSDF.Interfaces[0].EDW1Options == null )
		throw new BridgeException( SelRecord, "EDW1 options not available in the SDF data." );

	    if(initialSDF.Maps.Count == 1)
	    {
		bDiva2 = true;
	    }
	    else
	    {
		bDiva2 = false;
	    }
	    ProtocolResult result;
	    // Candidate baud rates for the connection test: the interface default, the maximum speed
	    // and the verify cap. The cap is MAX_BR_VER here unless an earlier LoadRecord lowered it.
	    uint[] testBaudRates = new uint[] {initialSDF.Interfaces[0].ui32DefaultBaudRate, MaximumCommunicationSpeed, ui32MaxBRForVerify};
	    this.Protocol.DefineConnectionTestBaudRates(testBaudRates);
	    result = Protocol.BoardConnect( out this.FirmwareIDBeforeProgramming, (byte)0x00, true );
	    if( result != ProtocolResult.OK )
		throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );

	    string comparingFirmware = this.FirmwareIDBeforeProgramming;

	    //Determine if this is a masked (ROM) or FLASH board
	    string prefix2 = this.FirmwareIDBeforeProgramming.Substring( 0, 2 );

	    if(bDiva2)
	    {
		bFlashBoard = true;
	    }
	    else
	    {
		// A board counts as FLASH when its ID starts "C0" with 'F' at index 5, or "DM" with 'F' at
		// index 6, the same positions GetFirmwareIFOfFLASHBoard rewrites. During a hardware test,
		// HT/HH IDs also count as FLASH.
		if(
		    ( ( prefix2 == "C0" && this.FirmwareIDBeforeProgramming[5] == 'F' ) ||
		    (  prefix2 == "DM" && this.FirmwareIDBeforeProgramming[6] == 'F' ) )
		    ||
		    ( HardwareTest && (IsHardwareTestFirmware(prefix2) || IsHardwareTestFirmware(this.FirmwareIDBeforeProgramming)) )
		)
		{
		    this.bFlashBoard = true;
		}
		else
		{
		    bFlashBoard = false;   
		    // A masked board is matched by the FLASH form of its ID, because only an exact
		    // firmware match is accepted for it below.
		    comparingFirmware = this.GetFirmwareIFOfFLASHBoard( this.FirmwareIDBeforeProgramming );
		}
	    }

	    this.SelRecord = null;

	    foreach(BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
	    {
		if( ( boardCodeToUse.Length == 0 ) || ( boardCodeToUse == row.BoardCode ) )
		{
		    // When new firmware will be written, a row only needs the same three-character prefix
		    // as the current ID, or one of the mappings below; rows failing every rule are
		    // skipped.
		    if(bDiva2 || ( bFlashBoard && bReplaceFLASH ))
		    {
			//If bFlashBoard and bReplaceFLASH are true the board has to be changed with
			//the firmware indicated by the IF field in the field this.FirmwareIDBeforeProgramming **without**
			//checking if there is a configuration available for that configuration.
			if
			(
			    ( this.FirmwareIDBeforeProgramming[0] == row.FirmwareCode[0] )&&
			    ( this.FirmwareIDBeforeProgramming[1] == row.FirmwareCode[1] )&&
			    ( this.FirmwareIDBeforeProgramming[2] == row.FirmwareCode[2] )
			)
			{
			    SelRecord = row;
			    break;
			}

			//Special cases for C07 (DMB) and C09 (DMA).
			if
			(
			    ( this.FirmwareIDBeforeProgramming[0] == 'D' ) &&
			    ( this.FirmwareIDBeforeProgramming[1] == 'M' ) &&
			    ( this.FirmwareIDBeforeProgramming[2] == 'B' ) &&
			    ( row.FirmwareCode[0] == 'C' ) && ( row.FirmwareCode[1] == '0' ) && ( row.FirmwareCode[2] == '7' )
			)
			{
			    SelRecord = row;
			    break;
			}

			if
			(
			    ( this.FirmwareIDBeforeProgramming[0] == 'D' ) &&
			    ( this.FirmwareIDBeforeProgramming[1] == 'M' ) &&
			    ( this.FirmwareIDBeforeProgramming[2] == 'A' ) &&
			    ( row.FirmwareCode[0] == 'C' ) && ( row.FirmwareCode[1] == '0' ) && ( row.FirmwareCode[2] == '9' )
			)
			{
			    SelRecord = row;
			    break;
			}

			// During a hardware test, any row is accepted when either the board ID or the row's
			// firmware is HT/HH.
			if(HardwareTest && (IsHardwareTestFirmware(this.FirmwareIDBeforeProgramming) || IsHardwareTestFirmware(row.FirmwareCode)))
			{
			    SelRecord = row;
			    break;
			}

			continue;
		    }
		    else
		    {
			// Without firmware replacement the board keeps its firmware, so the row must name it
			// exactly.
			if( comparingFirmware == row.FirmwareCode )
			{
			    SelRecord = row;
			    break;
			}
		    }
		}
	    }

	    if( SelRecord == null )
	    {
		string msg = "Cannot find a compatible firmware or board in the input dataset." + Environment.NewLine + "Current firmware is: " + this.FirmwareIDBeforeProgramming;

		// Whether the board was judged FLASH or masked explains which matching rule found no row.
		if( bFlashBoard == true )
		    msg += Environment.NewLine + "Current board is FLASH.";
		else
		    msg += Environment.NewLine + "Current board is MASKED.";

		if(boardCodeToUse.Length > 0)
		    msg += (Environment.NewLine + "Required board code is: " + boardCodeToUse);
		
		throw new BridgeException( SelRecord, msg);
	    }
	    else
	    {
		LoadRecord();
	    }
	}

	/// <summary>
	/// Reconnects, at the capped verify rate when extended coverage is on. It converts the reported
	/// ID to FLASH form and compares it with the expected ID, so a masked board whose converted ID
	/// matches also passes. On a match the checksum routine runs; otherwise the check throws.
	/// </summary>
	protected override void QuickConfigurationCheck()
	{
	    ProtocolResult result;
	    string	firmwareID;

	    if( i32ExtraVerifyCoverage > 0 )
	    {
		result = Protocol.BoardConnect( ui32MaxBRForVerify, out firmwareID, (byte)0x00, true );
	    }
	    else
	    {
		result = Protocol.BoardConnect( out firmwareID, (byte)0x00, true );
	    }

	    if( result != ProtocolResult.OK )
		throw new BridgeException( SelRecord, Bridge.Protocols.AbstractProtocol.GetErrorString( result ) );

	    string newFW = this.GetFirmwareIFOfFLASHBoard( firmwareID );

	    if (this.ExpectedFirmwareIDAfterProgramming == newFW)
	    {
		ChecksumVerify();
		return;
	    }

	    throw new BridgeException( SelRecord, "Firmware ID mismatch." );
	}

	/// <summary>
	/// Runs only with extended coverage above zero and reports the summed firmware and EEPROM
	/// verify times. Bank 0 is verified under the same conditions in which BoardConfiguration
	/// writes it, so unchanged firmware is not read back.
	/// </summary>
	protected override void AdditionalConfigurationCheck( ref int verifyTime )
	{
	    int fwCheckTime = 0;
	    int mcfCheckTime = 0;

	    uint failureOffset = 0;

	    verifyTime				= 0;

	    if(i32ExtraVerifyCoverage > 0)
	    {
		if(bDiva2 || (bFlashBoard && bReplaceFLASH))
		{
		    if( bDiva2 || this.bReplaceFWAnyway || this.FirmwareIDBeforeProgramming != this.ExpectedFirmwareIDAfterProgramming )
		    {
                        SDFManager.PIFMemMap maskedMap = this.ServiceDataFile.Maps[0];		
			string errMsg;
                        ProtocolResult result;

			Protocol.ProgressDescription = "Verifying FLASH Data...";

			//For DIVA2 a part of the memory area is skipped during Verify and Extended Verify
			if(bDiva2)
			{
			    result  = Protocol.VerifyFileContents( HexFile.MinAddress, HexFile.MaxAddress, maskedMap, this.HexFile, CommandCode.BANK_0, ref fwCheckTime, i32ExtraVerifyCoverage, ref failureOffset, DIVA2_SKIP_CHECK_START_ADDR, DIVA2_SKIP_CHECK_END_ADDR, false, false);
			}
			else
			{
			    result  = Protocol.VerifyFileContents( maskedMap, this.HexFile, CommandCode.BANK_0, ref fwCheckTime, i32ExtraVerifyCoverage, ref failureOffset );
			}

			if( result != ProtocolResult.OK )
			{
			    errMsg = AbstractProtocol.GetErrorString( result );

			    // The failing address is shown as four hex digits; for example, 0x1A2F reads
			    // "1A2FH".
			    if( result == ProtocolResult.VERIFY_ERROR )
				errMsg += Environment.NewLine + "Offending Memory Location: " + failureOffset.ToString( "X4" ) + "H in Memory Bank 0.";

			    throw new BridgeException( SelRecord, errMsg );
			}
		    }
		}

		if(!bDiva2)
		{
                    SDFManager.PIFMemMap EEPROM = this.ServiceDataFile.Maps[1];
		    string errMsg;
                    ProtocolResult result;
		    uint startAddressToVerify;

		    // The EEPROM verify runs from the chosen start address to the end of the MCF data, so
		    // the addresses below the start are not compared.
		    if
		    (
			//C07
			( ExpectedFirmwareIDAfterProgramming[0] == 'C' && ExpectedFirmwareIDAfterProgramming[1] == '0' && ExpectedFirmwareIDAfterProgramming[2] == '7' )
			||
			//C09
			( ExpectedFirmwareIDAfterProgramming[0] == 'C' && ExpectedFirmwareIDAfterProgramming[1] == '0' && ExpectedFirmwareIDAfterProgramming[2] == '9' )
		    )
		    {
			startAddressToVerify = FIRST_MCF_ADDR_TO_VERIFY_MASK_1;
		    }
		    else
		    {
			startAddressToVerify = FIRST_MCF_ADDR_TO_VERIFY_MASK_2;
		    }

		    Protocol.ProgressDescription = "Verifying EEPROM Data...";

                    result = Protocol.VerifyFileContents( startAddressToVerify, this.MCFFile.MaxAddress, EEPROM, this.MCFFile, CommandCode.BANK_1, ref mcfCheckTime, i32ExtraVerifyCoverage, ref failureOffset );

		    if( result != ProtocolResult.OK )
		    {
			errMsg = AbstractProtocol.GetErrorString( result );

			if( result == ProtocolResult.VERIFY_ERROR )
			    errMsg += Environment.NewLine + "Offending Memory Location: " + failureOffset.ToString( "X4" ) + "H in Memory Bank 1.";
				    
			throw new BridgeException( SelRecord, errMsg );
		    }
		}
	    
		verifyTime = fwCheckTime + mcfCheckTime;
	    }
	}

	/// <summary>
	/// Writes bank 0 and then bank 1. Each bank gets a connect that sets up its map and mass erase,
	/// a full write and a board reset, and verification runs last when enabled. progrTime spans the
	/// whole method, including verification, while writeTime sums only the two write durations.
	/// </summary>
	public override void BoardConfiguration( ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime )
	{
	    int totalProgrTime	    = AbstractProtocol.GetMillisecondCount();
	    int fwWriteTime	    = 0;
	    int mcfWriteTime	    = 0;
	    ProtocolResult result;

	    progrTime = writeTime = totalVerifyTime = extraVerifyTime = 0;

	    //For Diva2 don't verify the Hardware ID
	    if(!bDiva2)
	    {
		// The hardware check runs before anything is erased, so a failing board is left unwritten.
		HardwareVerify();
	    }

	    if(bDiva2 || (bFlashBoard && bReplaceFLASH))
	    {
		// Firmware is rewritten only when bDiva2 is set, replacement is forced, or the current ID
		// differs from the expected one; a FLASH board already running the expected firmware keeps
		// it.
		if( bDiva2 || this.bReplaceFWAnyway || this.FirmwareIDBeforeProgramming != this.ExpectedFirmwareIDAfterProgramming )
		{
		    SDFManager.PIFMemMap maskedMap = this.ServiceDataFile.Maps[0];

		    // Runs before the connect, which passes ui16MassEraseCode and ui16MassEraseDelay for
		    // this map.
		    this.SetMassEraseData( maskedMap, this.HexFile );

		    result = Protocol.BoardConnect(
			this.MaximumCommunicationSpeed,
			false,
			true,
			maskedMap.ui32BaseAddress,
			maskedMap.ui32Size,
			maskedMap.ui32PageSize,
			maskedMap.ui16PageRows,
			CommandCode.BANK_0,
			this.ui16MassEraseCode,
			this.ui16MassEraseDelay,
			true
		    );

		    if( result != ProtocolResult.OK )
			throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );


		    Protocol.ProgressDescription = "Programming FLASH Data...";
		    result = Protocol.WriteMemory( true, maskedMap, this.HexFile, CommandCode.BANK_0, ref fwWriteTime );

		    if( result != ProtocolResult.OK )
			throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );

		    result = Protocol.BoardReset( this.ServiceDataFile.Interfaces[0].EDW1Options.ui16ResetAfterProgrDelay );

		    if( result != ProtocolResult.OK )
			throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );
		}
	    }

	    if(!bDiva2)
	    {
		SDFManager.PIFMemMap EEPROM = this.ServiceDataFile.Maps[1];

		// Same ordering as for bank 0: mass erase data first, then the connect that uses it.
		this.SetMassEraseData( EEPROM, this.MCFFile );

		result = Protocol.BoardConnect(
		    this.MaximumCommunicationSpeed,
		    false,
		    true,
		    EEPROM.ui32BaseAddress,
		    EEPROM.ui32Size,
		    EEPROM.ui32PageSize,
		    EEPROM.ui16PageRows,
		    CommandCode.BANK_1,
		    this.ui16MassEraseCode,
		    this.ui16MassEraseDelay,
		    true
		);

		if( result != ProtocolResult.OK )
		    throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );

		Protocol.ProgressDescription = "Programming EEPROM Data...";
		result = Protocol.WriteMemory( true, EEPROM, this.MCFFile, CommandCode.BANK_1, ref mcfWriteTime );

		if( result != ProtocolResult.OK )
		    throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );
		
		result = Protocol.BoardReset( this.ServiceDataFile.Interfaces[0].EDW1Options.ui16ResetAfterProgrDelay );

		if( result != ProtocolResult.OK )
		    throw new BridgeException( SelRecord, AbstractProtocol.GetErrorString( result ) );
	    }

	    writeTime = fwWriteTime + mcfWriteTime;

	    // Skipped when the constructor was given bSkipVerify.
	    if( this.bVerifyAfterProgram == true )
	    {
		VerifyBoardConfiguration( ref totalVerifyTime, ref extraVerifyTime );
	    }

	    progrTime = AbstractProtocol.GetMillisecondCount() - totalProgrTime;
	}

	/// <summary>
	/// totalVerifyTime spans both checks; extraVerifyTime holds only the extended part and stays
	/// zero when coverage is off.
	/// </summary>
	public override void VerifyBoardConfiguration( ref int totalVerifyTime, ref int extraVerifyTime )
	{
		int startTime = AbstractProtocol.GetMillisecondCount();

		QuickConfigurationCheck();

		AdditionalConfigurationCheck( ref extraVerifyTime );

		totalVerifyTime  = AbstractProtocol.GetMillisecondCount() - startTime;

	}

	/// <summary>
	/// Partial programming is not offered; this and the next two overrides throw.
	/// </summary>
	public override void RestrictProgrammingToFirmware()
	{
	    throw new NotImplementedException( "Programming only firmware or only configuration is a functionality that is not supported on this platform." );
	}


	public override void SetupAreasToErase(MemoryArea[] areasToErase)
	{
	    throw new NotImplementedException( "Programming only firmware or only configuration is a functionality that is not supported on this platform." );
	}

	public override void RestrictProgrammingToConfiguration()
	{
	    throw new NotImplementedException( "Programming only firmware or only configuration is a functionality that is not supported on this platform." );
	}
	#endregion
    }
}
