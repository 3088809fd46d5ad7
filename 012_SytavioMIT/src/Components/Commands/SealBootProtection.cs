/*
 * Runs the boot protection command. It uploads the configured seal plugin, calls SealBoot on the
 * DAAS adapter and turns any nonzero result code into an exception.
 */
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Commands
{
    [Command]
    class SealBootProtection : IBootProtection
    {
        private IDaasLibAdapter daas_lib;
        private IPluginUploader uploader;
        private ISettings settings;
        private ILogger logger;
        public SealBootProtection(IDaasLibAdapter daas_lib, IPluginUploader uploader, ISettings settings, ILogger logger)
        {
            this.daas_lib = daas_lib;
            this.uploader = uploader;
            this.settings = settings;
            this.logger = logger;
        }
        #region IBootProtection Members
        /// <summary>
        /// The upload has to happen before SendCommand, and the final log line is reached only when
        /// SealBoot returned zero.
        /// </summary>
        public void Execute()
        {
            logger.Log("Uploading plugin for boot protection (via seal DAAS command)...");
            uploader.Upload(settings.Plugin_Seal);
            logger.Log("Sending command for boot protection...");
            SendCommand();
            logger.Log("Seal command correctly executed through the DAAS library.");
        }

        private void SendCommand()
        {
            // Only zero counts as success; a result of 3, for example, throws with a message
            // ending "returned the code '3'. ".
            var result = daas_lib.SealBoot();
            if (result != 0)
            {
                throw new SealBootProtectionException(string.Format("Failure: the procedure for sending seal command returned the code '{0}'. ", result));
            }
        }

        #endregion
    }

    /// <summary>
    /// Derives from MITException, so callers can tell a seal failure apart from other failures by
    /// its type.
    /// </summary>
    class SealBootProtectionException : Interfaces.Utilities.MITException
    {
        public SealBootProtectionException(string msg)
            : base(msg)
        {
        }
    }
}
