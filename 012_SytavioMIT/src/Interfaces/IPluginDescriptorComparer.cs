/*
 * ArePluginsEqual compares two IPluginDescriptor values and returns a bool.
 */
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Interfaces {

    public interface IPluginDescriptorComparer {

        bool ArePluginsEqual (IPluginDescriptor d1, IPluginDescriptor d2);
    }
}
