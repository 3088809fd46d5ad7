/*
 * Loads Motorola S-record text into the memory image inherited from SimpleSRecord, using a single
 * integrity check that returns per-bank address ranges, data maps and fill maps. Most work happens
 * in the string overload that takes a bank. The bank-free overload and LoadFile both pass bank 0
 * to it, and it then fills the inherited fields with the chosen bank's range, buffers and entry
 * point. The raw-array overload skips parsing and installs the buffers it is given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Sytavio.RENBETIX.Motorola;
using Sytavio.RENBETIX.SRec;
using Sytavio.SRecord;

namespace Sytavio.SRecord
{
	internal class AdvancedSRecord : SimpleSRecord
	{
		public override ReturnCodes LoadData(string dataBuffer)
		{
			// Bank 0 maps to the multiple-bank-support flag, so this load succeeds only when the
			// file reports bank 0.
			return this.LoadData(dataBuffer,(BankInfo)0);
		}

		public override ReturnCodes LoadData(string dataBuffer, BankInfo whichBank)
		{
			// Antes de tudo inicializa os recursos atuais:
			this.Reset();
			// Each accepted bank is paired with the presence flag that a bank key of the same
			// number maps to below; any other value is rejected before the input is read.
			BankInfo multipleBankInfo ;
			if(0 == (byte)whichBank)
			{
				multipleBankInfo = BankInfo.MULTIPLE_BANK_SUPPORT;
				ui8MemoryBank = 0;
			}
			else if(BankInfo.BANK_1 == whichBank)
			{
				multipleBankInfo = BankInfo.BANK_1_PRESENCE;
				ui8MemoryBank = 1;
			}
			else if(BankInfo.BANK_2 == whichBank)
			{
				multipleBankInfo = BankInfo.BANK_2_PRESENCE;
				ui8MemoryBank = 2;
			}
			else if(BankInfo.BANK_3 == whichBank)
			{
				multipleBankInfo = BankInfo.BANK_3_PRESENCE;
				ui8MemoryBank = 3;
			}
			else
			{
				return ReturnCodes.BAD_PARAMETERS_ERROR;
			}
			if (dataBuffer == null)
			{
				return ReturnCodes.BAD_PARAMETERS_ERROR;
			}
			if (dataBuffer.Length == 0)
			{
				return ReturnCodes.BAD_PARAMETERS_ERROR;
			}
			byte[] array = base.StringToByteArray(dataBuffer);
			MemoryStream memoryStream = new MemoryStream(array);

			byte u8RecordType;
			byte[] ur8RecordS0;
			Dictionary<byte, uint> ur32StartAddr;
			Dictionary<byte, uint> ur32LastAddr;
			Dictionary<byte, VirtualByteArray> ur8DataPtrMemMap;
			Dictionary<byte, VirtualByteArray> ur8MemoryMapPtrMemMap;
			uint ur32ProgramEntry;
			uint ur32DataRecords;
			SRecordFormatCodesEx fileFormat;
			byte ur8MemoryBank;
			ushort ur16S3S7Info;
			bool bInfoFlag;
			MotorolaAPI.CheckIntegrityRetCodes motorolaAPICheck;
			string ustr50FirstModuleName;
			using (memoryStream)
			{
				u8RecordType = 255;
				ustr50FirstModuleName = string.Empty;

				//guilty file checking
				motorolaAPICheck = MotorolaAPI.SRecordFileInfo.CheckIntegrity(memoryStream, ref u8RecordType, out ustr50FirstModuleName, out ur8RecordS0, out ur32StartAddr, out ur32LastAddr, out ur8DataPtrMemMap, out ur8MemoryMapPtrMemMap, out ur32ProgramEntry, out ur32DataRecords, out fileFormat, out ur8MemoryBank, out ur16S3S7Info, out bInfoFlag, false);
				// These are set before the result is checked, so a failed check leaves MinAddress
				// at uint.MaxValue when records were counted, or 0 otherwise, and MaxAddress at 0.
				ui32MinAddress = (ur32DataRecords == 0) ? 0u : uint.MaxValue;
				ui32MaxAddress = 0;
				
				if (motorolaAPICheck != MotorolaAPI.CheckIntegrityRetCodes.FILE_OK)
				{
					return MotorolaAPI.ConvertRetCodes(motorolaAPICheck);
				}
				
				// Every bank key must be 0 to 3; a single unknown key fails the whole load, even
				// when it is not the requested bank.
				Dictionary<byte, uint>.KeyCollection keys = ur32StartAddr.Keys;
				List<BankInfo> list = new List<BankInfo>();
				foreach (byte current in keys)
				{
					switch (current)
					{
					case 0:
						list.Add(BankInfo.MULTIPLE_BANK_SUPPORT);
						continue;
					case 1:
						list.Add(BankInfo.BANK_1_PRESENCE);
						continue;
					case 2:
						list.Add(BankInfo.BANK_2_PRESENCE);
						continue;
					case 3:
						list.Add(BankInfo.BANK_3_PRESENCE);
						continue;
					}
					return ReturnCodes.READ_FILE_ERROR;
				}
				// A file with a single bank and no data records is rejected, and its address range
				// is zeroed.
				if (list.Count == 1 && ur32DataRecords == 0)
				{
					ui32MinAddress = 0;
					ui32MaxAddress = 0;
					return ReturnCodes.READ_FILE_ERROR;
				}
				if (!list.Contains(multipleBankInfo))
				{
					return ReturnCodes.READ_FILE_ERROR;
				}
				
				// These lookups use ui8MemoryBank, whose matching flag was just found among the
				// start-address keys.
				pui8Buffer = ur8DataPtrMemMap[ui8MemoryBank];
				pui8FillBuffer = ur8MemoryMapPtrMemMap[ui8MemoryBank];
				szFirstModule = ustr50FirstModuleName;
				this.RecordS0 = ur8RecordS0;
				ui32MinAddress = ur32StartAddr[ui8MemoryBank];
				ui32MaxAddress = ur32LastAddr[ui8MemoryBank];

				// falso positivo do ur32ProgramEntry
				switch (fileFormat)
				{
					// Older formats keep only part of the reported entry. S2/S8 keeps the low 16
					// bits, so 0x12345678 becomes 0x5678. Old-convention S3/S7 keeps the low 30
					// bits, so 0xC0001000 becomes 0x00001000.
					case SRecordFormatCodesEx.S2_S8_FORMAT: ui32ProgramEntry = (uint)(0xFFFF & ur32ProgramEntry); break;
					case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT: ui32ProgramEntry = (uint)(0x3FFFFFFF & ur32ProgramEntry); break;
					default: ui32ProgramEntry = ur32ProgramEntry; break;
				}
				ui32DataRecords = ur32DataRecords;
				srfileType = fileFormat;

				// RetrieveNewInfo re-derives RecordS0 and BigEndian from the raw bytes for this
				// bank, and it overrides the RecordS0 assigned above.
				RetrieveNewInfo(ui8MemoryBank, array);
				
				// seta a flag de inicializacao
				this.bLoad = true;
				// Counts the non-zero fill entries, so it must run after pui8FillBuffer is set.
				this.InitializeMemoryLocations();
			}
			return ReturnCodes.READ_DATA_OK;
		}

		public override ReturnCodes LoadData(byte bank, uint minAddr, VirtualByteArray data, VirtualByteArray fill)
		{
		    Trace.Assert(null != data);
		    Trace.Assert(null != fill);
			Trace.Assert(data.Length == fill.Length);
			
			MemoryBank = bank;
			// Every position counts as filled, whatever fill holds. MaxAddress is inclusive:
			// minAddr 0x1000 with 0x100 bytes gives 0x10FF.
			ui32MemoryLocations = Convert.ToUInt32(data.Length);
			ui32MinAddress = minAddr;
			ui32MaxAddress = ui32MinAddress + ui32MemoryLocations - 1;

			pui8Buffer = data;
			pui8FillBuffer = fill;
			return ReturnCodes.READ_DATA_OK;
		}

		public override ReturnCodes LoadFile(string fileName)
		{
			// Reads the whole file as text and loads it with bank 0.
			return LoadData(File.ReadAllText(fileName));
        }
	}
}
