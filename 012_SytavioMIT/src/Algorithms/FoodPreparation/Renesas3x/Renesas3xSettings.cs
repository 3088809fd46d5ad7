/*
 * Holds the default settings for the Renesas3x platform, extending the Renesas2x settings. The
 * constructor replaces the descriptive information, adding an erase warning, and points five
 * command plugin slots at one plugin read from an embedded resource of the executing assembly.
 */
using Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System.Reflection;

namespace Sytavio.MIT.Algorithms.FoodPreparation.Renesas3x
{
    [DefaultSettings]
    [Platform("Renesas3x")]
    public class Renesas3xSettings : Renesas2xSettings
    {
        public Renesas3xSettings()
        {
            //General information
            General_Information = new SettingsInfo
            {
                McuVendor = "Renesas",
                McuFamily = "R5F3x",
                ProductLines = new[] { ProductLine.FoodPreparation },
                EraseWarning = "Erase functionality will COMPLETELY erase the mcu memory. RAM loader won't be available and, therefore, you will have to reprogram the mcu with a specific programmer."
            };
            //Default plugins setup
            var extractor = new EmbeddedPluginExtractor(System.Reflection.Assembly.GetExecutingAssembly());
            // The resource name must match an embedded resource, and the second argument is passed
            // to GetPlugin unchanged.
            var defaultPlugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreparation.Renesas3x.Plugins.PRLC3B22.hex",
                                                                   1192);
            // Chained assignment evaluates right to left, so all five slots hold the same plugin
            // reference, while slots not listed keep the Renesas2x values.
            Plugin_NormalProgramming =
            Plugin_MoveStack =
            Plugin_Erase =
            Plugin_Read =
            Plugin_ChangeBaudRate = defaultPlugin;
        }
    }
}
