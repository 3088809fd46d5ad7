using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    /// <summary>
    /// The queue of messages waiting for the bus controller to send them.
    /// </summary>
    class OutgoingQueue : MacsMessageQueue, IOutgoingQueue
    {
    }
}
