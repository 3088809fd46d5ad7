/*
 * Erases flash ranges on the device through the DaaS adapter. EraseMemoryMaps first uploads the
 * erase plugin chosen by memory type, then erases each area in order. Each area is retried up to
 * the configured attempt count with a sleep between tries, and EraseException is thrown at the
 * first area that still fails. The same erase plugin is reported as the select-sector plugin.
 */
using Sytavio.RENBETIX.Daas;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Sytavio.MIT.Components.Commands
{
    [Command]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class Erase : IErase, IDependOnSelectSector
    {
        public Erase(IDaasLibAdapter daas_lib, IPluginUploader uploader, ISettings settings, ILogger logger, ITimeService time_service, MemoryType mem_type)
        {
            this.daas_lib = daas_lib;
            this.uploader = uploader;
            this.logger = logger;
            this.settings = settings;
            this.time_service = time_service;
            this.mem_type = mem_type;
        }

        /// <summary>
        /// Areas after a failing one are never erased. An empty array still uploads the plugin.
        /// </summary>
        public void EraseMemoryMaps(MemoryArea[] areas)
        {
            uploader.Upload(GetEraseDescriptor());
            foreach (MemoryArea area in areas)
            {
                GeneralResult result = EraseAreaWithAttempts(area);
                if (result != GeneralResult.DAAS_OK)
                {
                    string msg = String.Format(
                        "Failure: the procedure for erasing range has returned the code {0}.", result);
                    throw new EraseException(msg);
                }
            }
        }

        public IPluginDescriptor GetSelectSectorPlugin()
        {
            return GetEraseDescriptor();
        }

        IPluginDescriptor GetEraseDescriptor()
        {
            // Only the two flash types are accepted. Any other MemoryType throws EraseException,
            // both here and from GetSelectSectorPlugin.
            switch (mem_type)
            {
                case MemoryType.FlashInternal: return settings.Plugin_Erase;
                case MemoryType.FlashExternal: return settings.Plugin_FlashExternalErase;
                default:
                    throw new EraseException(String.Format("Not supported memory type: {0}", mem_type));
            }
        }

        /// <summary>
        /// Example: with 3 attempts, EraseArea runs at most three times, sleeping before the second
        /// and third tries, which are logged as attempts #2 and #3; the first DAAS_OK ends the
        /// loop. With 0 attempts the assert reports a failure, and if execution continues exactly
        /// one try is made.
        /// </summary>
        GeneralResult EraseAreaWithAttempts(MemoryArea area)
        {
            Trace.Assert(settings.Erasing_RangeEraseAttempts != 0);
            uint attempts = settings.Erasing_RangeEraseAttempts;
            logger.Log("Erasing area: {0}...", area);
            GeneralResult ret = EraseArea(area);
            for (uint cnt = 1; (ret != GeneralResult.DAAS_OK) && (cnt < attempts); ++cnt)
            {
                time_service.Sleep(settings.Erasing_SleepTimeBetweenEraseAttempts);
                logger.Log("Erasing area: {0} - attempt #{1}...", area, cnt + 1);
                ret = EraseArea(area);
            }
            return ret;
        }

        GeneralResult EraseArea(MemoryArea area)
        {
            // Convert.ToByte throws OverflowException for a bank outside 0–255. The addresses are
            // passed in their short form.
            GeneralResult result = daas_lib.EraseRange(
                Convert.ToByte(area.Bank),
                area.FirstAddressShort,
                area.LastAddressShort,
                settings.Erasing_RangeEraseTimeout,
                false,//in our systems all areas are erased the same way
                settings.Mcu_HighByteFirst);
            return result;
        }

        IDaasLibAdapter daas_lib;
        IPluginUploader uploader;
        ILogger logger;
        ISettings settings;
        ITimeService time_service;
        MemoryType mem_type;
    }

    /// <summary>
    /// Carries only a message to MITException; thrown for failed ranges and for unsupported memory
    /// types.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1missingAttribute: Specify missing serialization constructor for exception type.")]
    class EraseException : MITException
    {
        public EraseException(String msg)
            : base(msg)
        {
        }
    }
}
