/*
 * Marker attribute with no data, applicable only to classes.
 */
using System;

namespace Sytavio.MIT.Interfaces.Utilities
{
  [AttributeUsage(AttributeTargets.Class)]
  public class Command : System.Attribute
  {
    public Command()
    {
       
    }
  }
}
