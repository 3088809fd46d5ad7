using System;
using System.Reflection;

namespace PellaTix
{
    static class VersionInfo
    {
        /// <summary>
        /// Name and version of the assembly that declares the type, e.g. "PellaTix 1.0.0.0".
        /// </summary>
        public static string VersionString(Type type)
        {
            AssemblyName name = type.Assembly.GetName();
            return name.Name + " " + name.Version;
        }
    }
}
