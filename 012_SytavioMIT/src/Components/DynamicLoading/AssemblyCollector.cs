/*
 * Finds MIT component assemblies by loading the DLLs in a folder. It keeps those in which at least
 * one platform has an algorithm type and a settings type that the matcher pairs. Kept assemblies
 * build up in mit_components across FetchMitComponents calls until Reset clears it.
 * GetSupportedPlatforms lists the platforms declared by the kept assemblies, qualifying a name as
 * "Assembly!Platform" when more than one assembly declares it. GetAlgorithmAndSettings accepts
 * either form to find the algorithm and settings type pair. For every query, the type collector
 * gathers the types again and the type grouper groups them per platform.
 */
#region Using

using System;
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using System.Diagnostics;
using System.Collections;
using System.Runtime.InteropServices;

#endregion


namespace Sytavio.MIT.Components.DynamicLoading
{
    public class AssemblyCollector : IAssemblyCollector
    {

        private readonly ITypeMatcher matcher; 
        private readonly ITypeCollector type_collector; 
        private readonly ITypeGrouper type_grouper; 
        /// <summary>
        /// Null until the first FetchMitComponents call and again after Reset.
        /// GetSupportedPlatforms and GetAlgorithmAndSettings iterate it and throw
        /// NullReferenceException while it is null.
        /// </summary>
        private Assembly[] mit_components; 
       

        public AssemblyCollector(ITypeCollector type_collector,ITypeGrouper type_grouper,ITypeMatcher matcher)
        {
            this.type_collector = type_collector;
            this.type_grouper = type_grouper;
            this.matcher = matcher;
        }


        public void Reset()
        {
            mit_components = null;
        }


        /// <summary>
        /// Only files matching *.dll directly inside dir_path are tried, not subfolders. Non-.NET
        /// files are skipped, and accepted assemblies are appended to any already collected.
        /// </summary>
        public void FetchMitComponents(string dir_path)
        {
            string[] dlls = System.IO.Directory.GetFiles(dir_path, "*.dll");

            foreach (string dll in dlls)
            {
                Assembly attempted_assembly = InstantiateAssembly(dll); 
                if (attempted_assembly != null)
                {
                    FetchMitComponents(attempted_assembly); 
                }
            }
        }


        /// <summary>
        /// Rebuilds the array with the assembly appended when it yields at least one
        /// algorithm/settings pair. An assembly passed twice is added twice, and its platforms then
        /// come out qualified in GetSupportedPlatforms.
        /// </summary>
        public void FetchMitComponents(Assembly assembly)
        {
            ArrayList known_components;
            if (mit_components != null)
            {
                known_components = new ArrayList(mit_components);
            }
            else
            {
                known_components = new ArrayList(); 
            }

            if (GetAnyAlgorithmSettingsPair(assembly) != null)
            {
                known_components.Add(assembly); 
            }

            mit_components = known_components.ToArray(typeof(Assembly)) as Assembly[]; 
        }


        public Assembly[] GetMitComponentsAssemblies()
        {
            return mit_components; 
        }


        /// <summary>
        /// Builds, per platform, the list of kept assemblies that declare it. A platform with one
        /// assembly is returned by plain name. A platform with several is returned once per
        /// assembly as "AssemblyName!Platform", so Pelican in A and B gives "A!Pelican" and
        /// "B!Pelican" and no bare "Pelican". Hashtable ordering leaves the result order undefined.
        /// </summary>
        public string[] GetSupportedPlatforms()
        {
            Hashtable known_platforms = new Hashtable(); 
            foreach (Assembly mit_component in mit_components)
            {
                // Platforms come from both algorithm and settings types, so a platform that has
                // only one of the two is still listed.
                AssemblyMitInfo assembly_mit_info = GetAssemblyMitInfo(mit_component, ProgrammingMode.Default); 

                foreach(string platform in assembly_mit_info.platforms)
                {
                    if (!known_platforms.ContainsKey(platform))
                    {
                        known_platforms[platform] = new ArrayList(); 
                    }

                    (known_platforms[platform] as ArrayList).Add(mit_component); 
                }
            }


            ArrayList result = new ArrayList();

            foreach (object k in known_platforms.Keys)
            {
                string a = k as string;
                ArrayList b = known_platforms[a] as ArrayList;

                Trace.Assert(b.Count > 0); 
                if (b.Count == 1)
                {
                    result.Add(a); 
                }
                else
                {
                    foreach (object o in b)
                    {
                        result.Add((o as Assembly).GetName().Name + "!" + a); 
                    }
                }
            }


            return result.ToArray(typeof(string)) as string []; 
        }


