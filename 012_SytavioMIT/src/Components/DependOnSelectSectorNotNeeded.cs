/*
 * Sector-select plugin provider that returns a new not-needed descriptor on every call.
 */
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components {
	class DependOnSelectSectorNotNeeded : IDependOnSelectSector {
		public IPluginDescriptor GetSelectSectorPlugin() {
			return new NotNeededPluginDescriptor();
		}
	}
}
