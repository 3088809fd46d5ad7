/*
 * CheckThatPortIsOpen takes no port argument and returns a bool.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ISerialPortChecker {

        bool CheckThatPortIsOpen ();
    }
}
