/*
 * An ILogger that discards everything: both Log overloads and LogStreamPacket do nothing, and
 * GetContents always returns an empty string.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Utilities
{
    internal class NullLogger : ILogger
    {
        #region ILogger Membri di

        public void Log(string formatStr, params object[] parameters)
        {
        }

        public void Log(LogLevel level, string formatStr, params object[] parameters)
        {
        }

        public void LogStreamPacket(IStreamPacket streamPacket)
        {
        }

        public string GetContents()
        {
            return string.Empty;
        }

        #endregion
    }
}
