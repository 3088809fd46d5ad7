/*
 * Selects a memory sector by sending the Daas select-sector command directly, without a plugin,
 * and caches the last selected sector to skip repeated requests. The cache starts at
 * Mcu_StartupSector. Reset sets a flag that forces the next accepted request to send the command
 * even for the cached sector. Requests are acted on only when the provider reports
 * NotNeededPluginDescriptor; any other provider gets a warning log and no selection.
 */
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Components.Plugins;
using Sytavio.RENBETIX.Daas;
using Sytavio.MIT.Interfaces;

namespace Sytavio.MIT.Components.Commands
{
    [Command]
    internal class SelectSectorWithoutPlugin : ISelectSector
    {
        private readonly IDaasLibAdapter daas_lib;
        private readonly ILogger logger;
        private readonly ISettings settings;
        
        private ushort curr_sector;
        private bool force_execution;

        public SelectSectorWithoutPlugin (ISettings settings, IDaasLibAdapter daas_lib, ILogger logger)
        {
            this.settings = settings;
            this.logger = logger;
            this.daas_lib = daas_lib;
            curr_sector = settings.Mcu_StartupSector;
        }

        public void Execute (ushort sector_index, IDependOnSelectSector plugin_provider)
        {
            if (plugin_provider.GetSelectSectorPlugin() is NotNeededPluginDescriptor)
            {
                logger.Log ("Selecting sector {0}...", sector_index);

                // Example: with curr_sector 2, Execute(2) only logs; after Reset, Execute(2) sends
                // the command; Execute(5) always sends it.
                if ((sector_index != curr_sector) || force_execution)
                {
                    GeneralResult result = daas_lib.SelectSectorAddress (sector_index, settings.Mcu_HighByteFirst);
                    
                    if (result != GeneralResult.DAAS_OK)
                    {
                        throw new SelectSectorException (string.Format ("Failure ({0}) while trying to select sector {1}.", result, sector_index));
                    }
    
                    // The cache and the flag change only after DAAS_OK, so after a failure the old
                    // sector stays cached and a pending forced execution stays pending.
                    curr_sector = sector_index;
                    force_execution = false;
                }
                else
                {
                    logger.Log ("No need to select sector because it is already {0}", sector_index);
                }
            }
            else
            {
                // No exception here: the caller continues with the sector unchanged.
                logger.Log (LogLevel.Concise, "WARNING: Wrong dependency configuration - with this SelectSector implementation, the sector selection functionality must be implemented in the boot and not in any plugin. The passed plugin provider ({0}) is instead requesting the plugin of type {1}", plugin_provider.GetType(), plugin_provider.GetSelectSectorPlugin().GetType());
            }
        }

        public void Reset ()
        {
            force_execution = true;
        }

        public ushort CurrentSector {
            get { return curr_sector; }
        }
    }
}
