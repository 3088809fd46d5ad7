namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// Handler that is invoked when a the low level 
/// communication is finished.
/// </summary>
public delegate void PoolFinishedHandler();
}
