/*
 * Exception type raised by MethodCaller when a name matches no member.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.DynamicLoading {
	public class MethodCallerException : MITException {

		public MethodCallerException (string msg) : base (msg) {

		}

	}
}
