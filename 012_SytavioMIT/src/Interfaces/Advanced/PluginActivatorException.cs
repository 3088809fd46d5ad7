/*
 * Defines an MITException subtype for plugin activation failures, carrying a message.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public class PluginActivatorException : MITException
    {
        public PluginActivatorException(string msg)
            : base(msg)
        {
        }
    }
}
