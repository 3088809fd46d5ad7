using System.ComponentModel;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>What the program is doing, shown in the main window's status bar.</summary>
    public enum ActivityTypes
    {
        [Description("Idle")]
        Idle,
        [Description("Configuration")]
        Configuration,
        [Description("Data Flash Reading")]
        DataFlashReading
    }
}
