namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    using System.Collections.Generic;
    using Protocols.Macs;

    /// <summary>
    /// Thread-safe FIFO of MACS messages; Dequeue returns null when the queue is empty.
    /// </summary>
    public class MacsMessageQueue
    {
        /// <summary>
        /// Every member locks this queue, so any new member that touches it must lock it too.
        /// </summary>
        private readonly Queue<MacsMessage> messages = new Queue<MacsMessage>();

        public void Enqueue(MacsMessage message)
        {
            lock (messages)
            {
                messages.Enqueue(message);
            }
        }

        public MacsMessage Dequeue()
        {
            lock (messages)
            {
                // The check and the Dequeue share one lock, so no other thread can empty the queue
                // between them.
                return messages.Count > 0 ? messages.Dequeue() : null;
            }
        }

        public int Count
        {
            get
            {
                lock (messages)
                {
                    return messages.Count;
                }
            }
        }
    }
}
