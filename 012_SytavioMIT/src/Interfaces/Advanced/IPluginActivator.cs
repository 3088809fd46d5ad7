/*
 * Activate takes a uint entry point, while Deactivate takes no argument.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IPluginActivator {

        void Activate (uint plugin_entry_point);

        void Deactivate ();
    }
}
