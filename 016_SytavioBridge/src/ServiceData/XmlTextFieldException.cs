/*
 * Exception type that wraps an inner exception; only code in the same assembly can construct it.
 */
using System;

namespace Sytavio.Bridge.ServiceData
{
    public class XmlTextFieldException : Exception
    {
        internal XmlTextFieldException(string message, Exception innerException)
            : base(message, innerException)
        { 
        }
    }
}
