/*
 * Creates an instance of a type, passing the given constructor arguments.
 */
namespace Sytavio.MIT.Components.DynamicLoading
{
    using System;

    public interface ITypeInstantiator
    {
        object Instantiate(Type type, params object[] ctor_parameters);
    }
}
