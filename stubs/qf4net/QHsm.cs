// Stand-in for qf4net (not served by any registry): a hierarchical state machine in the manner of
// Samek's QHsm. A state handler answers the Empty signal with its superstate; Entry, Exit and Init
// are sent on transitions; InitializeState inside an Init handler names the initial substate.
using System;
using System.Collections.Generic;

namespace qf4net
{
    public abstract class QHsm
    {
        private static readonly QState topState = Top;
        private static readonly IQEvent EmptyEvent = new QEvent((int)QSignals.Empty);
        private static readonly IQEvent InitEvent = new QEvent((int)QSignals.Init);
        private static readonly IQEvent EntryEvent = new QEvent((int)QSignals.Entry);
        private static readonly IQEvent ExitEvent = new QEvent((int)QSignals.Exit);

        private QState currentState;
        private QState sourceState;
        private QState initialTarget;

        /// <summary>The outermost state, which handles nothing.</summary>
        protected static QState TopState { get { return topState; } }

        protected QState CurrentState { get { return currentState; } }

        /// <summary>The name of the current state's handler.</summary>
        public string CurrentStateName
        {
            get { return currentState == null ? string.Empty : currentState.Method.Name; }
        }

        /// <summary>Sets the initial state: call it from InitializeStateMachine and from Init handlers.</summary>
        protected abstract void InitializeStateMachine();

        protected void InitializeState(QState state)
        {
            initialTarget = state;
        }

        /// <summary>Takes the top-most initial transition and drills down through the Init handlers.</summary>
        public void Init()
        {
            currentState = topState;
            initialTarget = null;
            InitializeStateMachine();
            if (initialTarget == null)
            {
                throw new InvalidOperationException("InitializeStateMachine must call InitializeState.");
            }
            EnterAndDrill(topState, initialTarget);
        }

        public bool IsInState(QState state)
        {
            for (QState s = currentState; s != null; s = Parent(s))
            {
                if (s == state)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Sends the event to the current state and up its superstates until one handles it.</summary>
        public virtual void Dispatch(IQEvent qEvent)
        {
            sourceState = currentState;
            while (sourceState != null)
            {
                QState parent = sourceState(qEvent);
                if (parent == null)
                {
                    break;
                }
                sourceState = parent;
            }
            sourceState = null;
        }

        /// <summary>
        /// Transition from the state whose handler calls this to target: the current state is exited up to the
        /// least common ancestor (a self-transition exits and re-enters), target is entered and its Init handlers
        /// drill down to a leaf.
        /// </summary>
        protected void TransitionTo(QState target)
        {
            QState source = sourceState ?? currentState;
            // exit from the current state up to the source
            for (QState s = currentState; s != null && s != source; s = Parent(s))
            {
                Trigger(s, ExitEvent);
            }

            List<QState> sourcePath = PathToTop(source);
            List<QState> targetPath = PathToTop(target);
            QState lca = source == target ? Parent(source) : null;
            if (lca == null && source != target)
            {
                foreach (QState s in sourcePath)
                {
                    if (targetPath.Contains(s))
                    {
                        lca = s;
                        break;
                    }
                }
            }
            foreach (QState s in sourcePath)
            {
                if (s == lca)
                {
                    break;
                }
                Trigger(s, ExitEvent);
            }
            currentState = lca;
            EnterAndDrill(lca, target);
        }

        private void EnterAndDrill(QState from, QState target)
        {
            while (true)
            {
                List<QState> path = PathToTop(target);
                int stop = from == null ? path.Count : path.IndexOf(from);
                for (int i = stop - 1; i >= 0; i--)
                {
                    Trigger(path[i], EntryEvent);
                }
                currentState = target;
                initialTarget = null;
                Trigger(target, InitEvent);
                if (initialTarget == null)
                {
                    return;
                }
                from = target;
                target = initialTarget;
            }
        }

        private List<QState> PathToTop(QState state)
        {
            var path = new List<QState>();
            for (QState s = state; s != null; s = Parent(s))
            {
                path.Add(s);
            }
            return path;
        }

        private static QState Parent(QState state)
        {
            return state == topState ? null : state(EmptyEvent);
        }

        private void Trigger(QState state, IQEvent qEvent)
        {
            QState saved = sourceState;
            sourceState = state;
            state(qEvent);
            sourceState = saved;
        }

        private static QState Top(IQEvent qEvent)
        {
            return null;
        }
    }
}
