/*
 * Turns plugins on and off on the device. It prefers dedicated enable and disable commands and
 * falls back to writing the plugin pointer in device RAM. Activate first sends the enable command
 * with the entry point, and Deactivate likewise tries the disable command. When that command
 * returns NOT_SUPPORTED, Deactivate writes the inert entry point from the settings instead. Both
 * the command payload and the RAM write encode the entry point with the byte order chosen by
 * Mcu_HighByteFirst and the width Mcu_PluginPointerSize.
 */
using System.Globalization;
using Sytavio.RENBETIX.Daas;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Components.Plugins
{
    public class PluginActivator : IPluginActivator
    {
        private IRamWriter ram_writer;
        private Interfaces.ISettings settings;
        private Interfaces.ILogger logger;

        /// <summary>
        /// Deactivate writes the inert pointer only while this is true. The constructor sets it to
        /// true, and each fallback write in Activate sets it to true again.
        /// </summary>
        private bool first_activation_done;

        public PluginActivator(IRamWriter ram_writer, Interfaces.ISettings settings, Interfaces.ILogger logger)
        {
            this.ram_writer = ram_writer;
            this.settings = settings;
            this.logger = logger;

            first_activation_done = true;
        }

        #region IPluginActivator Members

        /// <summary>
        /// The RAM write runs only when the enable command returns NOT_SUPPORTED. Any other
        /// failure from that command is logged, then neither retried nor thrown.
        /// </summary>
        public void Activate(uint plugin_entry_point)
        {
            bool plugin_enabled_successfully = TryEnablingPlugin(plugin_entry_point);

            if (plugin_enabled_successfully == false)
            {
                logger.Log("Activating plugin with the plugin pointer: 0x{0:X4}", plugin_entry_point);

                WriteEntryPoint(plugin_entry_point,
                                "Failure: the procedure for writing plugin pointer has returned the code {0}.");

                first_activation_done = true;
            }
        }

        public void Deactivate()
        {
            bool plugin_disabled_successfully = TryDisablingPlugin();

            // A disable failure other than NOT_SUPPORTED makes TryDisablingPlugin return true, so
            // it is only logged and no RAM write follows.
            if (plugin_disabled_successfully == false && first_activation_done)
            {
                logger.Log("Deactivating current plugin with the inert plugin pointer: 0x{0:X4}",
                           settings.Mcu_InertPluginEntryPoint);

                WriteEntryPoint(settings.Mcu_InertPluginEntryPoint,
                                "Failure: the procedure for deactivating plugin has returned the code {0}.");
            }
        }

        #endregion

        /// <summary>
        /// Writes Mcu_PluginPointerSize bytes of entry_point to Mcu_PluginPointer. If the write
        /// does not return DAAS_OK, it throws PluginActivatorException, with the message built from
        /// the caller's format string and the result code.
        /// </summary>
        private void WriteEntryPoint(uint entry_point, string daas_error_format_string)
        {
            // Mcu_HighByteFirst true selects big-endian conversion and false selects
            // little-endian; the same flag is also passed through to SendWrite.
            Endiannes plugin_pointer_endianness = settings.Mcu_HighByteFirst
                                                      ? Endiannes.BigEndian
                                                      : Endiannes.LittleEndian;
            ByteConversion conv = new ByteConversion(plugin_pointer_endianness);

            GeneralResult result =
                ram_writer.SendWrite(settings.Mcu_PluginPointer, settings.Mcu_PluginPointerSize,
                                     conv.GetBytes(entry_point, -settings.Mcu_PluginPointerSize),
                                     settings.Mcu_HighByteFirst);

            if (result != GeneralResult.DAAS_OK)
                throw new PluginActivatorException(string.Format(daas_error_format_string, result));
        }

        /// <summary>
        /// Returns true for every result except NOT_SUPPORTED. A device that rejects the command
        /// with another error is therefore treated as handled and gets no RAM write.
        /// </summary>
        private bool TryEnablingPlugin(uint plugin_entry_point)
        {
            Endiannes plugin_pointer_endianness = settings.Mcu_HighByteFirst
                                                      ? Endiannes.BigEndian
                                                      : Endiannes.LittleEndian;
            ByteConversion conv = new ByteConversion(plugin_pointer_endianness);

            logger.Log(string.Format(CultureInfo.CurrentCulture,
                                     "Trying to enable the plugin with entry point {0:X8}...", plugin_entry_point));

            GeneralResult result =
                ram_writer.SendPluginEnabling(conv.GetBytes(plugin_entry_point, -settings.Mcu_PluginPointerSize));

            if (result == GeneralResult.DAAS_OK)
            {
                logger.Log("Plugin correctly enabled.");
            }
            else if (result == GeneralResult.NOT_SUPPORTED)
            {
                logger.Log("Command for enabling the plugin is not currently available.");
            }
            else
            {
                logger.Log(string.Format(CultureInfo.CurrentCulture, "Plugin has not been correctly enabled ('{0}').",
                                         result));
            }

            return result != GeneralResult.NOT_SUPPORTED;
        }

        /// <summary>
        /// Mirrors TryEnablingPlugin for the disable command, which carries no entry point, and
        /// follows the same return rule.
        /// </summary>
        private bool TryDisablingPlugin()
        {
            GeneralResult result = ram_writer.SendPluginDisabling();

            if (result == GeneralResult.DAAS_OK)
            {
                logger.Log("Plugin correctly disabled.");
            }
            else if (result == GeneralResult.NOT_SUPPORTED)
            {
                logger.Log("Command for disabling the plugin is not currently available.");
            }
            else
            {
                logger.Log(string.Format(CultureInfo.CurrentCulture, "Plugin has not been correctly disabled ('{0}').",
                                         result));
            }

            return result != GeneralResult.NOT_SUPPORTED;
        }
    }
}
