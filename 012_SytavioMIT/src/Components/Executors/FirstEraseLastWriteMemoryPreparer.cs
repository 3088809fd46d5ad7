using System;
using System.Collections.Generic;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Executors
{
	/// <summary>
	/// Class implementing FEWL mode for FALCON ED6
	/// It reorders the buffers to be programmed and erased so that
	/// the parts containing the protected area are erased first and written last
	/// </summary>
	class FirstEraseLastWriteMemoryPreparer : IFirstEraseLastWriteMemoryPreparer
	{
		#region Properties

		internal bool IsAreaToProtectDefined
		{
			get
			{
				// A null area disables reordering; every preparer method then returns its input in
				// the original order.
				bool isDefined = !(this._areaToProtect == null);
				// This property logs at verbose level on every read, and it is read once per call.
				_logger.Log(LogLevel.Verbose, "Area protection is{0}enabled.", isDefined ? " " : " NOT ");
				return isDefined;
			}
		}

		/// <summary>
		/// Sector size of the associated microcontroller (given in bytes)
		/// </summary>
		public UInt32 SectorSize { get; private set; }

		#endregion

		#region Constructors

		/// <param name="areaToProtect">Protect area in format &lt;Area to protect&gt;</param>
		/// <param name="sectorSize">Sector size of associated microcontroller (given in bytes)</param>
		/// <param name="logger">Logger object</param>
		public FirstEraseLastWriteMemoryPreparer(MemoryArea areaToProtect, UInt32 sectorSize, ILogger logger)
		{
			this._areaToProtect = areaToProtect;
			this.SectorSize = sectorSize;
			this._logger = logger;
		}

		#endregion Constructors

		#region Public methods

		/// <summary>
		/// Prepares the areas for erasing sectors
		/// checking the areas given as argument and moving on top all those containing the protected area
		/// </summary>
		/// <param name="areas">label areas to be checked and eventually reordered</param>
		/// <returns>new label areas</returns>
		public SectorAreaSet[] PrepareForErasing(SectorAreaSet[] areas)
		{
			// This is a copy, so the caller's array is never modified.
			var newAreasList = new List<SectorAreaSet>(areas);
			if (this.IsAreaToProtectDefined)
			{
				newAreasList.Clear();

				foreach (SectorAreaSet sectorAreaSetOriginal in areas)
				{
					var newMemoryAreaList = new List<MemoryArea>();

					Boolean moveUp = false;
					// The offset is the sector index times the sector size: sector 3 with
					// 0x400-byte sectors starts at 0xC00. The result wraps on UInt32 overflow.
					UInt32 sectorStartAddressOffset = sectorAreaSetOriginal.sector_idx * this.SectorSize;
					foreach (MemoryArea memoryArea in sectorAreaSetOriginal.areas)
					{
						// Memory area addresses are relative to the sector, so the sector offset
						// is added before comparing with the absolute protected area.
						if (IsMemoryAreaToProtect(sectorStartAddressOffset + memoryArea.FirstAddress,
														sectorStartAddressOffset + memoryArea.LastAddress))
						{
							//moved up to the first position
							newMemoryAreaList.Insert(0, memoryArea);
							_logger.Log(LogLevel.Concise, "Memory area {0} to protect moved on top...", memoryArea.ToString());
							moveUp = true;
						}
						else
						{
							//moved down as last position
							newMemoryAreaList.Add(memoryArea);
						}
					}
					
					//obtain the new sector area set and collect this
					SectorAreaSet sectorAreaSetNew = new SectorAreaSet(sectorAreaSetOriginal.sector_idx, newMemoryAreaList.ToArray());
					// Because matching areas and sectors are inserted at the front, they end up in
					// reverse input order. Input [A,P1,B,P2] becomes [P2,P1,A,B].
					if (moveUp == true)
					{
						//move this in the first position of the new list
						newAreasList.Insert(0, sectorAreaSetNew);
					}
					else
					{
						//just add it to the new list
						newAreasList.Add(sectorAreaSetNew);
					}
				}
			}

			return newAreasList.ToArray();
		}

		/// <summary>
		/// Prepares the areas for programming sectors
		/// checking the areas given as argument and moving on bottom all those containing the protected area
		/// </summary>
		/// <param name="contents">contents to be checked and eventually reordered</param>
		/// <returns>new contents</returns>
		public SectorContents[] PrepareForProgramming(SectorContents[] contents)
		{
			var newContentsList = new List<SectorContents>(contents);
			if (this.IsAreaToProtectDefined)
			{
				// clear this list, we will rebuild now...
				newContentsList.Clear();

				// Walking backwards means Insert(0) keeps unprotected sectors in their original
				// order, while protected ones are appended in reverse. Input [A,P1,B,P2] becomes
				// [A,B,P2,P1].
				for (int idx = contents.Length - 1; idx >= 0; idx--)
				{
					SectorContents sector_contents = contents[idx];

					// The sector's own start and end values are used here as absolute addresses.
					if (IsMemoryAreaToProtect(sector_contents.info.start, sector_contents.info.end))
					{
						//move down as last
						newContentsList.Add(sector_contents);
						_logger.Log(LogLevel.Concise, "Sector contents (0x{0:X}, 0x{1:X}) to protect moved on bottom...", sector_contents.info.start,
											sector_contents.info.end);
					}
					else
					{
						newContentsList.Insert(0, sector_contents);
					}
				}
			}
			return newContentsList.ToArray();
		}

		/// <summary>
		/// Prepares the chunks for programming
		/// checking the chunks given as argument and moving on bottom all those containing the protected area
		/// </summary>
		/// <param name="chunks">chunks to be checked and eventually reordered</param>
		/// <param name="sectorIndex">index of the sector which chunks belong to</param>
		/// <returns>new chunks</returns>
		public SRecordChunk[] PrepareForProgramming(SRecordChunk[] chunks, UInt32 sectorIndex)
		{
			var newChunksList = new List<SRecordChunk>(chunks);

			if (this.IsAreaToProtectDefined)
			{
				// clear this list, we will rebuild now...
				newChunksList.Clear();

				// The chunk start address is relative to the sector, so the sector base (index
				// times SectorSize) is added.
				UInt32 sectorAreaStart = sectorIndex * this.SectorSize;

				for (int idx = chunks.Length - 1; idx >= 0; idx--)
				{
					SRecordChunk chunk = chunks[idx];
					UInt32 chunkStartAddr = sectorAreaStart + chunk.StartAddress;
					// The end is start plus length, one past the last byte, so a chunk ending just
					// before the area still matches when its end equals FirstAddress. Null
					// Contents throws here.
					UInt32 chunkEndAddr = sectorAreaStart + chunk.StartAddress + (uint)chunk.Contents.Length;

					if (IsMemoryAreaToProtect(chunkStartAddr, chunkEndAddr))
					{
						//move down as last
						newChunksList.Add(chunk);
						_logger.Log(LogLevel.Concise, "SRecord chunk (0x{0:X}, 0x{1:X}) to protect moved on bottom...", chunkStartAddr, chunkEndAddr);
					}
					else
					{
						newChunksList.Insert(0, chunk);
					}
				}
			}
			return newChunksList.ToArray();
		}
		#endregion Public methods

		#region Private elements
		private readonly MemoryArea _areaToProtect;
		private readonly ILogger _logger;

		private bool IsMemoryAreaToProtect(UInt32 startingAddress, UInt32 endingAddress)
		{
			//the area in which is located the content we would like to program
			bool evaluation = (startingAddress <= _areaToProtect.FirstAddress) && (endingAddress >= _areaToProtect.LastAddress);
			if (!evaluation)
			{
				//the boot area is partially present
				evaluation = (startingAddress >= _areaToProtect.FirstAddress) && (startingAddress <= _areaToProtect.LastAddress);
				if (!evaluation)
				{
					//the boot area is partially present
					evaluation = (endingAddress >= _areaToProtect.FirstAddress) && (endingAddress <= _areaToProtect.LastAddress);
				}
			}
			return (evaluation);
		}
		#endregion

	}
}
