using qf4net;

namespace Sytavio.Sidekick.Compliance
{
	/// <summary>
	/// Adds a queue to QHsm so events posted while handling one are dispatched after it, not inside
	/// it.
	/// </summary>
	public abstract class QHsmWithDoubleQueue : QHsm
	{
		private LinkedEventList m_EventQueue;		// LinkedEventList to post events to
		private bool isDispatching;					// true when Q dispatching executing

		#region constructor

		public QHsmWithDoubleQueue()
		{
			m_EventQueue = new LinkedEventList();
		}
		#endregion

		#region new Post functions

		// Add event to tail of event list
		protected void PostFIFO(IQEvent qEvent)
		{
			m_EventQueue.InsertNewTail(qEvent);
		}

		//Add event to head of event list
		protected void PostLifo(IQEvent qEvent)
		{
			// A head insert makes this event the next one dispatched, ahead of those already
			// queued.
			m_EventQueue.InsertNewHead(qEvent);
		}
		#endregion


		#region Q dispatching function

		/// <summary>
		/// Dispatch events from the Q, until nothing in the Q
		/// </summary>
		protected void DispatchQ()
		{
			//the dispatcher is not reentrant, so if we are already dispatching, we should 
			//just return.
			if(isDispatching)
			{
				// A nested call returns at once; the event it queued is still handled by the outer
				// loop, which runs until the queue is empty.
				return;
			}
			isDispatching=true;
			try
			{
				// * While event posted (not empty list)
				while (m_EventQueue.Count>0){
					// Get event from front of list
					// Remove event from list
					// Dispatch event
					base.Dispatch((QEvent)m_EventQueue.RemoveHeadEvent());
				}
			}
			finally
			{
				// The flag is cleared even if a handler throws, so later DispatchQ calls still
				// dispatch.
				isDispatching = false;
			}
		}


		/// <summary>
		/// Dispatch events from the Q, until nothing in the Q
		/// </summary>
		public void DispatchQ(IQEvent qEvent)
		{
			// The event goes to the tail, so events already queued are handled first.
			m_EventQueue.InsertNewTail(qEvent);
			DispatchQ();
		}


		#endregion
	}
}
