/*
 * Marker attribute, allowed only on classes, that flags a platform's default settings type.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultSettings : Attribute { }
}
