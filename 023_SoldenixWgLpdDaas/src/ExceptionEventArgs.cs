using System;

namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// EventArgs for the excepetion processing.
/// </summary>
/// <param name="ee">The Exception</param>
public class ExceptionEventArgs : EventArgs
{
/// <summary>
/// The internal System.Exception reference.
/// </summary>
internal Exception ee;

/// <summary>
/// The reference to the exception you wanna handle.
/// </summary>
public Exception Exception
{
get { return ee; }
}

public ExceptionEventArgs(Exception ee)
{
this.ee = ee;
}
}
}
