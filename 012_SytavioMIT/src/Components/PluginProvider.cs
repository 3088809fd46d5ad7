/*
 * Satisfies IDependOnSelectSector by returning the plugin descriptor given at construction, the
 * same instance on every call.
 */
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components
{
  class PluginProvider : IDependOnSelectSector
  {
    private readonly IPluginDescriptor plugin;

    public PluginProvider(IPluginDescriptor plugin)
    {
      this.plugin = plugin;
    }

    public IPluginDescriptor GetSelectSectorPlugin()
    {
      return plugin;
    }
  }
}
