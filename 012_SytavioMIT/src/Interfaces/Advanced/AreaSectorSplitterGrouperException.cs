/*
 * Exception for failures while splitting memory areas or grouping them by sector; it only carries
 * a message to MITException.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public class AreaSectorSplitterGrouperException : MITException
    {
        public AreaSectorSplitterGrouperException(string msg) : base(msg) { }
    }
}
