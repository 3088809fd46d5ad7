/*
 * Finds types marked with a given attribute, optionally within one assembly, and the algorithm
 * types for a programming mode.
 */
namespace Sytavio.MIT.Components.DynamicLoading
{
    using System;
    using System.Reflection;
    using Sytavio.MIT.Interfaces.Utilities;

    public interface ITypeCollector
    {
        Type[] Collect(Type attribute);
        Type[] Collect(Type attribute, Assembly assembly);
        Type[] CollectAlgorithms(ProgrammingMode algoMode, Assembly assembly);
    }
}
