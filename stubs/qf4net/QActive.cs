// Stand-in for qf4net (not served by any registry): an active object, a QHsm with its own event queue
// dispatched on its own thread, and a timer that posts events to it.
using System;
using System.Threading;

namespace qf4net
{
    public interface IQActive
    {
        void PostFIFO(IQEvent qEvent);
        void PostLIFO(IQEvent qEvent);
    }

    public abstract class QActive : QHsm, IQActive
    {
        private readonly LinkedEventList queue = new LinkedEventList();
        private readonly object sync = new object();
        private Thread thread;
        private bool stopping;

        public int Priority { get; private set; }

        /// <summary>Starts the thread that takes the initial transition and then dispatches the queued events.</summary>
        public void Start(int priority)
        {
            lock (sync)
            {
                if (thread != null && thread.IsAlive)
                {
                    throw new InvalidOperationException("The active object is already running.");
                }
                Priority = priority;
                stopping = false;
                thread = new Thread(Run) { IsBackground = true, Name = GetType().Name };
                thread.Start();
            }
        }

        public void PostFIFO(IQEvent qEvent)
        {
            lock (sync)
            {
                queue.InsertNewTail(qEvent);
                Monitor.PulseAll(sync);
            }
        }

        public void PostLIFO(IQEvent qEvent)
        {
            lock (sync)
            {
                queue.InsertNewHead(qEvent);
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>Stops the event loop once the event being dispatched is done; queued events are dropped.</summary>
        public void Abort()
        {
            lock (sync)
            {
                stopping = true;
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>Waits for the event loop to end; false on timeout.</summary>
        public bool Join(TimeSpan timeout)
        {
            Thread t = thread;
            return t == null || t.Join(timeout);
        }

        private void Run()
        {
            Init();
            while (true)
            {
                IQEvent next;
                lock (sync)
                {
                    while (!stopping && queue.Count == 0)
                    {
                        Monitor.Wait(sync);
                    }
                    if (stopping)
                    {
                        while (queue.Count > 0)
                        {
                            queue.RemoveHeadEvent();
                        }
                        return;
                    }
                    next = queue.RemoveHeadEvent();
                }
                Dispatch(next);
            }
        }
    }

    /// <summary>Posts an event to an active object once after a delay, or periodically, until disarmed.</summary>
    public class QTimer
    {
        private readonly IQActive owner;
        private readonly object sync = new object();
        private Timer timer;

        public QTimer(IQActive qActive)
        {
            owner = qActive;
        }

        public void FireIn(TimeSpan timeSpan, IQEvent qEvent)
        {
            Arm(timeSpan, Timeout.InfiniteTimeSpan, qEvent);
        }

        public void FireEvery(TimeSpan timeSpan, IQEvent qEvent)
        {
            Arm(timeSpan, timeSpan, qEvent);
        }

        public void Disarm()
        {
            lock (sync)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        private void Arm(TimeSpan due, TimeSpan period, IQEvent qEvent)
        {
            lock (sync)
            {
                if (timer != null)
                {
                    timer.Dispose();
                }
                Timer created = null;
                created = new Timer(_ =>
                {
                    lock (sync)
                    {
                        if (timer != created)
                        {
                            return;   // disarmed or re-armed meanwhile
                        }
                        if (period == Timeout.InfiniteTimeSpan)
                        {
                            timer = null;
                        }
                    }
                    owner.PostFIFO(qEvent);
                });
                timer = created;
                created.Change(due, period);
            }
        }
    }
}
