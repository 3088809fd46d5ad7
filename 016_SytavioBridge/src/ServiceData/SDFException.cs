/*
 * An application exception carrying a message and the exception that caused it, both passed
 * unchanged to the base constructor.
 */
namespace Sytavio.Bridge.ServiceData
{
    using System;
    using Sytavio.RENBETIX.Macs;
    using Sytavio.Bridge.Utilities;
    using Sytavio.Bridge.Devices;

    public class SDFException : ApplicationException
    {
        public SDFException(string msg, Exception exc)
            : base(msg, exc)
        {
        }
    }
}
