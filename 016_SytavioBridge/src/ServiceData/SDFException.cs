namespace Sytavio.Bridge.ServiceData
{
    using System;
    using MacsDotNet;
    using Sytavio.Bridge.DataProvider;
    using Sytavio.Bridge.Utilities;
    using Sytavio.Bridge.Manipulation;
    using Sytavio.Bridge.Devices;
    using Sytavio.Bridge.Constants;

    /// <summary>
    /// Carries a message together with the exception that caused it, so the original failure is
    /// kept.
    /// </summary>
    public class SDFException : ApplicationException
    {
        public SDFException(string msg, Exception exc)
            : base(msg, exc)
        {
        }
    }
}
