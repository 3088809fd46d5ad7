/*
 * Restart and Reconnect are parameterless and return nothing.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IRestartingExecutor {

        void Restart ();

        void Reconnect ();
    }
}
