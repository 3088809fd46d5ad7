/*
 * Selects a target sector on the device, uploading the provider's sector-select plugin first, and
 * skips the work when nothing has changed since the last selection. The tracked sector starts at
 * the configured startup sector. Reset forces the next Execute to upload and select again. A
 * failed selection throws SelectSectorException.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Commands {
	[Command]
	class SelectSector : ISelectSector {
		Interfaces.ISettings settings;
		IDaasLibAdapter daas_lib;
		ILogger logger;
		IPluginUploader uplaoder;
		/// <summary>
		/// Compared by reference, so a provider returning a new instance per call counts as a
		/// changed plugin once one has been uploaded.
		/// </summary>
		IPluginDescriptor last_plugin;
		ushort curr_sector;
		bool force_execution;

		public SelectSector(Interfaces.ISettings settings, IDaasLibAdapter daas_lib, ILogger logger, IPluginUploader uploader) {
			this.settings = settings;
			this.daas_lib = daas_lib;
			this.logger = logger;
			this.uplaoder = uploader;

			last_plugin = null;
			curr_sector = settings.Mcu_StartupSector;
			force_execution = false;
		}

		public void Execute(ushort sector_index, IDependOnSelectSector plugin_provider) {
			logger.Log("Selecting sector {0}...", sector_index);
			IPluginDescriptor uploaded_plugin = plugin_provider.GetSelectSectorPlugin();

			// && binds tighter than ||, so a plugin change counts only after a first upload; e.g.
			// startup sector 0 and a first Execute(0) uploads nothing.
			if (sector_index != curr_sector || last_plugin != null && uploaded_plugin != last_plugin || force_execution) {
				logger.Log("Uploading plugin for sector select...");
				uplaoder.Upload(uploaded_plugin);
				// Set before the selection result is checked, so after a failure the plugin counts
				// as uploaded while the sector and force flag stay unchanged.
				last_plugin = uploaded_plugin;

				var sector_select = daas_lib.SelectSectorAddress(sector_index, settings.Mcu_HighByteFirst);
				if (sector_select != Sytavio.RENBETIX.Daas.GeneralResult.DAAS_OK) {
					throw new SelectSectorException(string.Format("Failure ({0}) while trying to select sector {1}.", sector_select.ToString(), sector_index));
				}
				curr_sector = sector_index;
				force_execution = false;
			} else {
				logger.Log("No need to select sector because it is already {0}", sector_index);
			}
		}

		public void Reset() {
			force_execution = true;
		}

		public ushort CurrentSector {
			get { return curr_sector; }
		}
	}
}
