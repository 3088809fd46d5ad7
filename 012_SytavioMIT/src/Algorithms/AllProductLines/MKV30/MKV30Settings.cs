/*
 * Adapts the EDR14N20 settings to the MKV30 motor control platform. The constructor edits the
 * inherited general information in place, then sets the baud rate, plugin pointer, inert entry
 * point, hardware id address, reconnect flag and a single internal flash area before installing
 * plugins. SetupDefaultPlugin resets the plugins and then loads two embedded srec plugins: one for
 * baud rate change, the other shared by programming, erase, stack move and read.
 */
using Sytavio.MIT.Algorithms.FabricCare.EDR14N20;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.AllProductLines.MKV30
{
    /// <summary>
    /// Implements the most common setting for MC applications made on the MKV30 platform
    /// </summary>
    [DefaultSettings]
    [Platform("MKV30")]
    public class MKV30Settings : EDR14N20Settings
    {
       
        public MKV30Settings()
        {
            //Basic Info
            this.General_Information.McuFamily = "MKV30";
            // These lines modify the instance built by the base class, so fields not set here,
            // such as McuVendor, keep their base values.
            General_Information.BoardExamples = new[] { "EDR16.MC", "FlexDrive III", "PB150.MC"};
            General_Information.ProductLines = new[] { ProductLine.FabricCare, ProductLine.FoodPreservation,ProductLine.DishCare };
            this.General_Information.Comments = "This platform covers the Motor Control applications made using Freescale MKV30 devices (Cortex M4F).";

            //Programming process
            General_OperatingBaudRate = 230400;   
            this.Mcu_PluginPointer = 0x1FFFE010;
            this.Mcu_InertPluginEntryPoint = 0x00000019;
            this.Mcu_HardwareIdAddress = 0x7c0;
            General_ReconnectAfterProgramming = false;

            // Replaces the whole inherited map, so only the 0x0800 to 0xFFFF internal flash area
            // is described.
            this.Firmware_MemoryMaps = new[] 
            { 
                new MemoryArea(0x0800, 0xFFFF, MemoryType.FlashInternal),
            };

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            DefaultPluginUtility.SetDefaultPlugin(new NullPluginDescriptor(), this);
            var extractor = new EmbeddedPluginExtractor(System.Reflection.Assembly.GetExecutingAssembly());
            // Each file name is paired with its own second argument, so keep each pair together
            // when changing either one.
            var plugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.AllProductLines.MKV30.Plugins.PAA.D003~BAK.A004.srec", 0x1FFFE0D5);
            Plugin_ChangeBaudRate = plugin;

            // Reusing the variable does not affect Plugin_ChangeBaudRate, which still refers to
            // the first plugin object.
            plugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.AllProductLines.MKV30.Plugins.PAA.B003~BAK.A004.srec", 0x1FFFE0CD);
            Plugin_NormalProgramming = plugin;
            Plugin_Erase = plugin;
            Plugin_MoveStack = plugin;
            Plugin_Read = plugin;
        }
        
    }
}
