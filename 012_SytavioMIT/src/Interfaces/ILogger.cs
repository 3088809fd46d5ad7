/*
 * Declares logging from format strings with params arguments, optionally at a LogLevel, plus
 * packet logging and GetContents returning a string.
 */
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Interfaces {

    /// <summary>
    /// Declared in the order Concise, Normal, Verbose, so their underlying values are 0, 1 and 2.
    /// </summary>
    public enum LogLevel {
        Concise,
        Normal,
        Verbose
    }

    public interface ILogger {

        void Log (string formatStr, params object[] parameters);

        void Log (LogLevel level, string formatStr, params object[] parameters);

        void LogStreamPacket (IStreamPacket streamPacket);

        string GetContents ();
    }
}
