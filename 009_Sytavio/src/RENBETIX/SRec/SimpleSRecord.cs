using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Sytavio.RENBETIX.Motorola;
using Sytavio.SRecord;

namespace Sytavio.RENBETIX.SRec
{
	[Obsolete("Please instantiate ISRecord objects using SRecordFactory")]
	public class SimpleSRecord : ISRecord
	{
		protected string szFirstModule = "";
		protected SRecordFormatCodesEx srfileType;
		protected uint ui32MinAddress = 0;
		protected uint ui32MaxAddress = 0;
		protected uint ui32ProgramEntry = 0;
		protected uint ui32DataRecords = 0;
		protected uint ui32MemoryLocations = 0;
		protected byte ui8MemoryBank = 0;
		protected bool bLoad = false;
		protected VirtualByteArray pui8Buffer = null;
		protected VirtualByteArray pui8FillBuffer = null;

		/// <summary>
		/// Initializes a new instance of the SimpleSRecord class
		/// </summary>
		public SimpleSRecord()
		{
			Initialize();
		}

		private void Initialize()
		{
			RecordS0 = new byte[0];
			BigEndian = true;
			AddressBigEndian = true;
		}

		public string FirstModule
		{
			get { return szFirstModule; }
		}


		/// <summary>
		/// Gets the format (according to Motorola's SRecord Format) for this file
		/// </summary>
		public SRecordFormatCodesEx FileType
		{
			get { return srfileType; }
		}


		/// <summary>
		/// Gets the raw S0 record for this file. If not available returns an empty byte array
		/// </summary>
		public byte[] RecordS0 { get; protected set; }

		/// <summary>
		/// Gets a value indicating whether MSB are stored first
		/// </summary>
		public bool BigEndian { get; protected set; }

		/// <summary>
		/// Gets a value indicating whether Address is stored MSB storage first
		/// </summary>
		public bool AddressBigEndian { get; protected set; }

		/// <summary>
		/// Represents an address of the image loaded.
		/// </summary>
		public uint MinAddress
		{
			get { return ui32MinAddress; }
			set { this.SetMinAddress(value); }
		}

		/// <summary>
		/// Represents an address of the image loaded.
		/// </summary>
		public uint MaxAddress
		{
			get { return ui32MaxAddress; }
		}

		/// <summary>
		/// Represents an address of the image loaded.
		/// </summary>
		public uint ProgramEntry
		{
			get { return ui32ProgramEntry; }
		}

		/// <summary>
		/// Represents the number of data records of the image loaded.
		/// </summary>
		public uint DataRecords
		{
			get { return ui32DataRecords; }
		}

		/// <summary>
		/// Represents the number of filled memory locations of the image loaded.
		/// </summary>
		public uint MemoryLocations
		{
			get { return ui32MemoryLocations; }
		}

		/// <summary>
		/// Represents the memory bank of the image loaded.
		/// </summary>
		public byte MemoryBank
		{
			get { return ui8MemoryBank; }
			set { ui8MemoryBank = value; }
		}

		/// <summary>
		/// Indicates whether an image was loaded.
		/// </summary>
		public bool Load
		{
			get { return bLoad; }
		}

		/// <summary>
		/// Represents the data of the image loaded.
		/// </summary>
		public VirtualByteArray Buffer
		{
			get { return pui8Buffer; }
		}

		/// <summary>
		/// Represents the fill map of the image loaded.
		/// </summary>
		public VirtualByteArray FillBuffer
		{
			get { return pui8FillBuffer; }
		}

		public string OriginalFileName { get; set; }

		public string OriginalContent { get; set; }

		public static SimpleSRecord operator +(SimpleSRecord S1, ISRecord S2)
		{
			return (SimpleSRecord) S1.Sum(S2);
		}

