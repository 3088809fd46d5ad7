using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Raised by the host interface given to the plug-ins, for example for a reference that the
    /// service data does not hold.
    /// </summary>
    public class HostInterfaceException : Exception
    {
        public HostInterfaceException(string message)
            : base(message)
        {
        }
    }
}
