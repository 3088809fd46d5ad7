/*
 * Builds Autodosing settings from the MKE02 settings: it edits the inherited description in place,
 * disables reconnect after programming and sets the plugin pointer. It then loads two embedded
 * S-record plugins, one for baud-rate change and one for programming, erasing, stack moving,
 * reading and sealing.
 */
using System.Linq;
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.Utilities;


namespace Sytavio.MIT.Algorithms.FabricCare.Autodosing
{
    /// <summary>
    /// Driver for production of Autodosing.
    /// </summary>
    [Platform("Autodosing")]
    [DefaultSettings]
    public class AutodosingSettings : Algorithms.FabricCare.MKE02.MKE02Settings
    {
        public AutodosingSettings()
        {
            // This edits the object the MKE02 constructor created instead of replacing it, so the
            // vendor, family and product lines stay as that constructor set them; a null
            // General_Information would throw here.
            General_Information.Comments = "This platform has been inherited from the board called MKE02";
            General_Information.BoardExamples = new string[] { };
            this.General_ReconnectAfterProgramming = false;

            Mcu_PluginPointer = 0x1FFFFC40;

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            var plug_extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            var plug_AB = plug_extractor.GetPlugin(@"Sytavio.MIT.Algorithms.FabricCare.Autodosing.Plugins.PAA.D013~BAA.G018.srec", 0x1FFFFD15);
            Plugin_ChangeBaudRate = plug_AB;

            var plug_B = plug_extractor.GetPlugin(@"Sytavio.MIT.Algorithms.FabricCare.Autodosing.Plugins.PAA.B013~BAA.G018.srec", 0x1FFFFD05);
            this.Plugin_NormalProgramming = plug_B;
            this.Plugin_Erase = plug_B;
            this.Plugin_MoveStack = plug_B;
            this.Plugin_Read = plug_B;
            this.Plugin_Seal = plug_B;
        }
    }
}
