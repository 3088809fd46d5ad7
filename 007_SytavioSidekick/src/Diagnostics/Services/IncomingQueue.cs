/*
 * Adapts the inherited MacsMessageQueue to IIncomingQueue, adding no members.
 */
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    class IncomingQueue : MacsMessageQueue, IIncomingQueue
    {
    }
}