        /// <summary>
        /// The name is checked case-insensitively against GetSupportedPlatforms, so a bare name
        /// shared by several assemblies returns null and must be given qualified. A qualified name
        /// searches only that assembly. Otherwise the kept assemblies are tried in order, and the
        /// first non-null match wins.
        /// </summary>
        public TypePair GetAlgorithmAndSettings(string platform, ProgrammingMode mode=ProgrammingMode.Default)
        {
            var all_platforms = new System.Collections.Specialized.StringCollection();
            all_platforms.AddRange(GetSupportedPlatforms()); 

            if (!IsPlatformContained(platform, all_platforms))
            {
                return null; 
            }


            // For example, "MyLib!Pelican" gives assembly "MyLib" and platform "Pelican", while
            // "Pelican" gives an empty assembly name and "Pelican".
            string required_assembly_name = ExtractAssemblyName(platform);
            string platform_name_without_assembly = ExtractPlatformName(platform);

            Assembly[] components;

            if (required_assembly_name.Length > 0)
            {
                components = new Assembly[] { GetMitComponentByName(required_assembly_name) }; 
            }
            else
            {
                components = mit_components; 
            }

            TypePair result = null;

            foreach (Assembly mit_component in components)
            {
                AssemblyMitInfo assembly_mit_info = GetAssemblyMitInfo(mit_component, mode);

                result = matcher.Match(platform_name_without_assembly, assembly_mit_info.sett_by_platform, assembly_mit_info.algo_by_platform, ProgrammingMode.Default);
                if (result != null)
                {
                    break; // At the first match, both the Supported Algorithm types and Settings types are obtained.
                }
            }

            return result;
        }


        static private bool IsPlatformContained(string platform, System.Collections.Specialized.StringCollection all_platforms)
        {
            foreach (string a in all_platforms)
            {
                // Compares upper-cased copies, so "pelican" matches "Pelican".
                if (a.ToUpper() == platform.ToUpper())  
                {
                    return true; 
                }
            }

            return false; 
        }


        /// <summary>
        /// Returns null instead of throwing for files that are not .NET assemblies. Any other load
        /// failure propagates.
        /// </summary>
        private Assembly InstantiateAssembly(string file_name)
        {
            Assembly attempted_assembly = null;
            try
            {
                attempted_assembly = Assembly.LoadFile(file_name);
            }
            catch (System.BadImageFormatException ex) // when the dll assembly is not a valid dotnet Assembly!
            {
                //
                //A file that is not a .net MIT component
                //is accepted and skipped, since an entire
                //folder is looked into.
                //
                //verify the exception is one of the well-known: 
                //COR_E_BADIMAGEFORMAT or COR_E_ASSEMBLYEXPECTED
                const long COR_E_BADIMAGEFORMAT = ((long) 0x8007000B);
                const long COR_E_ASSEMBLYEXPECTED = ((long)0x80131018);
                // GetHRForException returns a signed int, and widening to long sign-extends
                // 0x8007000B to a negative value. Masking with 0xFFFFFFFF restores the unsigned
                // 32-bit HRESULT that the constants hold.
                long hrForException = Marshal.GetHRForException(ex);
                hrForException &= 0xFFFFFFFF;
                if (hrForException != COR_E_ASSEMBLYEXPECTED &&
                    hrForException != COR_E_BADIMAGEFORMAT)
                {
                    throw; // if the exception is NOT one of them: give up.
                }
            }

            return attempted_assembly;
        }


