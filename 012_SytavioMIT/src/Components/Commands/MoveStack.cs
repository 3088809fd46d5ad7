/*
 * Moves the MCU stack by first uploading the platform's Plugin_MoveStack image and then issuing
 * the Daas stack-move command. The command carries the settings' plugin stack base address and
 * byte order. Any result other than DAAS_OK becomes a MoveStackException carrying the result code.
 */
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.RENBETIX.Daas;

namespace Sytavio.MIT.Components.Commands
{
    [Command]
    internal class MoveStack : IMoveStack
	{
		private IDaasLibAdapter daas_lib;
		private IPluginUploader uploader;
		
		private ILogger logger;

		public MoveStack (IDaasLibAdapter daas_lib, IPluginUploader uploader, ILogger logger)
		{
			this.daas_lib = daas_lib;
			this.uploader = uploader;
			this.logger = logger;
		}
		
		public void Execute (ISettings settings)
		{
			logger.Log ("Uploading plugin for stack move...");
            // The upload happens first, so if the uploader throws, no stack-move command is sent.
            uploader.Upload (settings.Plugin_MoveStack);
            logger.Log ("Sending Daas command for moving stack to address {0}...", settings.Mcu_PluginStackBaseAddress);
            GeneralResult result = daas_lib.StackMove (true, settings.Mcu_PluginStackBaseAddress, false, 0, settings.Mcu_HighByteFirst);
            
            if (result != GeneralResult.DAAS_OK)
            {
            	throw new MoveStackException (string.Format ("Failure: the procedure for moving stack has returned the code {0}.", result.ToString ()));
            }
		}
	}
}
