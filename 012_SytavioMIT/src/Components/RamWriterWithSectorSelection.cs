/*
 * Wraps another IRamWriter so that data writes and plugin uploads are split at sector boundaries
 * of the configured sector size. For each piece, the sector is selected through ISelectSector
 * before the piece goes to the inner writer, so the device is in the right sector when the bytes
 * arrive. Plugin enabling and disabling pass straight through. The sector selector may re-upload
 * its own plugin between pieces.
 */
using System;
using System.Linq;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Components.Commands;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Components {
	class RamWriterWithSectorSelection : IRamWriter {
		readonly IBufferSectorSplitter buffer_splitter;
		readonly IDependOnSelectSector plugin_provider;
		readonly IRamWriter ram_writer;
		readonly ISelectSector select_sector;
		readonly ISettings settings;
		readonly ISRecordSectorSplitter srec_splitter;
		readonly ILogger logger;

		public RamWriterWithSectorSelection(ISelectSector select_sector, IDependOnSelectSector plugin_provider, IRamWriter ram_writer, ISettings settings, IBufferSectorSplitter buffer_splitter, ISRecordSectorSplitter srec_splitter, ILogger logger) {
			this.select_sector = select_sector;
			this.plugin_provider = plugin_provider;
			this.ram_writer = ram_writer;
			this.settings = settings;
			this.buffer_splitter = buffer_splitter;
			this.srec_splitter = srec_splitter;
			this.logger = logger;
		}

		public GeneralResult SendPluginEnabling(byte[] pluginEntryPoint) {
			return ram_writer.SendPluginEnabling(pluginEntryPoint);
		}

		public GeneralResult SendPluginDisabling() {
			return ram_writer.SendPluginDisabling();
		}

		/// <summary>
		/// Size is ignored; the buffer length drives splitting. Stops at the first failed chunk, so
		/// later sectors stay unwritten; an empty split returns DAAS_OK.
		/// </summary>
		public GeneralResult SendWrite(uint address, ushort size, byte[] buffer, bool highByteFirst) {
			var contents = GetContentsBySector(buffer, address);

			GeneralResult last_result = GeneralResult.DAAS_OK;

			foreach (var chunk in contents) {
				// The sector index is narrowed to ushort to match the sector selector's parameter.
				select_sector.Execute((ushort)chunk.info.index, plugin_provider);
				last_result = Send(chunk.contents, highByteFirst);
				if (last_result != GeneralResult.DAAS_OK) {
					break;
				}
			}

			return last_result;
		}

		public void UploadPluginInChunks(IPluginDescriptor plugin) {
			// The plugin image is split by sector so that no uploaded piece crosses a sector
			// boundary.
			var plugin_contents = srec_splitter.Split(plugin.Executable, settings.Mcu_SectorSize);

			foreach (var intel_hex_with_index in plugin_contents) {
				// Each piece is sent as a new descriptor that carries only that piece's
				// executable.
				select_sector.Execute((ushort)intel_hex_with_index.info.index, plugin_provider);
				ram_writer.UploadPluginInChunks(new PluginDescriptor() {
					Executable = intel_hex_with_index.contents,
				});
			}
		}

		SectorContents[] GetContentsBySector(byte[] buffer, uint address) {
			return buffer_splitter.Split(address, buffer, settings.Mcu_SectorSize);
		}

		GeneralResult Send(ISRecord srec_contents, bool highByteFirst) {
			// Each piece is written at its lowest address. The length is cast to ushort, so it
			// stays exact only for pieces of at most 65535 bytes.
			return ram_writer.SendWrite(srec_contents.MinAddress, (ushort)srec_contents.Buffer.Length, srec_contents.Buffer.ToArray(), highByteFirst);
		}
	}
}