        /// <summary>
        /// Unions the Platform names across all the given groupings. Using the names as Hashtable
        /// keys drops duplicates, and the order of the result is undefined.
        /// </summary>
        private string [] GetPlatforms(params PlatformTypes [][] ptypes)
        {
            Hashtable all_ptypes = new Hashtable();
            foreach(PlatformTypes [] ptype in ptypes)
            {
                foreach(PlatformTypes a_ptype in ptype)
                {
                    all_ptypes[a_ptype.Platform] = true; 
                }
            }

            ArrayList list = new ArrayList();
            foreach (object a in all_ptypes.Keys)
            {
                list.Add(a); 
            }
            return list.ToArray(typeof(string)) as string[];
        }


        /// <summary>
        /// Acts as the acceptance test for an assembly: a non-null result means at least one of its
        /// platforms has a matching algorithm and settings pair.
        /// </summary>
        private TypePair GetAnyAlgorithmSettingsPair(Assembly mit_component_assembly)
        {
            TypePair result = null;

            AssemblyMitInfo amf = GetAssemblyMitInfo(mit_component_assembly, ProgrammingMode.Default);

            foreach (string platform in amf.platforms)
            {
                result = matcher.Match(platform, amf.sett_by_platform, amf.algo_by_platform, ProgrammingMode.Default);
                if (result != null)
                {
                    break; // At the first match, both the Supported Algorithm types and Settings types are obtained.
                }
            }

            return result; 
        }


        /// <summary>
        /// Algorithms are filtered by mode, while settings are collected against
        /// typeof(DefaultSettings) whatever the mode.
        /// </summary>
        private AssemblyMitInfo GetAssemblyMitInfo(Assembly mit_component_assembly, ProgrammingMode mode)
        {
            AssemblyMitInfo assm_inf = new AssemblyMitInfo();

            assm_inf.algo_by_platform = GetAlgorithmsByPlatform(mit_component_assembly, mode);
            assm_inf.sett_by_platform = GetSettingsByPlatform(mit_component_assembly);
            assm_inf.platforms = GetPlatforms(assm_inf.algo_by_platform, assm_inf.sett_by_platform);

            return assm_inf;
        }


        private PlatformTypes[] GetAlgorithmsByPlatform(Assembly mit_component_assembly, ProgrammingMode mode)
        {
            return type_grouper.Group(type_collector.CollectAlgorithms(mode, mit_component_assembly));
        }


        private PlatformTypes[] GetSettingsByPlatform(Assembly mit_component_assembly)
        {
            return type_grouper.Group(type_collector.Collect(typeof(DefaultSettings), mit_component_assembly));
        }


        private Assembly GetMitComponentByName(string name)
        {
            foreach (Assembly c in mit_components)
            {
                if (c.GetName().Name == name)
                {
                    return c; 
                }
            }

            return null;
        }


        private string ExtractAssemblyName(string full_platform_name)
        {
            // A name containing two or more '!' splits into three or more tokens and is treated as
            // unqualified by both extract methods.
            string[] tokens = full_platform_name.Split('!');

            if (tokens.Length == 2)
            {
                return tokens[0]; 
            }

            // else: 
            return string.Empty; 
        }


        private string ExtractPlatformName(string full_platform_name)
        {
            string[] tokens = full_platform_name.Split('!');
            if (tokens.Length == 2)
            {
                return tokens[1];
            }

            // else 
            return full_platform_name;
        }
    }


    // Holds information relative to a MIT component assebmly 
    internal class AssemblyMitInfo
    {
        /// <summary>
        /// Holds the per-platform algorithm and settings type groups for one assembly, and the
        /// union of their platform names.
        /// </summary>
        public PlatformTypes[] algo_by_platform;
        public PlatformTypes[] sett_by_platform;
        public string[] platforms;
    }
}
