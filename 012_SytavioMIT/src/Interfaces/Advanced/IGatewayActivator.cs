/*
 * Activate and Deactivate are parameterless and return nothing.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IGatewayActivator {

        void Activate ();

        void Deactivate ();
    }
}
