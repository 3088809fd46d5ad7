/*
 * Exception for settings errors that only passes its message on to MITException.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components
{
	internal class SettingsException : MITException
	{
		public SettingsException (string msg) : base (msg)
		{
		}
	}
}
