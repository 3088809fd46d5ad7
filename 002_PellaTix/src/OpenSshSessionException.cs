/*
 * Exception for SSH session failures. The format overloads build the message with string.Format.
 */
using System;
using System.Runtime.Serialization;

namespace PellaTix
{
    [Serializable()]
    class OpenSshSessionException : Exception
    {
        public OpenSshSessionException() : base()
        {
        }

        public OpenSshSessionException(string message) : base(message)
        {
        }

        /// <summary>
        /// string.Format throws FormatException when a placeholder has no matching argument, and
        /// that exception then surfaces instead of this one.
        /// </summary>
        public OpenSshSessionException(string format, params object[] args)
            : base(string.Format(format, args))
        {
        }

        public OpenSshSessionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The inner exception comes before the params arguments, because params must be last.
        /// </summary>
        public OpenSshSessionException(string format, Exception innerException, params object[] args)
                : base(string.Format(format, args), innerException)
        {
        }

        protected OpenSshSessionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
