using Sytavio.MIT.Algorithms.FabricCare.EDR14N20;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using System;

namespace Sytavio.MIT.Algorithms.FabricCare.EAX15000
{
    /// <summary>
    /// Hardcoded settings for platform EAX15000; because this algorithm has been
    /// implemented by inheriting from EDR14N20, some settings have to be overwritten, typically
    /// the ones stored in the embedded plugins.
    /// </summary>
    [Platform("EAX15000")]
    [DefaultSettings]
    internal class EAX15000Settings : EDR14N20Settings
    {
        public EAX15000Settings()
        {
            // Only some General_Information fields are changed; the rest are kept from
            // EDR14N20Settings.
            General_Information.BoardExamples = new[] { "EAX15000", "ESWH177" };
            General_Information.Comments = "This platform has been introduced for a board called EAX15000 which features the same MCU as board EDR14N20; "
                + "the difference with that platform lies only in the firmware plugins. "
                + Environment.NewLine + Environment.NewLine
                + "IMPORTANT NOTE: for boards ESWH177, you can use this platform but keep in mind "
                + "that that board does NOT support programming at baud rate 230400. You will have to SET the option "
                + "General_OperatingBaudRate (and BurstProgramming_BaudRate) to 115200.";
            // This must run after the base constructor so the embedded plugins replace the ones
            // EDR14N20 set.
            SetupDefaultPlugin();
        }

        /// <summary>
        /// Defines the plugins; has been written so that we can avoid changing MIT binaries whenever
        /// a plugin is updated.
        /// </summary>
        private void SetupDefaultPlugin()
        {
            // Plugins are read from resources embedded in this assembly, so a resource name that
            // does not match exactly makes the lookup fail.
            var plugReader = new MIT.Algorithms.Utilities.EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            PluginDescriptor Plugin_ChangeBaudRate_GenericUAP = plugReader.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.EAX15000.Plugins.PAA.A002_BAG.0010.srec", 536870113);
            this.Plugin_ChangeBaudRate = Plugin_ChangeBaudRate_GenericUAP;

            // One embedded plugin serves normal programming, move stack, erase and read; change
            // baud rate has its own.
            PluginDescriptor Plugin_NP_MS_Read_Erase_GenericUAP = plugReader.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.EAX15000.Plugins.PAA.B002_BAG.0010.srec", 536870113);
            this.Plugin_NormalProgramming = Plugin_NP_MS_Read_Erase_GenericUAP;
            this.Plugin_MoveStack = Plugin_NP_MS_Read_Erase_GenericUAP;
            this.Plugin_Erase = Plugin_NP_MS_Read_Erase_GenericUAP;
            this.Plugin_Read = Plugin_NP_MS_Read_Erase_GenericUAP;
        }
    }
}
