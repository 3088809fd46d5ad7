/*
 * Contract for gathering MIT component assemblies from a directory or an assembly, listing their
 * platforms, and resolving a platform and mode to a type pair.
 */
namespace Sytavio.MIT.Components.DynamicLoading
{
    using System.Reflection;
    using Sytavio.MIT.Interfaces.Utilities;

    public interface IAssemblyCollector
    {
        void FetchMitComponents(string dir_path);
        void FetchMitComponents(Assembly assembly);
        void Reset();
        Assembly[] GetMitComponentsAssemblies();
        string[] GetSupportedPlatforms();
        TypePair GetAlgorithmAndSettings(string platform, ProgrammingMode mode = ProgrammingMode.Default);
    }
}
