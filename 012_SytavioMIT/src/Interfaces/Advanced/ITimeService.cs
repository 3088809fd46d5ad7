/*
 * Puts sleeping behind an interface; Sleep takes a signed int count of milliseconds.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ITimeService {

        void Sleep (int milliseconds);
    }
}
