/*
 * Exception that carries only a message, for errors raised by the object factories.
 */
using System;

namespace Sytavio.MIT.Components.Factories
{
    internal class ObjectFactoryException : Exception
    {
        public ObjectFactoryException(string msg) : base(msg)
        {
        }
    }
}
