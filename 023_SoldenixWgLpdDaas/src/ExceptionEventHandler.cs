namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// Handles the event of an exception.
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);
}
