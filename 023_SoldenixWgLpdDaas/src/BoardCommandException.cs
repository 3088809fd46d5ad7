using System;

namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// The exception that is thrown when a board command fails.
/// </summary>
public class BoardCommandException : Exception
{
private const string CommunicationMessage = "Board Command Failed: ";

public BoardCommandException(string auxMessage, Exception inner): 
	base(String.Format("{0} - {1}", CommunicationMessage, auxMessage), inner)
{
}
public BoardCommandException(string auxMessage)
	: base(String.Format("{0} - {1}", CommunicationMessage, auxMessage))
{
}
public BoardCommandException()
	: base(CommunicationMessage)
{
}
}
}
