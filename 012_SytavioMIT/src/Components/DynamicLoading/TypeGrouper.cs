/*
 * Groups types by the platform name in their Platform attribute, falling back to "Prometeo" when a
 * type has none. Group first hashes the types into one list per platform name, then turns each
 * entry into a PlatformTypes holding the name and its types. Types keep their input order within a
 * group. The order of the groups follows Hashtable enumeration and is not defined.
 */
using System;
using System.Collections;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.DynamicLoading
{
	public class TypeGrouper : ITypeGrouper
	{
        public PlatformTypes[] Group (Type[] types)
        {
            Hashtable hash_list = HashTypesByPlatform (types);
            return CreatePlatformTypesGroups (hash_list);
        }

        private Hashtable HashTypesByPlatform (Type[] types)
        {
            Hashtable hash_list = new Hashtable ();

            // For example, A and C tagged "X" plus an untagged B give the groups X: [A, C] and
            // Prometeo: [B].
            foreach (Type type in types)
            {
                string platform = GetPlatform (type);

                if (!hash_list.ContainsKey (platform))
                {
                    hash_list [platform] = new ArrayList ();
                }

                ArrayList list = hash_list[platform] as ArrayList;
                list.Add (type);
            }

            return hash_list;
        }

        private PlatformTypes[] CreatePlatformTypesGroups (Hashtable hash_list)
        {
            ArrayList platform_types_list = new ArrayList ();

            foreach (object key in hash_list.Keys)
            {
                PlatformTypes platform_types = new PlatformTypes ();
                platform_types.Platform = key as string;
                platform_types.Types = (hash_list [key] as ArrayList).ToArray (typeof(Type)) as Type[];
                
                platform_types_list.Add (platform_types);
            }

            return platform_types_list.ToArray (typeof(PlatformTypes)) as PlatformTypes[];
        }

        private string GetPlatform (Type type)
        {
            string platform = "Prometeo";

            // Only attributes declared on the type itself are examined, so a subclass without its
            // own Platform attribute lands in the default group.
            object attribute = GetAttributeWithName (type, typeof(Platform));
            if (attribute != null)
            {
                Type my_type = attribute.GetType ();
                // The attribute's Name property is read through reflection rather than by casting
                // to Platform.
                System.Reflection.PropertyInfo info = my_type.GetProperty ("Name");
                
                platform = info.GetValue (attribute, null) as string;
            }

            return platform;
        }

        private object GetAttributeWithName (Type type, Type atribute_type_to_search)
        {
            object found = null;

            foreach (object attribute in type.GetCustomAttributes (false))
            {
                // Matching uses only the simple class name, so an attribute named Platform from
                // any namespace counts; Trace.Assert reports a type carrying more than one.
                if (attribute.GetType ().Name == atribute_type_to_search.Name)
                {
                    System.Diagnostics.Trace.Assert (found == null);
                    found = attribute;
                }
            }

            return found;
        }
	}
}
