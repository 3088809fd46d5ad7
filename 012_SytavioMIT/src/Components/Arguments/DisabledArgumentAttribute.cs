/*
 * Empty marker attribute that carries no data and, being sealed, cannot be subclassed.
 */
using System;

namespace Sytavio.MIT.Components.Arguments
{
    public sealed class DisabledArgumentAttribute : Attribute
    {
        public DisabledArgumentAttribute()
        {
        }
    }
}
