/*
 * Base exception for the tool, taking a plain message or a string.Format pattern with arguments.
 */
using System;

namespace Sytavio.MIT.Interfaces.Utilities {
	public class MITException: Exception {
		public MITException(string msg): base(msg) { }
		public MITException(string formatStr, params object[] parameters): base(string.Format(formatStr, parameters)) { }
	}
}
