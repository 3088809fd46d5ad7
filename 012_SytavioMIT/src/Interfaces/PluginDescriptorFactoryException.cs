/*
 * Exception type for plugin descriptor factory failures, carrying only a message for MITException.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces
{
  public class PluginDescriptorFactoryException : MITException
  {
    public PluginDescriptorFactoryException(string msg) : base(msg) { }
  }

}
