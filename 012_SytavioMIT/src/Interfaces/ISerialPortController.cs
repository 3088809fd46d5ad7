/*
 * Opens and closes ports by number, and ChosenPort and ChosenBaudRate are nullable, so both may
 * hold null.
 */
namespace Sytavio.MIT.Interfaces
{
    public interface ISerialPortController
    {
        void Open (short portNumber, uint baudRate, uint timeOut);

        void Close (short portNumber);
        
        short? ChosenPort { get; set; }

        uint? ChosenBaudRate { get; set; }
    }
}
