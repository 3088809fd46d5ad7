/*
 * Declares a public queue of MacsMessage items with Enqueue, Dequeue and a Count.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using Protocols.Macs;

    public interface IOutgoingQueue
    {
        void Enqueue(MacsMessage message);

        MacsMessage Dequeue();

        int Count { get; }
    }
}
