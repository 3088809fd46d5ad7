/*
 * Declares message logging, with a notification setup call, a clearing call and retrieval of
 * timestamped logged messages.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using System.Collections.Generic;

    using Utilities;

    public interface IMessageLogger
    {
        void SetupMessageNotification();

        void ClearLoggedMessages();

        IEnumerable<TimestampedMessage> GetLoggedMessages();
    }
}
