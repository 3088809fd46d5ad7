using System.ComponentModel;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>The state of the board connection, shown in the main window's status bar.</summary>
    public enum StatusTypes
    {
        [Description("Connected")]
        Connected,
        [Description("Disconnected")]
        Disconnected,
        [Description("Not defined")]
        NotDefined
    }
}
