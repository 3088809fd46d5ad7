/*
 * Programs and verifies a board through a DaasProtocol connection, using a firmware hex file and
 * two S-record configuration files (MCF and CCF) tied to a selected dataset row. RecordSelection
 * connects to the board, picks the row whose firmware matches the device, and calls LoadRecord;
 * VerifyDatasetRecords runs the same LoadRecord checks on every row. LoadRecord validates the
 * service data, firmware and MCF/CCF files, reading the MCF S0 field layout in either of two
 * formats into instance fields. BoardConfiguration then erases and writes the merged records,
 * resets the board and optionally runs VerifyBoardConfiguration. That verify step compares
 * firmware IDs, checks a checksum computed on the device, and reads memory back.
 */
using System;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Bridge.Algorithms.Legacy
{
	/// <summary>
	/// In-circuit programming algorithm for the EDW0x platform.
	/// </summary>
	public class EDW05Algorithm : AbstractAlgorithm
	{
		#region Private constants
		/// <summary>
		/// Upper limit on the zero-filled MCF ranges GetExcludeRange records; the hole arrays are
		/// sized from it.
		/// </summary>
		private const int MAX_MCF_DATA_HOLES				= 3;
		/// <summary>
		/// Start of the MCF area that is checksummed and read back; checks only run when
		/// MCFFile.MaxAddress reaches it.
		/// </summary>
		private const ushort FIRST_MCF_ADDR_TO_VERIFY		= 0xC0C0;
		/// <summary>
		/// Device address holding a big-endian 16-bit pointer to the on-device checksum routine.
		/// </summary>
		private const ushort CHK_ROUTINE_PTR_ADDR			= 0xCA00;
		/// <summary>
		/// ChecksumVerify writes the big-endian start address of the checksum range here before
		/// running the routine.
		/// </summary>
		private const ushort ADDR1_FOR_CHK_CALCULATION		= 0x0100;	//internal MSP430 RAM for EDW01, 02
		/// <summary>
		/// ChecksumVerify writes the big-endian end address plus one here.
		/// </summary>
		private const ushort ADDR2_FOR_CHK_CALCULATION		= 0x0102;
		
		//Config files record legth
		private const int CCF_S0_RECORD_LENGTH	= 60;
		/// <summary>
		/// Exact length that CheckPNCInformation requires for a compact-format MCF S0 record.
		/// </summary>
		private const int MCF_S0_RECORD_LENGTH	= 60;
		
		//MCF S0 record field positions for 
		//the compact S0 record format
		private const int PLATFORM_START_POS			= 12;
		/// <summary>
		/// Fixed offsets and lengths for the compact S0 layout; CheckPNCInformation copies them
		/// into the position fields below.
		/// </summary>
		private const int PLATFORM_NAME_LEN				= 8;
		private const int FW_VERSION_START_POS			= 36;
		private const int FW_VERSION_NAME_LEN			= 8;
		/// <summary>
		/// Each exclude range address is four hex characters, parsed into a 16-bit value by
		/// GetExcludeRange.
		/// </summary>
		private const int EXCLUDE_RANGE_ADDR1_POS		= 44;
		private const int EXCLUDE_RANGE_ADDR1_SIZE		= 4;
		private const int EXCLUDE_RANGE_ADDR2_POS		= 48;
		private const int EXCLUDE_RANGE_ADDR2_SIZE		= 4;
		#endregion
		
		#region Private data
		//exclude range
		private UInt16 ui16ExcludeRange1Addr;
		/// <summary>
		/// Parsed from the MCF S0 record by GetExcludeRange, using the positions chosen by
		/// CheckPNCInformation.
		/// </summary>
		private UInt16 ui16ExcludeRange2Addr;
		
		//MCF data holes
		private UInt16[] ui16HoleStart;
		/// <summary>
		/// Inclusive start and stop addresses of each zero-filled MCF run, indexed 0 to iHoles - 1.
		/// </summary>
		private UInt16[] ui16HoleStop;
		/// <summary>
		/// Count of completed holes, from 0 to MAX_MCF_DATA_HOLES.
		/// </summary>
		private Int32 iHoles;
		
		//MCF S0 record field positions
		private Int32 platformStartPos;
		/// <summary>
		/// S0 field positions are set by CheckPNCInformation, which must run before GetExcludeRange
		/// and the platform and firmware extraction.
		/// </summary>
		private Int32 platformNameLen;
		private Int32 fwVersionStartPos;
		private Int32 fwVersionNameLen;
		private Int32 excludeRangeAddr1Pos;
		private Int32 excludeRangeAddr1Size;
		private Int32 excludeRangeAddr2Pos;
		private Int32 excludeRangeAddr2Size;
		
		//communication protocol
		private DaasProtocol Protocol;
		#endregion
		
		#region Public interface
		/// <summary>
		/// Rejects a protocol that is not a DaasProtocol. Extra verify coverage is capped at 100
		/// but has no lower bound; zero or below turns off the read-back checks. Verify after
		/// programming is the inverse of bSkipVerify. The hole arrays are allocated once and reused
		/// on every call.
		/// </summary>
		public EDW05Algorithm(AbstractProtocol CommunicationProtocol,
		                      Int32 i32ExtraMemCheckCoverage,
		                      Boolean bAlwaysReplaceFW,
		                      Boolean bSkipVerify,
		                      ISDFFactory sdfFactory)
		            : base(sdfFactory)
		{
			// The type test alone is also false for null; the explicit null test is checked first.
			if (CommunicationProtocol == null ||
			    !(CommunicationProtocol is DaasProtocol))
			{
				throw new BridgeException(SelRecord,
				                          "Bad communication protocol.");
			}
			AlgorithmName				= "EDW5xx";
			Protocol					= (DaasProtocol)CommunicationProtocol;
			// Example: 150 becomes 100, while 40 and -5 are kept as they are.
			i32ExtraVerifyCoverage		= (i32ExtraMemCheckCoverage > 100 ?
			                               100 :
			                               i32ExtraMemCheckCoverage);
			bReplaceFWAnyway			= bAlwaysReplaceFW;
			bVerifyAfterProgram			= !bSkipVerify;
			
			// ID data programming is switched off for this platform.
			bProgramIdData				= false;
			ui16HoleStart				= new UInt16[MAX_MCF_DATA_HOLES];
			ui16HoleStop				= new UInt16[MAX_MCF_DATA_HOLES];
		}
		#endregion
		
		#region Internal methods
		/// <summary>
		/// Parses both exclude range addresses from the MCF S0 record, then scans the MCF fill map
		/// for runs of zero bytes. Any failure in Substring or in the hex conversion is turned into
		/// a BridgeException that names the range.
		/// </summary>
		private void GetExcludeRange()
		{
			String s;

			try
			{
				s = MCFFile.FirstModule.Substring(excludeRangeAddr1Pos,
				                                  excludeRangeAddr1Size);
				// Base 16: four characters such as "C0C0" give 0xC0C0; more than 0xFFFF or non-hex
				// text throws.
				ui16ExcludeRange1Addr = Convert.ToUInt16(s, 16);
			}
			catch
			{
				throw new BridgeException(SelRecord,
				                          "Invalid exclude range 1 address " +
				                          "in the S0 record of the Machine " +
				                          "Configuration File.");
			}

			try
			{
				s = MCFFile.FirstModule.Substring(excludeRangeAddr2Pos,
				                                  excludeRangeAddr2Size);
				ui16ExcludeRange2Addr = Convert.ToUInt16(s, 16);
			}
			catch
			{
				throw new BridgeException(SelRecord,
				                          "Invalid exclude range 2 address " +
				                          "in the S0 record of the Machine " +
				                          "Configuration File.");
			}
			
			// Hole state is reset on each call, so repeated verifications start from a clean
			// count.
			iHoles = 0;
			Boolean bFillZero = true;
			
			int i;
			for (i = 0; i < MAX_MCF_DATA_HOLES; i++)
			{
				ui16HoleStart[i] = ui16HoleStop[i] = 0;
			}
			
			// The scan switches between looking for a zero byte (the start of a hole) and a
			// nonzero byte (the end). Example: MinAddress 0xC0C0 with fill bytes 1,0,0,1 gives
			// start 0xC0C1, stop 0xC0C2 and iHoles 1. A zero run that reaches MaxAddress records
			// its start but is not counted.
			for (UInt32 u32 = MCFFile.MinAddress;
			     u32 <= MCFFile.MaxAddress;
			     u32++)
			{
				if (bFillZero)
				{
					if (MCFFile.FillBuffer[u32 - MCFFile.MinAddress] == 0)
					{
						ui16HoleStart[iHoles] = (UInt16)u32;
						bFillZero = false;
					}
				}
				else
				{
					if (MCFFile.FillBuffer[u32 - MCFFile.MinAddress] != 0)
					{
						ui16HoleStop[iHoles] = (UInt16)(u32 - 1);
						bFillZero = true;
						// The scan stops as soon as the third hole is closed, so iHoles never
						// exceeds the array size.
						if ((++iHoles) >= MAX_MCF_DATA_HOLES)
						{
							return;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sums MCF buffer bytes over [ui32MinAddr, ui32MaxAddr), with the upper bound excluded.
		/// Byte addition wraps modulo 256; for example 0xF0 + 0x20 gives 0x10. Addresses are offset
		/// by MCFFile.MinAddress to index the buffer.
		/// </summary>
		private Byte ComputeChecksum(UInt32 ui32MinAddr, UInt32 ui32MaxAddr)
		{
			Byte b = 0;
			
			for (UInt32 u32 = ui32MinAddr; u32 < ui32MaxAddr; u32++)
			{
				b += MCFFile.Buffer[u32 - MCFFile.MinAddress];
			}
			return b;
		}
		
		/// <summary>
		/// Checks the MCF area on the device against a checksum computed on the host. The device
		/// runs its own routine over 0xC0C0 to MaxAddress and returns one byte. The comparison is
		/// only made when the service data option is set, the MCF reaches 0xC0C0, and no
		/// zero-filled holes were found.
		/// </summary>
		private void ChecksumVerify()
		{
			// Returns at once when the hardware test is active and the expected firmware ID starts
			// with "HT".
			if (HardwareTest &&
			    ExpectedFirmwareIDAfterProgramming[0] == 'H' &&
			    ExpectedFirmwareIDAfterProgramming[1] == 'T')
			{
				//no verification for HW test part mapped on external memory
				return;
			}
			
			if (ServiceDataFile.Interfaces[0].EDW05Options.bChecksumVerify &&
			    MCFFile.MaxAddress >= FIRST_MCF_ADDR_TO_VERIFY)
			{
				Byte[] b0 = new Byte[3];
				Byte[] b1 = new Byte[3];
				Byte[] b2 = new Byte[3];
				
				// Fills iHoles, which decides below whether the checksum is requested at all.
				GetExcludeRange();
				UInt16 ui16;
				ProtocolResult pr;
				Byte b = 0;
				
				//get address of the checksum routine
				pr = Protocol.ReadWithAttempts(CHK_ROUTINE_PTR_ADDR,
				                               sizeof(UInt16),
				                               ref b0);
				if (pr != ProtocolResult.OK)
				{
					throw new BridgeException(SelRecord,
					                          AbstractProtocol.GetErrorString(pr));
				}
				
				// The two bytes read are combined big-endian; for example 0xCB,0x10 gives routine
				// address 0xCB10.
				ui16 = (UInt16)((b0[0] << 8) | (b0[1]));
				
				// When holes are present, no checksum is requested and the method ends without
				// error.
				if (iHoles == 0)
				{
					//calculate on internal RAM on first device
					b1[0] = 0xC0;
					b1[1] = 0xC0;
					// End address plus one, big-endian; for example MaxAddress 0xC1FF gives
					// 0xC2,0x00.
					b2[0] = (Byte)((MCFFile.MaxAddress + 1) >> 8);
					b2[1] = (Byte)(MCFFile.MaxAddress + 1);
					
					if (Protocol.WriteWithAttempts(ADDR1_FOR_CHK_CALCULATION,
					                               sizeof(UInt16), b1, 0)
					    != ProtocolResult.OK)
					{
						throw new BridgeException(SelRecord,
						                          "Cannot get the checksum from the target device.");
					}
					if (Protocol.WriteWithAttempts(ADDR2_FOR_CHK_CALCULATION,
					                               sizeof(UInt16), b2)
					    != ProtocolResult.OK)
					{
						throw new BridgeException(SelRecord,
						                          "Cannot get the checksum from the target device.");
					}
					// The routine reads the range from the two RAM words written above, so both
					// writes must succeed first; its result comes back in b.
					if (Protocol.ExecuteRoutine((UInt16)ui16, ref b) != ProtocolResult.OK)
					{
						throw new BridgeException(SelRecord,
						                          "Cannot get the checksum from the target device.");
					}
					// The same half-open range is summed on the host, so the two sums cover
					// identical bytes.
					if (ComputeChecksum(FIRST_MCF_ADDR_TO_VERIFY,
					                    (UInt32)MCFFile.MaxAddress + 1) != b)
					{
						throw new BridgeException(SelRecord,
						                          "Checksum verify error.");
					}
				}
			}
		}
		
		/// <summary>
		/// Requires exactly one interface and one memory map. The interface must be big-endian, and
		/// the map must have program mode and page mode set with automatic page mode cleared. Each
		/// failure clears SelRecord, so the exception carries no record.
		/// </summary>
		private void CheckSDFInformation()
		{
			if (ServiceDataFile.Interfaces.Count != 1)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord,
				                          "Bad number of interfaces in the Programming Information File.");
			}
			if (ServiceDataFile.Maps.Count != 1)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord,
				                          "Bad number of maps in the Programming Information File.");
			}
			if (!ServiceDataFile.Interfaces[0].bBigEndian)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord,
				                          "Big-endian flag not set in the Programming Information File.");
			}
			if ((!ServiceDataFile.Maps[0].bProgramMode) ||
			    (!ServiceDataFile.Maps[0].bPageMode) ||
			    ServiceDataFile.Maps[0].bAutomaticPageMode)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord,
				                          "Bad flag values for the internal memory bank in the Programming Information File.");
			}
		}
		
		/// <summary>
		/// The firmware file must target memory bank 0, the bank that BoardConfiguration programs.
		/// </summary>
		private void CheckFirmwareInformation()
		{
			if (HexFile.MemoryBank != 0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord,
				                          "Bad memory bank in the Firmware File.");
			}
		}
		
		/// <summary>
		/// Works out where the S0 fields sit in the MCF record, then checks memory bank, record
		/// count, platform and firmware against SelRecord. A firmware mismatch can still pass if
		/// the event handler reports a shared compatibility group.
		/// </summary>
		private void CheckPNCInformation()
		{
			String s1 = "";
			String s2 = "";
			
			// A record that ends with "MCF" uses the compact fixed layout; any other record is
			// treated as the verbose layout.
			if (!MCFFile.FirstModule.EndsWith("MCF"))
			{
				//S0 record uses the expanded & verbose format
				Int32 i = 0;
				Int32 i1 = -1;
				
				// Finds the last "MCF" that occurs after index 0 and keeps its index in i1. A
				// match at index 0 is skipped, and the loop ends when IndexOf returns -1.
				do
				{
					i = MCFFile.FirstModule.IndexOf("MCF", i);
					if (i > 0)
					{
						i1 = i;
						i += "MCF".Length;
					}
					else if (i == 0)
						i += "MCF".Length;
				} while (i >= 0);
				
				if (i1 < 0)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord,
					                          "MCF marker not found in the S0 record of the Machine Configuration File:" +
					                          Environment.NewLine + MCFFile.FirstModule);
				}

				String sLenFields = MCFFile.FirstModule.Substring(i1 + "MCF".Length);
				// The text after the marker must split on '|' into exactly seven length fields.
				// The limit of 8 makes extra separators show up as an eighth part, which is
				// rejected.
				String[] sLenSplit = sLenFields.Split(new Char[] { '|' }, 8);
				if (sLenSplit == null ||
				    sLenSplit.Length != 7)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord,
					                          "Invalid number of length fields in the S0 record of the Machine Configuration File:" +
					                          Environment.NewLine + MCFFile.FirstModule);
				}

				Int32[] lenFields = new Int32[sLenSplit.Length];
				Int32 i32LengthFromS0siRecord = 0;
				for (Int32 j = 0; j < sLenSplit.Length; j++)
				{
					try
					{
						lenFields[j] = Convert.ToInt32(sLenSplit[j]);
					}
					catch (Exception)
					{
						SelRecord = null;
						throw new BridgeException(SelRecord,
						                          "Error converting length field in the S0 record of the Machine Configuration File:" +
						                          Environment.NewLine + MCFFile.FirstModule);
					}
					
					// Each length must be a positive integer; their total is checked against the
					// marker position below.
					if (lenFields[j] <= 0)
					{
						SelRecord = null;
						throw new BridgeException(SelRecord,
						                          "Zero or negative value of length field in the S0 record of the Machine Configuration File:" +
						                          Environment.NewLine + MCFFile.FirstModule);
					}
					
					i32LengthFromS0siRecord += lenFields[j];
				}

				// The seventh field holds both 4-character exclude addresses, which are read from
				// where that field starts, so it needs at least 8 characters.
				if (lenFields[6] < 8)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord,
					                          "Address range field must be at least 8 characters long in the S0 record of the Machine Configuration File:" +
					                          Environment.NewLine + MCFFile.FirstModule);
				}
				
				// The fields start at index 0 and run back to back, so their total length must not
				// pass the marker.
				if (i32LengthFromS0siRecord > i1)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord,
					                          "The total length of fields in S0 record of the Machine Configuration File goes beyond the MCF marker:" +
					                          Environment.NewLine + MCFFile.FirstModule);
				}

				//fields follow one another, their positions come from the lengths
				platformStartPos = lenFields[0] + lenFields[1];
				platformNameLen = lenFields[2];
				
				fwVersionStartPos = lenFields[0] + lenFields[1] + lenFields[2] + lenFields[3] + lenFields[4];
				fwVersionNameLen = lenFields[5];
				
				//exclude range 1&2 fields follow the firmware version
				excludeRangeAddr1Pos = lenFields[0] + lenFields[1] + lenFields[2] + lenFields[3] + lenFields[4] + lenFields[5];
				excludeRangeAddr1Size = EXCLUDE_RANGE_ADDR1_SIZE;
				
				excludeRangeAddr2Pos = excludeRangeAddr1Pos + EXCLUDE_RANGE_ADDR1_SIZE;
				excludeRangeAddr2Size = EXCLUDE_RANGE_ADDR2_SIZE;
			}
			else
			{
				//S0 record uses the compact format
				if (MCFFile.FirstModule.Length != MCF_S0_RECORD_LENGTH)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord,
					                          "Invalid S0 record length in the Machine Configuration File." +
					                          Environment.NewLine + MCFFile.FirstModule);
				}
				
				//we have the fields at the knows positions
				platformStartPos = PLATFORM_START_POS;
				platformNameLen = PLATFORM_NAME_LEN;
				fwVersionStartPos = FW_VERSION_START_POS;
				fwVersionNameLen = FW_VERSION_NAME_LEN;
				excludeRangeAddr1Pos = EXCLUDE_RANGE_ADDR1_POS;
				excludeRangeAddr1Size = EXCLUDE_RANGE_ADDR1_SIZE;
				excludeRangeAddr2Pos = EXCLUDE_RANGE_ADDR2_POS;
				excludeRangeAddr2Size = EXCLUDE_RANGE_ADDR2_SIZE;
			}
			
			//extract platform and firmware
			//from any of the two S0 records
			s1 = MCFFile.FirstModule.Substring(platformStartPos,
			                                   platformNameLen);
			s2 = MCFFile.FirstModule.Substring(fwVersionStartPos,
			                                   fwVersionNameLen);
			
			// A bank other than 1 is accepted only during the hardware test, and then the platform
			// and firmware checks are skipped.
			if (MCFFile.MemoryBank != 1)
			{
				if (!HardwareTest)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord,
					                          "Bad memory bank in the Machine Configuration File.");
				}
			}
			else
			{
				if (MCFFile.DataRecords != MCFFile.ProgramEntry)
				{
					SelRecord = null;
					throw new BridgeException(SelRecord,
					                          "Bad number of data records in the Machine Configuration File.");
				}
				
				if (s1 != SelRecord.Platform)
				{
					// The platform is copied before SelRecord is cleared, because the message
					// still needs it.
					string s = SelRecord.Platform;

					SelRecord = null;
					throw new BridgeException(SelRecord,
					                          "Platform mismatch in the Machine Configuration File." +
					                          Environment.NewLine + "MCF requires platform: " + s1 +
					                          Environment.NewLine + "Selected record requires platform: " + s);
				}
				
				if (s2 != SelRecord.FirmwareCode)
				{
					// Builds query text that asks for compatibility groups containing both the MCF
					// firmware and the selected firmware on the selected platform. Single quotes
					// in each value are doubled. The handler of the raised event is expected to
					// fill argsFwComp.Result.
					string s = String.Format("select distinct CompatibilityGroup from DC_Firmware_Compatibility where Firmware = '{0}' and Platform = '{2}' and CompatibilityGroup in ( select distinct CompatibilityGroup from DC_Firmware_Compatibility where Firmware = '{1}' and Platform = '{2}' )",
					                         s2.Replace("'", "''"),
					                         SelRecord.FirmwareCode.Replace("'", "''"),
					                         SelRecord.Platform.Replace("'", "''"));
					AlgorithmEventArgs argsFwComp = new AlgorithmEventArgs(s);

					try
					{
						OnAlgorithmEvent(argsFwComp);
					}
					catch (Exception ex)
					{
						SelRecord = null;
						throw new BridgeException(SelRecord,
						                          "A problem occorred while invoking the Extra Information Required event: " +
						                          Environment.NewLine + ex.Message + Environment.NewLine + ex.Source);
					}
					
					// No result or no rows means the two firmware codes share no group, so the
					// mismatch is reported.
					if (argsFwComp.Result == null ||
					    argsFwComp.Result.Tables[0].Rows.Count <= 0)
					{
						string s3 = SelRecord.FirmwareCode;
						
						SelRecord = null;
						throw new BridgeException(SelRecord,
						                          "Firmware mismatch in the Machine Configuration File." +
						                          Environment.NewLine + "MCF requires firmware: " + s2 +
						                          Environment.NewLine + "Selected record requires firmware: " + s3);
					}
					else
					{
						// Group names are joined into ExtraInfo; for example rows A and B give
						// "Firmware Compatibility Group(s): A, B".
						for (int i = 0; i < argsFwComp.Result.Tables[0].Rows.Count; i++)
						{
							if (i != 0)
							{
								ExtraInfo += (", " + argsFwComp.Result.Tables[0].Rows[i]["CompatibilityGroup"].ToString());
							}
							else
							{
								ExtraInfo = "Firmware Compatibility Group(s): " + argsFwComp.Result.Tables[0].Rows[i]["CompatibilityGroup"].ToString();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The CCF S0 record must be exactly 60 characters. DataRecords must equal ProgramEntry and
		/// must not be above zero.
		/// </summary>
		private void CheckBMInformation()
		{
			if (CCFFile.FirstModule.Length != CCF_S0_RECORD_LENGTH)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord,
				                          "Invalid S0 record length in the Basic Configuration File.");
			}
			
			if (CCFFile.DataRecords != CCFFile.ProgramEntry ||
			    CCFFile.DataRecords > 0)
			{
				SelRecord = null;
				throw new BridgeException(SelRecord,
				                          "Bad number of data records in the Basic Configuration File.");
			}
		}
		
		/// <summary>
		/// Runs the overload that takes a flag, then the checks, which read ServiceDataFile,
		/// HexFile, MCFFile and CCFFile. The expected post-programming firmware ID is set only
		/// after all checks pass. ExtraInfo is cleared first so no text from an earlier row
		/// remains.
		/// </summary>
		private void LoadRecord()
		{
			ExtraInfo = "";
			
			LoadRecord(true);
			CheckSDFInformation();
			CheckFirmwareInformation();
			CheckPNCInformation();
			CheckBMInformation();
			ExpectedFirmwareIDAfterProgramming = SelRecord.FirmwareCode;
		}
		#endregion
		
		#region AbstractAlgorithm abstract methods implementation
		public override void Initialize()
		{
		}
		
		/// <summary>
		/// Runs LoadRecord on every dataset row and stops at the first row that fails. SelRecord is
		/// left null afterwards. The initial SDF must hold EDW05 options on its first interface.
		/// </summary>
		public override void VerifyDatasetRecords(BridgeDataSet ds,
		                                          SDFManager initialSDF)
		{
			if (initialSDF == null)
			{
				throw new BridgeException(SelRecord,
				                          "Bad SDF object reference.");
			}
			if (initialSDF.Interfaces[0].EDW05Options == null)
			{
				throw new BridgeException(SelRecord,
				                          "EDW05 options not available in the SDF data.");
			}
			
			foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
			{
				SelRecord = row;
				LoadRecord();
			}
			SelRecord = null;
		}
		
		/// <summary>
		/// Connects to the board to read its current firmware ID, then takes the first row that
		/// passes the board code filter and matches. A row matches when its firmware code has the
		/// same first three characters, or, during the hardware test, when either ID starts with
		/// "HT". An empty boardCodeToUse accepts every row.
		/// </summary>
		public override void RecordSelection(BridgeDataSet ds,
		                                     string boardCodeToUse,
		                                     SDFManager initialSDF,
		                                     Boolean verifyOnly)
		{
			if (initialSDF == null)
			{
				throw new BridgeException(SelRecord,
				                          "Bad SDF object reference.");
			}
			if (initialSDF.Interfaces[0].EDW05Options == null)
			{
				throw new BridgeException(SelRecord,
				                          "EDW05 options not available in the SDF data.");
			}

			ProtocolResult pr;
			// The connection test tries the default baud rate from the SDF and the maximum speed.
			uint[] baudRates =
			{
				initialSDF.Interfaces[0].ui32DefaultBaudRate,
				MaximumCommunicationSpeed
			};
			
			Protocol.DefineConnectionTestBaudRates(baudRates);
			pr = Protocol.BoardConnect(out FirmwareIDBeforeProgramming);
			if (pr != ProtocolResult.OK)
			{
				throw new BridgeException(SelRecord,
				                          AbstractProtocol.GetErrorString(pr));
			}
			
			SelRecord = null;
			
			foreach (BridgeDataSet.BridgeDataTableRow row in ds.BridgeDataTable)
			{
				if (boardCodeToUse.Length == 0 ||
				    boardCodeToUse == row.BoardCode)
				{
					//try to find a record candidate with a firmware version
					//similar to the one running on the device
					if (FirmwareIDBeforeProgramming[0] ==
					    row.FirmwareCode[0] &&
					    FirmwareIDBeforeProgramming[1] ==
					    row.FirmwareCode[1] &&
					    FirmwareIDBeforeProgramming[2] ==
					    row.FirmwareCode[2])
					{
						SelRecord = row;
						break;
					}
					
					if (HardwareTest)
					{
						if ((FirmwareIDBeforeProgramming[0] == 'H' &&
						     FirmwareIDBeforeProgramming[1] == 'T') ||
						    (row.FirmwareCode[0] == 'H' &&
						     row.FirmwareCode[1] == 'T'))
						{
							SelRecord = row;
							break;
						}
					}
				}
			}
			
			// No match leaves SelRecord null. The exception then has no record, and the board code
			// is added only when one was requested.
			if (SelRecord == null)
			{
				string s = "Cannot find a compatible firmware or board in the input dataset." +
					Environment.NewLine + "Current firmware is: " +
					FirmwareIDBeforeProgramming;

				if (boardCodeToUse.Length > 0)
				{
					s = s +
						Environment.NewLine + "Required board code is: " +
						boardCodeToUse;
				}
				throw new BridgeException(SelRecord, s);
			}
			
			//we've found an adequate record
			LoadRecord();
		}
		
		/// <summary>
		/// Reconnects, at maximum speed when extra verification is enabled, and requires the
		/// reported firmware ID to equal the one expected from the selected row. ChecksumVerify
		/// then runs.
		/// </summary>
		protected override void QuickConfigurationCheck()
		{
			ProtocolResult pr;
			string sFirmwareIDAfterProgramming;
			
			if (i32ExtraVerifyCoverage > 0)
			{
				//maximum connection speed for verification
				pr = Protocol.BoardConnect(MaximumCommunicationSpeed,
				                           out sFirmwareIDAfterProgramming);
			}
			else
			{
				pr = Protocol.BoardConnect(out sFirmwareIDAfterProgramming);
			}

			if (pr != ProtocolResult.OK)
			{
				throw new BridgeException(SelRecord,
				                          AbstractProtocol.GetErrorString(pr));
			}
			if (ExpectedFirmwareIDAfterProgramming !=
			    sFirmwareIDAfterProgramming)
			{
				throw new BridgeException(SelRecord,
				                          "Firmware ID mismatch.");
			}
			ChecksumVerify();
		}
		
		/// <summary>
		/// Reads memory back only when i32ExtraVerifyCoverage is positive. Flash is compared only
		/// if firmware was written, using the same condition as BoardConfiguration. The MCF area
		/// from 0xC0C0 to MaxAddress is always compared. verifyTime is the sum of both timings, or
		/// 0 when skipped.
		/// </summary>
		protected override void AdditionalConfigurationCheck(ref Int32 verifyTime)
		{
			Int32 flashVerifyTime = 0;
			Int32 eepVerifyTime = 0;
			UInt32 ui32 = 0;
			
			verifyTime = 0;
			if (i32ExtraVerifyCoverage > 0)
			{
				ProtocolResult pr;
				string s;
				Sytavio.Bridge.ServiceData.SDFManager.PIFMemMap map = ServiceDataFile.Maps[0];
				
				if (bReplaceFWAnyway ||
				    FirmwareIDBeforeProgramming != ExpectedFirmwareIDAfterProgramming)
				{
					Protocol.ProgressDescription = "Verifying FLASH Data...";
					pr = Protocol.VerifyFileContents(map,
					                                 HexFile,
					                                 default(CommandCode),
					                                 ref flashVerifyTime,
					                                 i32ExtraVerifyCoverage,
					                                 ref ui32);
					if (pr != ProtocolResult.OK)
					{
						s = AbstractProtocol.GetErrorString(pr);
						// On a verify error, ui32 holds the failing address and is shown as four
						// hex digits, for example "C0C4H".
						if (pr == ProtocolResult.VERIFY_ERROR)
						{
							s = s +
								Environment.NewLine + "Offending Memory Location: " +
								String.Format("{0:X4}", ui32) + "H in Memory Bank 0.";
						}
						throw new BridgeException(SelRecord, s);
					}
				}
				
				Protocol.ProgressDescription = "Verifying MCF Data...";
				pr = Protocol.VerifyFileContents(FIRST_MCF_ADDR_TO_VERIFY,
				                                 MCFFile.MaxAddress,
				                                 map,
				                                 MCFFile,
				                                 default(CommandCode),
				                                 ref eepVerifyTime,
				                                 i32ExtraVerifyCoverage,
				                                 ref ui32);
				if (pr != ProtocolResult.OK)
				{
					s = AbstractProtocol.GetErrorString(pr);
					if (pr == ProtocolResult.VERIFY_ERROR)
					{
						s = s +
							Environment.NewLine + "Offending Memory Location: " +
							String.Format("{0:X4}", ui32) + "H in Memory Bank 0.";
					}
					throw new BridgeException(SelRecord, s);
				}
				
				verifyTime = flashVerifyTime + eepVerifyTime;
			}
		}
		#endregion
		
		#region AbstractSingleMemBankAlgorithm abstract methods implementation
		/// <summary>
		/// Erases and programs bank 0 with the MCF and CCF records, plus the hex file when firmware
		/// must change. It then resets the board after the configured delay and, unless
		/// verification was skipped, verifies. progrTime is measured after verification, so it
		/// includes the verify time.
		/// </summary>
		public override void BoardConfiguration(ref Int32 progrTime,
		                                        ref Int32 writeTime,
		                                        ref Int32 totalVerifyTime,
		                                        ref Int32 extraVerifyTime)
		{
			ProtocolResult pr;
			Int32 t0 = AbstractProtocol.GetMillisecondCount();
			
			progrTime = writeTime = totalVerifyTime = extraVerifyTime = 0;
			
			// The MCF is moved to bank 0 so it can be merged with the CCF and hex records into one
			// set for the single map.
			MCFFile.MemoryBank = 0;
			
			SimpleSRecord recordsToProgram = MCFFile + CCFFile;
			Sytavio.Bridge.ServiceData.SDFManager.PIFMemMap dfMap = ServiceDataFile.Maps[0];
			
			// Firmware is rewritten when forced or when the device ID differs from the expected
			// one; otherwise only configuration data is written.
			if (bReplaceFWAnyway ||
			    FirmwareIDBeforeProgramming != ExpectedFirmwareIDAfterProgramming)
			{
				recordsToProgram += HexFile;
			}
			
			//Setup mass erase data according to the device
			SetMassEraseData(dfMap, recordsToProgram);
			
			//Connect & program
			pr = Protocol.BoardConnect(MaximumCommunicationSpeed, //connect
			                           false, true, //maintain connection, erase bank, check blank
			                           dfMap.ui32BaseAddress, dfMap.ui32Size, dfMap.ui32PageSize, dfMap.ui16PageRows,
			                           default(CommandCode),
			                           ui16MassEraseCode, ui16MassEraseDelay, //mass erase
			                           true); //continue maintain connection
			if (pr != ProtocolResult.OK)
			{
				throw new BridgeException(SelRecord,
				                          AbstractProtocol.GetErrorString(pr));
			}
			
			Protocol.ProgressDescription = "Programming FLASH Data...";
			pr = Protocol.WriteMemory(true, dfMap, recordsToProgram, default(CommandCode), ref writeTime);

			if (pr != ProtocolResult.OK)
			{
				throw new BridgeException(SelRecord,
				                          AbstractProtocol.GetErrorString(pr));
			}
			
			//Reset
			pr = Protocol.BoardReset(ServiceDataFile.Interfaces[0].EDW05Options.ui16ResetAfterProgrDelay);
			
			if (bVerifyAfterProgram)
			{
				VerifyBoardConfiguration(ref totalVerifyTime,
				                         ref extraVerifyTime);
			}
			
			progrTime = AbstractProtocol.GetMillisecondCount() - t0;
		}
		
		/// <summary>
		/// Runs the firmware ID and checksum check first, then the read-back check. It reports the
		/// elapsed total and the read-back time separately.
		/// </summary>
		public override void VerifyBoardConfiguration(ref Int32 totalVerifyTime,
		                                              ref Int32 extraVerifyTime)
		{
			//keep current time
			Int32 t0 = AbstractProtocol.GetMillisecondCount();
			
			//Perform configuration validation
			QuickConfigurationCheck();
			AdditionalConfigurationCheck(ref extraVerifyTime);
			
			totalVerifyTime = AbstractProtocol.GetMillisecondCount() - t0;
		}
		#endregion

		#region Multiple download support
		/// <summary>
		/// All three partial-download entry points throw, because only complete programming is
		/// offered here.
		/// </summary>
		public override void RestrictProgrammingToFirmware()
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
		
		public override void SetupAreasToErase(MemoryArea[] areasToErase)
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
		
		public override void RestrictProgrammingToConfiguration()
		{
			throw new NotImplementedException("Programming only firmware or only configuration is a functionality that is not supported on this platform.");
		}
        #endregion
    }
}
