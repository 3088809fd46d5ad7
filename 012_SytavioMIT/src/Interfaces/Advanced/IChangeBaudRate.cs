/*
 * Execute takes the target baud rate as a uint and returns nothing.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IChangeBaudRate {

        void Execute (uint baudRate);
    }
}
