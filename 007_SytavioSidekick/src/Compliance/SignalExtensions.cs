/*
 * Extension helpers convert between the Signal enum and its integer value, and wrap a signal in a
 * QEvent or in an Events that carries extra Info. CoreException builds its message with
 * string.Format.
 */
using System;
using qf4net;
using Sytavio.Sidekick.Diagnostics;

namespace Sytavio.Sidekick.Compliance
{
    static class SignalExtensions
    { 
        public static int I(this Signal signal)
        {
            return (int)signal;
        }

        public static Signal Signal(this int signal_int)
        {
            return (Signal)signal_int;
        }

        public static IQEvent Event(this Signal signal)
        {
            return new QEvent(signal.I());
        }

        /// <summary>
        /// Info is set by the object initializer after the constructor has run.
        /// </summary>
        public static Events SkEvent(this Signal signal, object info)
        {
            return new Events(signal.I()) { Info = info };
        }
    }

    public class CoreException : ApplicationException
    {
        public CoreException(string format_str, params object[] parameters) :
                base(string.Format(format_str, parameters))
    {
    }
    }
}
