/*
 * Exception carrying only a message, derived from ApplicationException.
 */
using System;

namespace Sytavio.SRecord
{
    public class SRecordException : ApplicationException
    {
        public SRecordException(string message)
            : base(message)
        {
        }
    }
}
