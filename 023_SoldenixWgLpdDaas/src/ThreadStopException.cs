using System;

namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// The exception that is thrown when the stopping a thread fails.
/// </summary>
public class ThreadStopException : Exception
{
private const string communicationMessage = "Thread Stopping Failed: ";

public ThreadStopException(string auxMessage, Exception inner)
	: base(String.Format("{0} - {1}", communicationMessage, auxMessage), inner)
{
}
public ThreadStopException(string auxMessage)
	: base(String.Format("{0} - {1}", communicationMessage, auxMessage))
{
}
public ThreadStopException()
	: base(communicationMessage)
{
}
}
}
