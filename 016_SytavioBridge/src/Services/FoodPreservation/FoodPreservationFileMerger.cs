/*
 * Merges a food preservation firmware image with a storage image. The storage start address is
 * read from the firmware's descriptor block, and the storage record is moved to that address.
 * Firmware bytes that are 0xFF and lie under filled storage bytes lose their fill flag, and the
 * two records are summed. The collaborators come in through the constructor, and the class is
 * registered through the bridge factory.
 */
using System.Collections.Generic;
using System.Linq;
using Sytavio.Bridge.Interfaces;
using Sytavio.Bridge.Interfaces.FoodPreservation;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.SRecord;
using ISRecordFactory = Sytavio.MIT.Interfaces.Advanced.ISRecordFactory;

namespace Sytavio.Bridge.Services.FoodPreservation
{
	internal class FoodPreservationFileMerger: IFoodPreservationFileMerger
	{ public FoodPreservationFileMerger(ISRecordHeaderInspector headerInspector, ISRecordShifter shifter, IDescriptorBlockParser parser, ISRecordFactory factory, IBridgeLogger logger)
		{
			Logger = logger;
			Parser = parser;
			Factory = factory;
			Shifter = shifter;
			HeaderInspector = headerInspector;
		}

		#region Properties

		private IBridgeLogger Logger { get; set; }
		private IDescriptorBlockParser Parser { get; set; }
		private ISRecordShifter Shifter { get; set; }
		private ISRecordHeaderInspector HeaderInspector { get; set; }
		private ISRecordFactory Factory { get; set; }

		#endregion

		/// <summary>
		/// The order matters: purification needs the shifted storage addresses to find which
		/// firmware bytes it covers.
		/// </summary>
		public ISRecord Merge(ISRecord firmware, ISRecord storage)
		{
			var shiftedStgSRecord = ShiftStorage(firmware, storage);
			var purifiedFirmware = PurifyFirmwareFromFakeOverlappingsWithStorage(firmware, shiftedStgSRecord);

			var merged = purifiedFirmware.Sum(shiftedStgSRecord);
			return merged;
		}

		private ISRecord ShiftStorage(ISRecord firmware, ISRecord storage)
		{
			Logger.Log("Computing offset for offline shifting of storage file...");
			// The header inspector supplies the descriptor block address, and the parser then
			// reads StgStartAddress from that block.
			var descriptorBlockAddress = (uint)HeaderInspector.Inspect(firmware, ProductLine.FoodPreservation)["DescriptorBlockAddress"];
			var storageStartAddress = RetrieveStorageStartAddress(firmware, descriptorBlockAddress);
			// The storage keeps its memory bank, buffer and fill flags and only its start address
			// changes.
			var shiftedSRec = Factory.InstantiateSRecord(storage.MemoryBank, storageStartAddress, storage.Buffer, storage.FillBuffer);

			return shiftedSRec;
		}

		private static bool StorageOverlapsFirmwareInBlankArea(ISRecord firmware, ISRecord storage, uint i, long fwIdx)
		{
			// True when the storage byte is filled and the firmware byte at the same address is
			// filled with 0xFF.
			return storage.FillBuffer[i]==1 && firmware.FillBuffer[fwIdx]==1 && firmware.Buffer[fwIdx]==0xFF;
		}

		private uint RetrieveStorageStartAddress(ISRecord firmware, uint descriptorBlockAddress)
		{
			var descriptorBlockInfo = Parser.Parse(firmware, descriptorBlockAddress);
			var storageStartAddress = (uint)descriptorBlockInfo["StgStartAddress"];

			return storageStartAddress;
		}

		private ISRecord PurifyFirmwareFromFakeOverlappingsWithStorage(ISRecord firmware, ISRecord storage)
		{
			byte[] fixedFWFillBuffer = new byte[firmware.FillBuffer.Length];
			// The edits go to a copy, and a new record is built from that copy.
			firmware.FillBuffer.CopyTo(fixedFWFillBuffer);

			for(uint i = 0; i < storage.FillBuffer.Length; i++)
			{
				// For example, storage at 0x1000 and firmware at 0x0800 give index 0x800 for the
				// first storage byte.
				var fwIdx = storage.MinAddress + i - firmware.MinAddress;
				// Clears the firmware fill flag under filled storage bytes where the firmware is
				// 0xFF. Every other overlapped byte keeps the firmware's own fill flag.
				if (StorageOverlapsFirmwareInBlankArea(firmware, storage, i, fwIdx))
					fixedFWFillBuffer[fwIdx] = 0;
			}

			// The new record uses memory bank 0x00 and the firmware's start address and data
			// bytes.
			var fixedFWSRecord = Factory.InstantiateSRecord(0x00, firmware.MinAddress, firmware.Buffer, new VirtualByteArray(fixedFWFillBuffer));

			return fixedFWSRecord;
		}
	}
}
