/*
 * Finds types in an assembly by the attributes declared on them, which is how algorithm classes
 * are discovered. Collect matches attributes by their full type name. CollectAlgorithms either
 * hands the default mode to Collect with DefaultProgrammingAlgorithm or filters on the mode of
 * each type's last AlgorithmInfo.
 */
using System;
using System.Collections;
using System.Reflection;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System.Linq;

namespace Sytavio.MIT.Components.DynamicLoading
{
    public class TypeCollector : ITypeCollector
    {
        public Type[] Collect(System.Type attribute, Assembly assembly)
        {
            ArrayList result = new ArrayList();
            Type[] types = assembly.GetTypes();
            foreach (Type t in types)
            {
                // Passing false reads only attributes declared on the type itself, not on its base
                // classes. The comparison is by exact full name, so a subclass of the requested
                // attribute does not match.
                object[] attributes = t.GetCustomAttributes(false);
                if (this.AttributeIsContained(attribute.FullName, attributes))
                    result.Add(t);
            }
            return (Type[])result.ToArray(typeof(Type));
        }

        /// <summary>
        /// ProgrammingMode.Default selects the default algorithms; any other mode matches the last
        /// AlgorithmInfo of each type.
        /// </summary>
        public Type[] CollectAlgorithms(ProgrammingMode algoMode, Assembly assembly)
        {
            if (algoMode == ProgrammingMode.Default)
                return this.Collect(typeof(DefaultProgrammingAlgorithm), assembly);
            // Types without AlgorithmInfo give null and are filtered out. When several
            // AlgorithmInfo attributes are present, only the last one returned is compared with
            // the mode.
            var linqres = assembly.GetTypes().Select(t => new { t = t, i = t.GetCustomAttributes(false).OfType<AlgorithmInfo>().LastOrDefault() })
                                             .Where(a => a.i != null && a.i.Mode == algoMode)
                                             .Select(a => a.t);
            return linqres.ToArray();
        }

        public Type[] Collect(Type attribute)
        {
            // Searches the assembly that contains TypeCollector.
            return this.Collect(attribute, Assembly.GetExecutingAssembly());
        }

        private bool AttributeIsContained(string attr_name, object[] attributes)
        {
            foreach (object attr in attributes)
                if (attr.GetType().FullName == attr_name)
                    return true;
            return false;
        }
    }
}
