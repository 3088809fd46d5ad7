/*
 * Logging contract with a settable level, formatted messages with or without a level, whole Report
 * objects, and Flush.
 */
using System;

namespace Sytavio.Sidekick.Compliance
{
    public enum LogLevel
    {
        Important,
        Medium,
        Low
    }

    public interface ILogger
    {
        LogLevel LogLevel { get; set; }
        void Log(LogLevel level, String format_str, params Object[] parameters);
        void Log(String format_str, params Object[] parameters);
        void Log(Report report);
        void Flush();
    }
}
