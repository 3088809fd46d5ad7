/*
 * Marker attribute, allowed only on classes, that carries no data.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultLogger : Attribute { }
}
