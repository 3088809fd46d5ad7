/*
 * Uploads a firmware plugin into the target's RAM and activates it, and skips the upload when the
 * same plugin is already running. Upload first handles two special descriptors:
 * NotNeededPluginDescriptor returns at once and NullPluginDescriptor throws. Otherwise it compares
 * the request with uploaded_plugin, the last descriptor it activated. Only when they differ, or
 * after Reset has set force_upload, does it deactivate the current plugin, write the new one in
 * chunks through the RAM writer and activate it at its entry point.
 */
using System;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;

using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Components.SRecordManagement;

namespace Sytavio.MIT.Components.Plugins
{
    public class PluginUploader : IPluginUploader
    {
        public PluginUploader(IRamWriter ram_writer, ISettings settings, IPluginActivator activator, ISRecordChunkDivider divider, ILogger logger)
        {
            this.ram_writer = ram_writer;
            this.settings = settings;
            this.activator = activator;
            this.logger = logger;
            uploaded_plugin = null;
            this.divider = divider;
            this.force_upload = false;
        }

        public void Upload(IPluginDescriptor plugin)
        {
            if (plugin is NotNeededPluginDescriptor)
            {
                logger.Log("No need to upload plugins because the requested functionality is always available.");
                return;
            }
            else if (plugin is NullPluginDescriptor)
            {
				string reason = (plugin as NullPluginDescriptor).PluginNotAvailableBecause;
				// The reason is appended after a dash only when it is non-empty, giving
				// "...functionality - reason." or just "...functionality.".
				string suffix = reason.Length > 0 ? " - " + reason : String.Empty;
                throw new PluginUploaderException("Failure: no firmware plugin has been set for the expected functionality" + suffix + ".");
            }
            logger.Log("Starting plug-in uploading procedure...");

            if (plugin.Executable.Buffer.Length > 0)
            {
                if (CurrentPluginIsDifferent(plugin) || this.force_upload)
                {
                    logger.Log("Uploading plug-in starting at address 0x{0:X4}...", plugin.Executable.MinAddress);
                    activator.Deactivate();
                    // Cleared before writing so that, if the chunked write or the activation
                    // throws, the next call finds no plugin and uploads again rather than trusting
                    // a half-written one.
                    uploaded_plugin = null;

                    ram_writer.UploadPluginInChunks(plugin);
                    activator.Activate(plugin.EntryPoint);
                    uploaded_plugin = plugin;
                    // The force flag is consumed only by a successful upload; if the upload
                    // throws, the flag stays set.
                    this.force_upload = false;
                    return;
                }
                else
                {
                    logger.Log("Plug-in is already uploaded. No need to start the uploading procedure.");
                }
                return;
            }
            else
            {
                throw new PluginUploaderException("Failure: the provided object containing the plugin SRecord contents is empty!");
            }
        }

        /// <summary>
        /// Only sets the flag; nothing is sent to the target until the next Upload with a non-empty
        /// plugin.
        /// </summary>
        public void Reset()
        {
            logger.Log("Resetting plugin uploader...");
            this.force_upload = true;
        }

        /// <summary>
        /// Compares entry point, start address, buffer length and then every byte, and returns true
        /// at the first difference or when nothing has been uploaded yet. A different descriptor
        /// object with identical contents therefore counts as the same plugin.
        /// </summary>
        private bool CurrentPluginIsDifferent(IPluginDescriptor plugin)
        {
            if (uploaded_plugin == null)
            {
                return true;
            }

            if (uploaded_plugin.EntryPoint != plugin.EntryPoint)
            {
                return true;
            }

            uint uploaded_plugin_min_address = uploaded_plugin.Executable.MinAddress;
            uint requested_plugin_min_address = plugin.Executable.MinAddress;

            if (uploaded_plugin_min_address != requested_plugin_min_address)
            {
                return true;
            }

            if (uploaded_plugin.Executable.Buffer.Length != plugin.Executable.Buffer.Length)
            {
                return true;
            }

            for (int i = 0; i < uploaded_plugin.Executable.Buffer.Length; i++)
            {
                if (uploaded_plugin.Executable.Buffer[i] != plugin.Executable.Buffer[i])
                {
                    return true;
                }
            }
            return false;
        }


        #region private data members
        private IRamWriter ram_writer;
        private ISettings settings;
        private IPluginActivator activator;
        private ILogger logger;
        private IPluginDescriptor uploaded_plugin;
        private ISRecordChunkDivider divider;
        private bool force_upload;
        #endregion
    }

    public class PluginUploaderException : MITException
    {
        public PluginUploaderException(string msg)
            : base(msg)
        {
        }
    }
}
