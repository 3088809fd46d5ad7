// Stand-in for qf4net (not served by any registry): events, the reserved signals, the state delegate
// and the event list, written from the callers in 007's compliance state machine.
using System.Collections.Generic;

namespace qf4net
{
    /// <summary>A state handler: returns null when it handled the event, else its superstate.</summary>
    public delegate QState QState(IQEvent qEvent);

    /// <summary>The signals the framework reserves; user signals start at UserSig.</summary>
    public enum QSignals
    {
        Empty = 0,
        Init = 1,
        Entry = 2,
        Exit = 3,
        UserSig = 4
    }

    public interface IQEvent
    {
        int QSignal { get; }
    }

    public class QEvent : IQEvent
    {
        public QEvent(int qSignal)
        {
            QSignal = qSignal;
        }

        public int QSignal { get; private set; }

        public override string ToString()
        {
            return "QSignal=" + QSignal;
        }
    }

    /// <summary>A plain list of events; not thread-safe.</summary>
    public class LinkedEventList
    {
        private readonly LinkedList<IQEvent> events = new LinkedList<IQEvent>();

        public int Count { get { return events.Count; } }

        public void InsertNewTail(IQEvent qEvent)
        {
            events.AddLast(qEvent);
        }

        public void InsertNewHead(IQEvent qEvent)
        {
            events.AddFirst(qEvent);
        }

        /// <summary>Removes and returns the head event, or null when the list is empty.</summary>
        public IQEvent RemoveHeadEvent()
        {
            if (events.Count == 0)
            {
                return null;
            }
            IQEvent head = events.First.Value;
            events.RemoveFirst();
            return head;
        }
    }

    /// <summary>The framework's global object; it only keeps the number of signals it was set up for.</summary>
    public sealed class QF
    {
        private static readonly QF instance = new QF();

        public static QF Instance { get { return instance; } }

        public int MaxSignal { get; private set; }

        public void Initialize(int maxSignal)
        {
            MaxSignal = maxSignal;
        }
    }
}
