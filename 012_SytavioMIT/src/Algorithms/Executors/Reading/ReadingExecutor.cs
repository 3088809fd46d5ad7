/*
 * Reads one or more memory areas of a single memory type and returns their contents as one
 * S-record wrapped in a ContentAndType. The areas are first grouped by sector. Each group's chunks
 * are fetched with the retriever that matches the memory type, either internal or external flash.
 * The chunks are then shifted to the addresses they occupy in their sector, and all of them are
 * merged into one record. Empty input, or a merger that returns null, gives an empty array, and
 * areas of mixed memory types throw before any sector is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using System.Diagnostics;

namespace Sytavio.MIT.Algorithms.Executors.Reading
{
	/// <summary>
	/// Holds no state between calls besides the injected collaborators, so each ReadContents call
	/// starts fresh.
	/// </summary>
	class ReadingExecutor : IReadingExecutor
	{
		readonly IAreaSectorSplitterGrouper splitter_grouper;
		readonly ISectorContentsRetriever sector_retriever;
		readonly ISectorContentsRetriever sector_retriever_extflash;
		readonly ISRecordChunkAddressShifter shifter;
		readonly ISRecordChunkMerger merger;
		readonly ILogger logger;
		
		public ReadingExecutor(IAreaSectorSplitterGrouper splitter_grouper, ISectorContentsRetriever sector_retriever,
							   ISectorContentsRetriever sector_retriever_extflash, ISRecordChunkAddressShifter shifter,
							   ISRecordChunkMerger merger, ILogger logger)
		{
			this.splitter_grouper = splitter_grouper;
			this.sector_retriever = sector_retriever;
			this.sector_retriever_extflash = sector_retriever_extflash;
			this.shifter = shifter;
			this.merger = merger;
			this.logger = logger;
		}

		/// <summary>
		/// The areas array must not be null. An empty array skips every collaborator and returns an
		/// empty result.
		/// </summary>
		public ContentAndType[] ReadContents(MemoryArea[] areas)
		{
			if (areas.Length > 0)
			{
				// Runs before retrieval so that no sector is read when the request mixes memory
				// types.
				CheckAreasOfSameMemoryType(areas);
				
				ISRecord srec = null;
				//Retrieve all chunks:
				SRecordChunk[] chunks = RetrieveAllChunks(areas);
				
				//Merge all chunks into a single S-RECORD:
				//RELATED ARTEFACTS:
				// Requirement - MIT.MPL_FMK_009_308.1 :
				//		MPL should order the read data from each ROW
				srec = merger.Merge(chunks, GetMemoryType(areas));
				
				if (srec != null)
				{
					// The type of the first area stands for all of them, which holds because the
					// check above rejected mixed types.
					return new ContentAndType(srec, areas[0].Type).Pack();
				}
			}
			
			return new ContentAndType[0];
		}
		
		private SRecordChunk[] RetrieveAllChunks(MemoryArea[] areas)
		{
			ArrayList all_chunks = new ArrayList();
			
			logger.Log("Splitting areas to read by sector...");
			// Split all areas in groups by sector:
			SectorAreaSet[] groups = splitter_grouper.Group(areas);
			
			logger.Log("Retrieving all chunks of data...");
			
			// Process each group's SECTOR DATA to READ:
			// 1.1. Retrieve all sector's contents
			// 1.2. Shift the addresses to the real address that they occupy in the sector
			foreach (SectorAreaSet group in groups)
			{
				SRecordChunk[] sector_chunks_raw = null;
				
				// The memory type is taken from the first area, so every group in one call goes to
				// the same retriever.
				switch (GetMemoryType(areas))
				{
					case MemoryType.FlashInternal:
					{
						sector_chunks_raw = sector_retriever.Retrieve(group.sector_idx, group.areas);
					}
					break;
					
					case MemoryType.FlashExternal:
					{
						sector_chunks_raw = sector_retriever_extflash.Retrieve(group.sector_idx, group.areas);
					}
					break;
					
					default:
						{ Trace.Fail("Not supported MemoryType"); }
					break;
				}
				
				SRecordChunk[] shifted_chunks = shifter.ShiftToSector(group.sector_idx, sector_chunks_raw);
				
				all_chunks.AddRange(shifted_chunks);
			}
			
			// Chunks come out in group order, each group's chunks in the order its retriever
			// returned them.
			return all_chunks.ToArray(typeof (SRecordChunk)) as SRecordChunk[];
		}

		/// <summary>
		/// Compares every area with the first one and throws NotImplementedException at the first
		/// mismatch.
		/// </summary>
		private void CheckAreasOfSameMemoryType(MemoryArea[] areas)
		{
			MemoryType mtype = GetMemoryType(areas);
			
			foreach (MemoryArea area in areas)
			{
				if (mtype != area.Type)
				{
					throw new NotImplementedException(
						"NOT SUPPORTED: Not possible to read memory areas belonging to different memory types!");
				}
			}
		}

		private MemoryType GetMemoryType(MemoryArea[] areas)
		{
			// Callers reach this only after ReadContents has checked that the array is not empty.
			Trace.Assert(areas.Length > 0);
			
			return areas[0].Type;
		}
	}
}
