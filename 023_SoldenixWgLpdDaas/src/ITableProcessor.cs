/*
 * Contract for a board link: connect to a port, set its speed, start and stop it, write or read
 * remote-control items singly or in collections, and send command codes.
 */
namespace Soldenix.Wg.Lpd.Daas
{
public interface ITableProcessor
{
void Start();
void Stop();

void Write(RciCollection items);
void Write(RemoteControlItem item);

void Read(RciCollection items);
void Read(RemoteControlItem item);
void SetConnectionSpeed(BaudRate rate);
void Connect(int port);
void Disconnect();
void SendCommand(CommandCode command);
void Reset();


int ConnectionPort
{
get;
}
string ConnectionID
{
get;
}
string ConnectionID1 { get; }
BaudRate ConnectionSpeed
{
get;
}
bool Is32bitMicrocontroller { get; set; }
}
}
