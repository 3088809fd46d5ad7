using Sytavio.BoardDetector.Interfaces;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Microsoft.Practices.Unity;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using System;

namespace Sytavio.BoardDetector.Services
{
    /// <summary>
    /// Adapts calls made against the MIT logging interface onto the compliance logger obtained from
    /// the diagnostics factory.
    /// </summary>
    internal class RedirectingLogger : IRedirectingLogger
    {
        #region injected properties

        [Dependency]
        public IObjectFactory DiagnosticsFactory { get; set; }

        #endregion

        #region IRedirectingLogger implementation

        /// <summary>
        /// Messages without an explicit level are logged as LEVEL_1, which becomes Informational.
        /// </summary>
        public void Log(string format_str, params object[] parameters)
        {
            this.Log(LogLevel.LEVEL_1, format_str, parameters);
        }

        /// <summary>
        /// Maps LEVEL_0 to Critical, LEVEL_1 to Informational and LEVEL_2 to Trace; any other value
        /// throws ArgumentOutOfRangeException instead of being logged.
        /// </summary>
        public void Log(LogLevel level, string format_str, params object[] parameters)
        {
            Sidekick.Compliance.LogLevel levelToLog = Sidekick.Compliance.LogLevel.Informational;
            switch (level)
            {
                case LogLevel.LEVEL_0:
                    levelToLog = Sidekick.Compliance.LogLevel.Critical;
                    break;
                case LogLevel.LEVEL_1:
                    levelToLog = Sidekick.Compliance.LogLevel.Informational;
                    break;
                case LogLevel.LEVEL_2:
                    levelToLog = Sidekick.Compliance.LogLevel.Trace;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The logger is fetched from the factory on every call, so whatever instance the
            // factory holds at that moment receives the message.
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
