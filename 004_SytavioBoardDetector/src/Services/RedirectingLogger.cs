/*
 * Adapts log calls that carry a Concise, Normal or Verbose level to the Sidekick.Compliance logger
 * resolved from the injected factory. It translates the level and passes the format string and
 * parameters through unchanged.
 */
using Sytavio.BoardDetector.Interfaces;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Unity;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using System;

namespace Sytavio.BoardDetector.Services
{
    internal class RedirectingLogger : IRedirectingLogger
    {
        #region injected properties

        /// <summary>
        /// Must be injected before any Log call, since every message is routed through it.
        /// </summary>
        [Dependency]
        public IObjectFactory DiagnosticsFactory { get; set; }

        #endregion

        #region IRedirectingLogger implementation

        /// <summary>
        /// Messages without an explicit level are logged as Normal, which becomes Medium.
        /// </summary>
        public void Log(string format_str, params object[] parameters)
        {
            this.Log(LogLevel.Normal, format_str, parameters);
        }

        /// <summary>
        /// Maps Concise to Important, Normal to Medium and Verbose to Low; any other value
        /// throws ArgumentOutOfRangeException instead of being logged.
        /// </summary>
        public void Log(LogLevel level, string format_str, params object[] parameters)
        {
            // This initial value is replaced in each branch that does not throw.
            Sidekick.Compliance.LogLevel levelToLog = Sidekick.Compliance.LogLevel.Medium;
            switch (level)
            {
                case LogLevel.Concise:
                    levelToLog = Sidekick.Compliance.LogLevel.Important;
                    break;
                case LogLevel.Normal:
                    levelToLog = Sidekick.Compliance.LogLevel.Medium;
                    break;
                case LogLevel.Verbose:
                    levelToLog = Sidekick.Compliance.LogLevel.Low;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The target logger is resolved from the factory on every call, so nothing is cached
            // between messages.
            this.DiagnosticsFactory.GetInstance<Sidekick.Compliance.ILogger>().Log(levelToLog, format_str, parameters);
        }

        public void LogStreamPacket(IStreamPacket stream_packet)
        {
            throw new NotImplementedException();
        }

        public string GetContents()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
