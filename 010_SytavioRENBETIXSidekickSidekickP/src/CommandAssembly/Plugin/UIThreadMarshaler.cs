using System;
using System.Windows.Forms;


namespace Sytavio.RENBETIX.Sidekick.SidekickPC.CommandAssembly.Plugin
{
    class UIThreadMarshaler
    {
        private Control m_control = null;

        public UIThreadMarshaler(Control control)
        {
            m_control = control;
        }

        /// <summary>
        /// Execute has the same signature as the Delegate.DynamicInvoke.  It meant to recreate that functionality in a thread safe manner.
        /// </summary>
        /// <param name="code">The function to call across threads</param>
        /// <param name="args">The argument list of the method, or null if it has 0 arguments</param>
        /// <returns>void, since we can't recreate a generic return value in a thread-safe way</returns>
        public void Execute(Delegate code, params object[] args)
        {
            // Without a handle the control cannot marshal calls, so the delegate is skipped rather
            // than run on the wrong thread.
            if (m_control.IsHandleCreated)
            {
                ExecuteWithoutHandle(code, args);
            }
        }

        /// <summary>
        /// ExecuteWithoutHandle has the same signature as the Delegate.DynamicInvoke.  It meant to recreate that functionality in a thread safe manner.
        /// Use this function for when you HAVE checked the handle of the control already.
        /// </summary>
        /// <param name="code">The function to call across threads</param>
        /// <param name="args">The argument list of the method, or null if it has 0 arguments</param>
        /// <returns>void, since we can't recreate a generic return value in a thread-safe way</returns>
        public void ExecuteWithoutHandle(Delegate code, params object[] args)
        {
            // InvokeRequired is false on the UI thread and also when no handle exists; either way
            // the delegate runs on the calling thread via DynamicInvoke, which wraps exceptions in
            // TargetInvocationException.
            if (m_control.InvokeRequired)
            {
                // Blocks until the UI thread has run the delegate.
                m_control.Invoke(code, args);
            }
            else code.DynamicInvoke(args);
        }
    }
}
