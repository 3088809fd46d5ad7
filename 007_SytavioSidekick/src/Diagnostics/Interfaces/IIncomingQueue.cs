/*
 * Declares an internal-only queue of MacsMessage items with Enqueue, Dequeue and a Count.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using Protocols.Macs;

    internal interface IIncomingQueue
    {
        void Enqueue(MacsMessage message);
        MacsMessage Dequeue();
        int Count { get; }
    }
}
