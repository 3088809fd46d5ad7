/*
 * Exception raised when the device rejects a sector selection.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Commands {
	class SelectSectorException: MITException {
		public SelectSectorException(string message) : base(message) { }
	}
}
