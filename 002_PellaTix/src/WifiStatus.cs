/*
 * The two connection states that WlanManager reports through its ConnectionStatusChanged event.
 */
namespace PellaTix
{
    public enum WifiStatus
    {
        Disconnected,
        Connected
    }
}
