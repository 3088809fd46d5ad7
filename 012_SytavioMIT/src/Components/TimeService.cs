/*
 * Implements ITimeService by blocking the calling thread with Thread.Sleep.
 */
using System.Threading;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components
{
    internal class TimeService : ITimeService
    {
        public void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
