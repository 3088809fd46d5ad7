/*
 * Default settings for the FalconEd6 platform. They start from the Pelican settings, whose
 * constructor runs first, and override a few values. The constructor lowers the operating baud
 * rate, moves the hardware id address, replaces the memory map with one internal-flash area, turns
 * off reconnecting after programming, and edits the descriptive information. SetupDefaultPlugin
 * then loads two embedded S-record plugins from this assembly: one for baud-rate changes and one
 * shared by programming, erase, stack move and read. These replace the plugins the Pelican
 * constructor had already loaded.
 */
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using AlgFc = Sytavio.MIT.Algorithms.FabricCare;
using AlgFp = Sytavio.MIT.Algorithms.FoodPreparation;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreparation.FalconEd6
{
    [Platform("FalconEd6")]
    [DefaultSettings()]
    public class FalconEd6Settings : AlgFp.Pelican.PelicanSettings
    {
        public FalconEd6Settings()
        {
            this.General_OperatingBaudRate = 38400;

            this.Mcu_HardwareIdAddress = 0x7D0;
            this.General_DefaultBoardId = new byte[] { 0x2C };
            this.Firmware_MemoryMaps = new MemoryArea[] 
            {
                 new MemoryArea(0x000800, 0x01FFFF, MemoryType.FlashInternal),
            };
            this.General_ReconnectAfterProgramming = false;

            // General_Information is the object the Pelican constructor created, so only the
            // family, board examples and comments change, while vendor and product lines carry
            // over.
            this.General_Information.McuFamily = "SAM C20";
            this.General_Information.BoardExamples = new[] 
            {
                "Falcon Ed6"
            };
            this.General_Information.Comments = "This platform has been introduced for UI Falcon Ed6 user interface for hobs.";
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());
            // The two plugins use different entry points, whereas Pelican loads both of its
            // plugins with a single one.
            const uint ENTRYPOINT = 0x200000E5;
            const uint PROGRAMMING_ENTRYPOINT = 0x200000D5;
            const string ROOTRESOURCENAMESPACE = "Sytavio.MIT.Algorithms.FoodPreparation.FalconEd6.Plugins.";
            this.Plugin_ChangeBaudRate = extractor.GetPlugin(
                ROOTRESOURCENAMESPACE + "PAA.D105~BBA.C009.srec",
                ENTRYPOINT);
            PluginDescriptor defaultDesc = extractor.GetPlugin(
                ROOTRESOURCENAMESPACE + "PAA.B105~BBA.C009.srec",
                PROGRAMMING_ENTRYPOINT);
            this.Plugin_NormalProgramming = defaultDesc;
            this.Plugin_Erase = defaultDesc;
            this.Plugin_MoveStack = defaultDesc;
            this.Plugin_Read = defaultDesc;
            // The gateway gets a NullPluginDescriptor rather than an extracted plugin, as in
            // Pelican.
            this.Plugin_Gateway = new NullPluginDescriptor();
        }
    }
}
