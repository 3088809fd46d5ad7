using System.Collections.Generic;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>A diagnostic log file writer that BaseLogger drives.</summary>
    public interface ILogger
    {
        FileType Type { get; }

        void Write(string DirPath, string DateTime_Marker);

        IEnumerable<TimestampedLine> GetLoggedMessages();
    }
}
