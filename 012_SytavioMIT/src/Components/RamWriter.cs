/*
 * Sends RAM writes and plugin enable and disable commands to the target through the
 * IDaasLibAdapter. SendWrite retries a failed write, pausing between tries as the settings
 * specify. UploadPluginInChunks splits a plugin's executable into S-record chunks and sends each
 * chunk once. It throws PluginUploaderException at the first failure, so later chunks are not
 * sent.
 */
using System;
using Sytavio.RENBETIX.Daas;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Components.Plugins;
using Sytavio.RENBETIX.SRec;
namespace Sytavio.MIT.Components
{
    internal class RamWriter : IRamWriter
    {

        private readonly IDaasLibAdapter daas_lib;
        private readonly ISRecordChunkDivider divider;
        private readonly ILogger logger;
        
        private readonly ISettings settings;
        private readonly ITimeService timeService;

        public RamWriter(ISRecordChunkDivider divider, IDaasLibAdapter daas_lib, ISettings settings, ITimeService timeService, ILogger logger)
        {
            this.daas_lib = daas_lib;
            this.divider = divider;
            

            this.settings = settings;
            this.timeService = timeService;
            this.logger = logger;
        }
        

        public GeneralResult SendPluginEnabling(byte[] pluginEntryPoint)
        {
            return daas_lib.EnablePlugin(pluginEntryPoint);
        }

        public GeneralResult SendPluginDisabling()
        {
            return daas_lib.DisablePlugin();
        }
        
        /// <summary>
        /// General_RAMWriteAttempts is the total number of tries. With 3, the write is sent at most
        /// three times and two failures are logged before the last try. With 0 or 1 it is sent
        /// once. The last result is returned whether it succeeded or not.
        /// </summary>
        public GeneralResult SendWrite(uint address, ushort size, byte[] buffer, bool highByteFirst)
        {
            GeneralResult result = daas_lib.SendWrite(address, size, buffer, highByteFirst); 

            for(uint k=1; (result != GeneralResult.DAAS_OK)&&(k < settings.General_RAMWriteAttempts);k++)
            {
                logger.Log("Attempt {0} of writing to RAM failed", k);
                timeService.Sleep(settings.General_SleepTimeBetweenRAMWriteAttempts);
                result = daas_lib.SendWrite(address, size, buffer, highByteFirst); 
            }

            return result; 
        }


        public void UploadPluginInChunks(IPluginDescriptor plugin)
        {
            foreach (SRecordChunk c in GetChunks(plugin))
            {
                // Convert.ToUInt16 throws OverflowException for a chunk longer than 65535 bytes.
                // Unlike SendWrite, chunk writes are not retried.
                ThrowIfDaasFailure(daas_lib.SendWrite(c.StartAddress, Convert.ToUInt16(c.Contents.Length), c.Contents, settings.Mcu_HighByteFirst),
                    "Failure: the procedure for uploading a plugin has returned the code {0}."); 
            }
        }


        private SRecordChunk[] GetChunks (IPluginDescriptor plugin)
        {
            return divider.Divide(plugin.Executable);
        }


        /// <summary>
        /// The failing result code is inserted at {0} of format_str.
        /// </summary>
        private void ThrowIfDaasFailure(GeneralResult result, string format_str)
        {
            if (result != GeneralResult.DAAS_OK)
            {
                throw new Plugins.PluginUploaderException(string.Format(format_str, result)); ;
            }
        }
            
    }
}
