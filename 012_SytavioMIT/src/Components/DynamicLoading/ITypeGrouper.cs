/*
 * Groups a flat list of types into sets of types per platform.
 */
namespace Sytavio.MIT.Components.DynamicLoading
{
    using System;

    public interface ITypeGrouper
    {
        PlatformTypes[] Group(Type[] types);
    }
}
