/*
 * Switches the appliance link into and out of gateway mode using the DAAS adapter, the plugin
 * uploader and the settings given at construction. Activate sets the communication break, uploads
 * Settings.Plugin_Gateway and resets. Deactivate clears the break and resets without uploading
 * anything.
 */
using Sytavio.RENBETIX.Daas;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components
{
    internal class GatewayActivator : IGatewayActivator
    {
        public GatewayActivator(ISettings settings, IPluginUploader pluginUploader, IDaasLibAdapter daasLibAdapter)
        {
            DaasLibAdapter = daasLibAdapter;
            PluginUploader = pluginUploader;
            Settings = settings;
        }

        private IDaasLibAdapter DaasLibAdapter { get; set; }
        private ISettings Settings { get; set; }
        private IPluginUploader PluginUploader { get; set; }

        public void Activate()
        {
            // Order is break, then upload, then reset; both methods pass 0 as the second break
            // argument.
            DaasLibAdapter.ChangeCommBreakState(BreakStateCode.SET_COMM_BREAK_ONLY, 0);
            PluginUploader.Upload(Settings.Plugin_Gateway);
            PluginUploader.Reset();
        }

        public void Deactivate()
        {
            DaasLibAdapter.ChangeCommBreakState(BreakStateCode.CLEAR_COMM_BREAK_ONLY, 0);
            PluginUploader.Reset();
        }
    }
}
