namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// Handles the event that a new RCI-value is available
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
public delegate void RciEventHandler(object sender, RciEventArgs e);
}
