/*
 * Instantiate builds an IPluginDescriptor from a path string and a uint entry point.
 */
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Interfaces {

    public interface IPluginDescriptorFactory {

        IPluginDescriptor Instantiate (string path, uint entrypoint);
    }
}
