#region Using directives

using System;
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

#endregion

namespace Sytavio.MIT.Algorithms.Executors.Programming
{
	/// <summary>
	/// Base normal programming executor
	/// </summary>
	class NormalProgrammingExecutor : IProgrammingExecutor
	{
		#region Fields

		private readonly ISRecordFileFilter filter;
		private readonly ILogger logger;
		private readonly ISectorContentsProgrammer sector_programmer;
		private readonly ISectorContentsProgrammer sector_programmer_extflash;
		private readonly ISRecordSectorSplitter sector_splitter;
		private readonly ISettings settings;

		#endregion

		#region Constructors

		public NormalProgrammingExecutor(ILogger logger, ISettings settings, ISectorContentsProgrammer sector_programmer,
								  ISectorContentsProgrammer sector_programmer_extflash, ISRecordSectorSplitter sector_splitter, ISRecordFileFilter filter)
		{
			this.logger = logger;
			this.settings = settings;
			this.sector_splitter = sector_splitter;
			this.sector_programmer = sector_programmer;
			this.sector_programmer_extflash = sector_programmer_extflash;
			this.filter = filter;
		}

		#endregion

		#region IProgrammingExecutor Members

		/// <summary>
		/// Executes the actual programming with two collaborators (one for the internal FLASH, one for the external FLASH)
		/// </summary>
		public void Execute(ContentAndType[] contentsToProgram)
		{
			// we don't handle neither the EEPROM nor the unsupported FLASH types
			if (this.filter.Exclude(contentsToProgram, MemoryType.FlashInternal, MemoryType.FlashExternal).Length > 0)
			{
				// The check for unsupported memory types, such as EEPROM, covers the whole input,
				// so nothing is programmed if any single content is of an unsupported type.
				throw new ProgrammingExecutorException("Some contents to program are of a not supported memory type");
			}

			// programs the internal flash
			foreach (ContentAndType cnt in this.filter.Select(contentsToProgram, MemoryType.FlashInternal))
			{
				// All internal-flash contents are programmed before any external-flash content,
				// each with its own programmer.
				this.ProgramContent(cnt, this.sector_programmer);
			}

			// programs the external flash
			foreach (ContentAndType cnt in this.filter.Select(contentsToProgram, MemoryType.FlashExternal))
			{
				this.ProgramContent(cnt, this.sector_programmer_extflash);
			}
		}

		#endregion

		private void ProgramContent(ContentAndType content, ISectorContentsProgrammer programmer)
		{
			this.logger.Log("Splitting s-record contents by sector...");
			// Contents are cut at Mcu_SectorSize boundaries, so the sector size in the settings
			// must match the device.
			SectorContents[] contents = this.sector_splitter.Split(content.Contents, this.settings.Mcu_SectorSize);

			// The programmer may reorder sectors or drop them, for example to keep a protected
			// area from being written.
			contents = programmer.PrepareForProgramming(contents);

			// check the length because (maybe all the sectors have been cleared for protecting a specific memory area)
			if (contents.Length > 0)
			{
				this.logger.Log("Programming...");
				// Execution is skipped when preparation leaves no sectors; a warning is logged and
				// no error is raised.
				programmer.Execute(contents);
			}
			else
				this.logger.Log(LogLevel.Concise, "WARNING: it seems like the s-record content for memory type {0} is empty!", content.MemType);
		}
	}
}