		/// <summary>
		/// Executes a test to determine if this  SRecord overlaps with another one.
		/// </summary>
		public bool OverlapTest(ISRecord Other)
		{
			if (Other == null)
			{
				return false;
			}
			// The scan is inclusive of MaxAddress and stops on it explicitly, so an image with
			// MaxAddress equal to uint.MaxValue does not wrap the counter to zero.
			for (uint ui32Address = MinAddress; ui32Address <= MaxAddress; ui32Address++)
			{
				// The range test on Other comes first so the index into Other.FillBuffer is never
				// negative or past its end.
				if (ui32Address >= Other.MinAddress && ui32Address <= Other.MaxAddress && 
					FillBuffer[ui32Address - MinAddress] != 0)
				{
					// Only an address written by both images counts as an overlap; addresses that
					// are merely inside both ranges do not.
					if (Other.FillBuffer[ui32Address - Other.MinAddress] != 0)
					{
						return true;
					}
				}
				if (ui32Address == MaxAddress)
				{
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Patches one byte in place. Addresses outside the loaded range, or never written, are
		/// ignored silently.
		/// </summary>
		public void Inject(uint ui32Address, byte ui8Data)
		{
			// modify a previously loaded address
			if (Load && ui32Address >= ui32MinAddress && ui32Address <= ui32MaxAddress)
			{
				// modify only if the selected address was loaded
				if (pui8FillBuffer[ui32Address - ui32MinAddress] != 0)
				{
					// The buffers are indexed relative to MinAddress, so address MinAddress + 5
					// lives at index 5.
					pui8Buffer[ui32Address - ui32MinAddress] = ui8Data;
				}
			}
		}

		/// <summary>
		/// Clears the fill flag for an address but leaves MemoryLocations unchanged, unlike
		/// ChangeRangeState.
		/// </summary>
		public void Skip(uint ui32Address)
		{
			// skip a previously loaded address
			if (Load && ui32Address >= ui32MinAddress && ui32Address <= ui32MaxAddress)
			{
				// The data byte is kept; only the fill map marks the address as skipped.
				pui8FillBuffer[ui32Address - ui32MinAddress] = 0;
			}
		}

		/// <summary>
		/// Marks or clears every address in the region, clamped to the loaded range, and keeps
		/// MemoryLocations in step with the fill map.
		/// </summary>
		public void ChangeRangeState(uint ui32RegionStartAddress, uint ui32RegionStopAddress, bool bFillRange)
		{
			uint ui32Address;
			uint ui32StartAddress;
			uint ui32StopAddress;
			if (Load)
			{
				// essa funcao somente tem efeito se o arquivo foi carregado
				if (ui32RegionStopAddress >= ui32RegionStartAddress &&
					ui32RegionStartAddress <= ui32MaxAddress &&
					ui32RegionStopAddress >= ui32MinAddress)
				{
					// a faixa referenciada toca a parte util desta SRecord
					ui32StartAddress = ui32RegionStartAddress > ui32MinAddress ? ui32RegionStartAddress : ui32MinAddress;
					// Example: region 0x100..0x2FF on an image spanning 0x200..0x3FF is clamped to
					// 0x200..0x2FF.
					ui32StopAddress = ui32RegionStopAddress < ui32MaxAddress ? ui32RegionStopAddress : ui32MaxAddress;

					for (ui32Address = ui32StartAddress; ui32Address <= ui32StopAddress; ui32Address++)
					{
						// The counter is only adjusted when the flag actually changes, so repeated
						// calls do not count an address twice.
						if (false == bFillRange && pui8FillBuffer[ui32Address - ui32MinAddress] != 0)
						{
							pui8FillBuffer[ui32Address - ui32MinAddress] = 0;
							ui32MemoryLocations--;
						}
						else if (true == bFillRange && pui8FillBuffer[ui32Address - ui32MinAddress] == 0)
						{
							pui8FillBuffer[ui32Address - ui32MinAddress] = 1;
							ui32MemoryLocations++;
						}
						if (ui32Address == ui32StopAddress)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads a single-bank image from text. On any failure the object stays in the reset state
		/// with Load false.
		/// </summary>
		public virtual ReturnCodes LoadData(string dataBuffer)
		{
			// Antes de tudo inicializa os recursos atuais:
			this.Reset();

			byte[] byteBuffer = StringToByteArray(dataBuffer);

			//
			// Primeiro verifica qual o endereco limite desse arquivo:
			//
			ReturnCodes instatus = MotorolaAPI.GetMotorolaDataInfo(byteBuffer, 0, uint.MaxValue, ref ui32MinAddress,
				ref ui32MaxAddress);
			// A text that lacks a terminating record fails here; it is retried once with blank
			// lines removed and an S8 terminator appended.
			if ((instatus == ReturnCodes.DATA_RECORD_ERROR))
			{
				byteBuffer = StringToByteArray(FixProblemWithIllegalEmptyFiles(dataBuffer));
				instatus = MotorolaAPI.GetMotorolaDataInfo(byteBuffer, 0, uint.MaxValue, ref ui32MinAddress, ref ui32MaxAddress);
			}

			if ((instatus == ReturnCodes.READ_DATA_OK))
			{
				byte[] bytes;
				byte[] bytes2;

				// 0xFF is passed as the fill value for addresses the image does not write.
				instatus = MotorolaAPI.ReadMotorolaDataOut(byteBuffer,
				                                           ui32MinAddress,
				                                           ui32MaxAddress,
				                                           true,
				                                           0xFF,
				                                           out szFirstModule,
				                                           out bytes,
				                                           out bytes2,
				                                           ref ui32MinAddress,
				                                           ref ui32MaxAddress,
				                                           ref ui32ProgramEntry,
				                                           ref ui8MemoryBank,
				                                           ref ui32DataRecords);

				if ((instatus == ReturnCodes.READ_DATA_OK))
				{
					pui8Buffer = new VirtualByteArray(bytes);
					pui8FillBuffer = new VirtualByteArray(bytes2);

					// Raw S0 and endianness are read from bank 0 for this single-bank path.
					RetrieveNewInfo(0,byteBuffer);
				    bLoad = true;
                    // MemoryLocations is recounted from the fill map, not taken from the reader.
                    InitializeMemoryLocations();
				}
			}

			return instatus;
		}

		/// <summary>
		/// Loads one bank of a multi-bank image. A whichBank of 0 selects the multiple-bank case
		/// with MemoryBank 0.
		/// </summary>
		public virtual ReturnCodes LoadData(string dataBuffer, BankInfo whichBank)
		{
			// Antes de tudo inicializa os recursos atuais:
			this.Reset();

			BankInfo multipleBankInfo;

			if (0 == (byte) whichBank)
			{
				multipleBankInfo = BankInfo.MULTIPLE_BANK_SUPPORT;
				ui8MemoryBank = 0;
			}
			else if (BankInfo.BANK_1 == whichBank)
			{
				multipleBankInfo = BankInfo.BANK_1_PRESENCE;
				ui8MemoryBank = 1;
			}
			else if (BankInfo.BANK_2 == whichBank)
			{
				multipleBankInfo = BankInfo.BANK_2_PRESENCE;
				ui8MemoryBank = 2;
			}
			else if (BankInfo.BANK_3 == whichBank)
			{
				multipleBankInfo = BankInfo.BANK_3_PRESENCE;
				ui8MemoryBank = 3;
			}
			else
			{
				// Any other bank value is rejected before the text is parsed.
				return ReturnCodes.BAD_PARAMETERS_ERROR;
			}

            byte[] byteBuffer = StringToByteArray(dataBuffer);
			//
			// Primeiro verifica qual o endereco limite desse arquivo:
			//

			ReturnCodes instatus = MotorolaAPI.GetMotorolaDataInfo(byteBuffer,
			                                                       0,
			                                                       uint.MaxValue,
			                                                       ref ui32MinAddress,
			                                                       ref ui32MaxAddress,
			                                                       ref whichBank);

			if ((instatus == ReturnCodes.READ_DATA_OK))
			{
				// The reader returns the banks it found as flags; every flag of the requested bank
				// must be present.
				if (((byte) whichBank & (byte) multipleBankInfo) != (byte) multipleBankInfo)
				{
					// o bank desejado nao existe nesse arquivo
					return ReturnCodes.READ_FILE_ERROR;
				}
				byte[] memPagePointer;
				byte[] memMapPointer;

				instatus = MotorolaAPI.ReadMotorolaDataOut(byteBuffer,
				                                           ui32MinAddress,
				                                           ui32MaxAddress,
				                                           true,
				                                           0xFF,
				                                           out szFirstModule,
				                                           out memPagePointer,
				                                           out memMapPointer,
				                                           ref ui32MinAddress,
				                                           ref ui32MaxAddress,
				                                           ref ui32ProgramEntry,
				                                           ref whichBank,
				                                           ref ui32DataRecords);

				if ((instatus == ReturnCodes.READ_DATA_OK))
				{
					Debug.Assert(memPagePointer != null);
					Debug.Assert(memMapPointer != null);

					// passa os ponteiros para dentro da classe
					pui8Buffer = new VirtualByteArray(memPagePointer);
					pui8FillBuffer = new VirtualByteArray(memMapPointer);

					// S0 and endianness are taken from the requested bank, not bank 0.
					RetrieveNewInfo(ui8MemoryBank,byteBuffer);
					// seta a flag de inicializacao
					bLoad = true;
                    InitializeMemoryLocations();
				}
			}

			return instatus;
		}

		public ReturnCodes LoadData(byte bank, uint minAddr, byte[] data, byte[] fill)
		{
			return LoadData(bank, minAddr, new VirtualByteArray(data), new VirtualByteArray(fill));
		}

		/// <summary>
		/// Adopts caller buffers without copying and without setting Load. MemoryLocations becomes
		/// the whole length, written or not.
		/// </summary>
		public virtual ReturnCodes LoadData(byte bank, uint minAddr, VirtualByteArray data, VirtualByteArray fill)
		{
			Trace.Assert(null != data);
			Trace.Assert(null != fill);
			Trace.Assert(data.Length == fill.Length);
            
			MemoryBank = bank;
			ui32MemoryLocations = Convert.ToUInt32(data.Length);
			ui32MinAddress = minAddr;
			// Example: minAddr 0x1000 with 16 bytes gives MaxAddress 0x100F. An empty buffer makes
			// this wrap to minAddr - 1.
			ui32MaxAddress = ui32MinAddress + ui32MemoryLocations - 1;

			pui8Buffer = data;
			pui8FillBuffer = fill;
			return ReturnCodes.READ_DATA_OK;
		}

		public virtual ReturnCodes LoadFile(string fileName)
		{
            // Antes de tudo inicializa os recursos atuais:
            this.Reset();

            //
			// Primeiro verifica qual o endereco limite desse arquivo:
			//
            ReturnCodes instatus = Sytavio.RENBETIX.Motorola.MotorolaAPI.GetMotorolaFileInfo(fileName, 0, uint.MaxValue, ref ui32MinAddress, ref ui32MaxAddress);

			if ((instatus == ReturnCodes.READ_DATA_OK))
			{
				byte[] bytes;
                byte[] bytes2;

                instatus = Sytavio.RENBETIX.Motorola.MotorolaAPI.ReadMotorolaFileOut(fileName, ui32MinAddress, ui32MaxAddress, true, 0xFF, out szFirstModule, out bytes, out bytes2, ref ui32MinAddress, ref ui32MaxAddress, ref ui32ProgramEntry, ref ui8MemoryBank, ref ui32DataRecords);

                if ((instatus == ReturnCodes.READ_DATA_OK))
				{
					pui8Buffer = new VirtualByteArray(bytes);
					pui8FillBuffer = new VirtualByteArray(bytes2);

					// The file is read a second time as text so S0 and endianness can be
					// extracted.
					string s = File.ReadAllText(fileName);
					RetrieveNewInfo(0, StringToByteArray(s));
				    bLoad = true;
                    InitializeMemoryLocations();
				}
        
			}

			return instatus;
		}

		protected void InitializeMemoryLocations()
		{
            // Counts nonzero fill flags; Skip does not update this later.
            ui32MemoryLocations = pui8FillBuffer.Count(b => b != 0);
		}
        
		public string GetErrorString(ReturnCodes Code)
		{
			return MotorolaAPI.GetErrorString(Code);
		}

		/// <summary>
		/// Merges two images of the same bank into a new one. Returns null on a bank mismatch, a
		/// null operand, or any address written by both.
		/// </summary>
		public ISRecord Sum(ISRecord other)
		{
			if (other == null || this.MemoryBank != other.MemoryBank)
			{
				return null;
			}

			SimpleSRecord SResult = new SimpleSRecord();
			SResult.szFirstModule = "Created with SRecord.operator+()";

			if (this.MemoryLocations > 0 && other.MemoryLocations > 0)
			{
				//Not an empty frame
				SResult.ui32MinAddress = (this.MinAddress < other.MinAddress) ? this.MinAddress : other.MinAddress;
				SResult.ui32MaxAddress = (this.MaxAddress > other.MaxAddress) ? this.MaxAddress : other.MaxAddress;
			}
			else
			{
				//One of the operands have no relevant content : the Sum operands are equel to the other operand

				if (this.MemoryLocations == 0)
				{
					//this is an empty frame
					SResult.szFirstModule = "Created with SRecord.operator+()";
					// When one side is empty the other operand object itself is returned, not a
					// copy, and it is cast to SimpleSRecord.
					return SResult = (SimpleSRecord)other;
				}

				if (other.MemoryLocations == 0)
				{
					//the other operand is an empty frame
					SResult.szFirstModule = "Created with SRecord.operator+()";
					return SResult = this;
				}

				//Both frames are empty
				SResult.ui32MinAddress = 0;
				SResult.ui32MaxAddress = 0;
			}

			SResult.ui32ProgramEntry = 0;
			SResult.ui32DataRecords = 0;
			SResult.ui32MemoryLocations = 0;
			SResult.ui8MemoryBank = this.MemoryBank;
			SResult.bLoad = true;
			// Sizes are inclusive, so MinAddress 0x100 and MaxAddress 0x1FF give 0x100 bytes.
			SResult.pui8Buffer = new VirtualByteArray((uint)(SResult.ui32MaxAddress - SResult.ui32MinAddress + 1), 0);
			SResult.pui8FillBuffer = new VirtualByteArray((uint)(SResult.ui32MaxAddress - SResult.ui32MinAddress + 1), 0);

			bool mf1;
			bool mf2;

			for (uint i = SResult.ui32MinAddress; i <= SResult.ui32MaxAddress; i++)
			{
				mf1 = this.MinAddress <= i && i <= this.MaxAddress && this.FillBuffer[i - this.MinAddress] != 0;
				mf2 = other.MinAddress <= i && i <= other.MaxAddress && other.FillBuffer[i - other.MinAddress] != 0;

				if (mf1 || mf2)
				{
					if (mf1)
					{
						if (mf2)
						{
							//both frames have a writing instruction within this memory location
							return null;
						}
					}

					SResult.ui32MemoryLocations++;
					SResult.pui8FillBuffer[i - SResult.ui32MinAddress] = 1;

					if (mf1)
					{
						SResult.pui8Buffer[i - SResult.ui32MinAddress] = this.Buffer[i - this.MinAddress];
					}
					else
					{
						SResult.pui8Buffer[i - SResult.ui32MinAddress] = other.Buffer[i - other.MinAddress];
					}
				}
				else
				{
					//neither frame writes this memory location
					SResult.pui8Buffer[i - SResult.ui32MinAddress] = 0xff;
				}

				//Need to check if we don't have impossible bounds where i is an unsigned int and SResult.ui32MaxAddress can be very large
				if (i == SResult.ui32MaxAddress)
				{
					// Without this, i++ past uint.MaxValue would wrap to zero and the loop would
					// never end.
					break;
				}
			}

			return SResult;
		}

		/// <summary>
		/// Moves the image to a new base address while keeping its length; the buffers are not
		/// touched.
		/// </summary>
		private void SetMinAddress(uint ui32MinimumAddress)
		{
			if (ui32MinimumAddress >= ui32MinAddress)
			{
				ui32MaxAddress = ui32MaxAddress + (ui32MinimumAddress - ui32MinAddress);
				ui32MinAddress = ui32MinimumAddress;
			}
			else
			{
				ui32MaxAddress = ui32MaxAddress - (ui32MinAddress - ui32MinimumAddress);
				ui32MinAddress = ui32MinimumAddress;
			}
		}

		/// <summary>
		/// The text is encoded as UTF-8, so S-record text keeps one byte per character and the
		/// text fields of a hybrid file may hold any character.
		/// </summary>
		protected byte[] StringToByteArray(string str)
		{
			return Encoding.UTF8.GetBytes(str);
		}

		protected void Reset()
		{
			this.szFirstModule = "";
			this.ui32MinAddress = 0;
			this.ui32MaxAddress = 0;
			this.ui32ProgramEntry = 0;
			this.ui32DataRecords = 0;
			this.ui32MemoryLocations = 0;
			this.ui8MemoryBank = 0;
			this.bLoad = false;
			this.pui8Buffer = null;
			this.pui8FillBuffer = null;
		}

		protected void RetrieveNewInfo(byte bank,byte[] data)
		{
			// Endianness flags go back to their defaults first, so a value from an earlier load
			// cannot carry over.
			Initialize();
			RetrieveRawRecordS0(bank,data);
			RetrieveEndianness(bank,data);
		}

		private void RetrieveEndianness(byte bank, byte[] data)
		{
			ReturnCodes ui32inStatus = ReturnCodes.READ_DATA_OK;
			Dictionary<byte, uint> addressStart = new Dictionary<byte, uint>();
			Dictionary<byte, uint> addressEnd = new Dictionary<byte, uint>();
			Dictionary<byte, byte[]> listOfmemPagePointer = new Dictionary<byte, byte[]>();
			Dictionary<byte, byte[]> listOfmemMapPointer = new Dictionary<byte, byte[]>();
			Dictionary<byte, string> listOfFirstModuleName = new Dictionary<byte, string>();
            Dictionary<byte, uint> listOfProgramEntry = new Dictionary<byte, uint>();
			Dictionary<byte, byte> listOfMemoryBanks = new Dictionary<byte, byte>();
			Dictionary<byte, UInt16> listOfS3S7EndiannessInfo = new Dictionary<byte, UInt16>();
			Dictionary<byte, uint> listOfDataRecords = new Dictionary<byte, uint>();
			SRecordFormatCodesEx fileFormat = SRecordFormatCodesEx.S3_S7_NEW_CONV_FORMAT;

			ui32inStatus = MotorolaAPI.ReadMotorolaDataEx(data, 0, addressStart, addressEnd, listOfmemPagePointer,
															listOfmemMapPointer, listOfFirstModuleName, listOfProgramEntry,
															listOfMemoryBanks, listOfS3S7EndiannessInfo, listOfDataRecords, ref fileFormat);

			if (ui32inStatus == ReturnCodes.READ_DATA_OK && fileFormat == SRecordFormatCodesEx.S3_S7_NEW_CONV_FORMAT)
			{
				if (listOfMemoryBanks.ContainsKey(bank) && listOfS3S7EndiannessInfo.ContainsKey(bank))
				{
					byte memoryBank = listOfMemoryBanks[bank];

					// Bank 0 means no endianness record was found, so the default big-endian order
					// is kept.
					if (memoryBank == 0)
					{
						//partindo do pressuposto que a informacao de A16 nao foi encontrada, entao guarda big endian (default para 68000)
						BigEndian = true;
					}
					else
					{
						//partindo do pressuposto que se chegou aqui a informacao de A16 foi encontrada, entao pode-se testa-la
						BigEndian = (listOfS3S7EndiannessInfo[bank] & (0x1 << 15)) != 0;
					}
				}
				else
				{
					BigEndian = true;
				}
			}
			else
			{
				BigEndian = true;
			}
		}

		private void RetrieveRawRecordS0(byte bank,byte[] data)
		{
			Dictionary<byte, byte[]> listOfRecordS0 = new Dictionary<byte, byte[]>();
			ReturnCodes ret = MotorolaAPI.GetMotorolaRecordS0(data, listOfRecordS0);
			if (ret == ReturnCodes.READ_DATA_OK && listOfRecordS0.ContainsKey(bank))
			{
				// RecordS0 keeps the empty array from Initialize when the bank has no S0.
				RecordS0 = listOfRecordS0[bank];
			}
		}

		protected string FixProblemWithIllegalEmptyFiles(string dataBuffer)
		{
			StringBuilder builder = new StringBuilder();
			foreach (string s in dataBuffer.Split(new[] {'\n', '\r'}))
			{
				if (!string.IsNullOrEmpty(s))
				{
					builder.AppendLine(s);
				}
			}
			// A fixed S8 terminator record is appended so that a file with no data records still
			// parses.
			builder.AppendLine("S804000000FB");
			return builder.ToString();
		}
	}
}
