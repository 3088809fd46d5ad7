/*
 * Declares an internal callback for received data that carries serial port event arguments.
 */
namespace PellaTix
{
    internal delegate void dataReceived(object sender, SerialPortEventArgs arg);
}
