/*
 * Implements normal programming of either internal or external flash through the DAAS library
 * adapter. Execute uploads the programming plugin, splits the S-record into chunks with the
 * divider, and writes each chunk with retries. It reports each written chunk's length to the
 * progress notifier and throws NormalProgramException when a chunk still fails. The memory type
 * fixed at construction decides which plugin, attempt count and sleep time are read from settings,
 * and which bank command code goes with each write. GetSelectSectorPlugin returns the same plugin,
 * so sector selection uses the plugin that programming uploads.
 */
using System;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;


namespace Sytavio.MIT.Components.Commands
{
    [Command]
    internal class NormalProgram : INormalProgram,
        IDependOnSelectSector
    {
        private IDaasLibAdapter daas_lib;
        private ILogger logger;
        private IPluginUploader uploader;
        private ISettings settings;
        private ISRecordChunkDivider divider;
        private ITimeService time_service;
        private IProcedureProgressNotifier notifier;
        private MemoryType mem_type;

        public NormalProgram(IDaasLibAdapter daas_lib, ISettings settings, 
            IPluginUploader uploader, ISRecordChunkDivider divider,
            ITimeService time_service, IProcedureProgressNotifier notifier,
            ILogger logger,
            MemoryType mem_type)
        {
            this.daas_lib = daas_lib;
            this.settings = settings;
            this.uploader = uploader;
            this.divider = divider;
            this.time_service = time_service;
            this.notifier = notifier;
            this.logger = logger;
            this.mem_type = mem_type;
        }

        public void Execute(ISRecord contents_to_program)
        {
            logger.Log("Normal programming...");

            uploader.Upload(GetProgrammingPlugin());
            var chunks = divider.Divide(contents_to_program);

            uint attempts_countdown;
            GeneralResult result;
            foreach (var chunk in chunks)
            {
                // The countdown counts the retries left after the first write. With WriteAttempts
                // = 3, the countdown starts at 2. A failed first write leads to "Writing attempt
                // #2" (3+1-2), a sleep and a second write. With the countdown at 1, a third write
                // logs "#3". The loop then ends at 0, giving three writes in total.
                attempts_countdown = GetAttempts() - 1;

                result = SendExternalWrite(chunk.StartAddress, chunk.Contents.Length, chunk.Contents);

                for (;result != GeneralResult.DAAS_OK && attempts_countdown > 0; attempts_countdown--)
                {
                    logger.Log("Writing attempt #{0}...", GetAttempts() + 1 - attempts_countdown);
                    time_service.Sleep(GetSleepTime());
                    result = SendExternalWrite(chunk.StartAddress, chunk.Contents.Length, chunk.Contents);
                }
                // Any failing chunk stops the whole procedure. Chunks already written stay
                // written, and later chunks are not attempted.
                if (result != GeneralResult.DAAS_OK)
                    throw new NormalProgramException(string.Format("Failure: the procedure for programming has returned the code {0}.", result.ToString()));

                // Progress advances only after a chunk succeeds, by that chunk's byte count.
                notifier.NotifyAmount((uint)chunk.Contents.Length);
            }
        }

        public IPluginDescriptor GetSelectSectorPlugin()
        {
            return GetProgrammingPlugin();
        }

        private IPluginDescriptor GetProgrammingPlugin()
        {
            return SelectParameter(settings.Plugin_NormalProgramming,
                settings.Plugin_FlashExternalProgramming) as IPluginDescriptor;
        }

        private uint GetAttempts()
        {
            return (uint)SelectParameter(settings.NormalProgramming_WriteAttempts,
                settings.ExtFlashProgramming_WriteAttempts);
        }

        private int GetSleepTime()
        {
            return (int)SelectParameter(settings.NormalProgramming_SleepTimeBetweenWriteAttempts,
                settings.ExtFlashProgramming_SleepTimeBetweenWriteAttempts);
        }

        /// <summary>
        /// The order here defines the argument order that SelectParameter expects: internal-flash
        /// value first, external-flash value second.
        /// </summary>
        private static MemoryType[] supported_mem_types = 
            new MemoryType[] { MemoryType.FlashInternal, MemoryType.FlashExternal };

        /// <summary>
        /// Returns the argument whose position matches mem_type in supported_mem_types. For
        /// example, with FlashExternal it returns the second argument, so GetAttempts reads
        /// ExtFlashProgramming_WriteAttempts. Passing a number of arguments other than two throws,
        /// and so does any memory type not in the list.
        /// </summary>
        private object SelectParameter(params object[] items)
        {
            if (items.Length != supported_mem_types.Length)
                throw new NormalProgramException("ERROR: check the parameters of this function!");

            for (uint idx = 0; idx < supported_mem_types.Length; idx++)
                if (mem_type == supported_mem_types[idx])
                    return items[idx];

            throw new NormalProgramException(string.Format("Memory type {0} not supported!", mem_type));
        }

        /// <summary>
        /// Internal flash is written with BANK_0 and external flash with BANK_1. Convert.ToUInt16
        /// throws an OverflowException for a chunk longer than 65535 bytes.
        /// </summary>
        private GeneralResult SendExternalWrite(uint startAddress, int size, byte[] buffer)
        {
            CommandCode command_code = CommandCode.BANK_0;
            if (mem_type == MemoryType.FlashExternal) 
                command_code = CommandCode.BANK_1;

            return daas_lib.SendExternalWrite(startAddress,
                Convert.ToUInt16(size), buffer, settings.Mcu_HighByteFirst, command_code);
        }
    }

    class NormalProgramException : MITException
    {
        public NormalProgramException(string msg)
            : base(msg)
        {}
    }
}
