/*
 * Picks the settings type and the algorithm type registered for one platform, and returns null
 * unless the match is unambiguous.
 */
namespace Sytavio.MIT.Components.DynamicLoading
{
    using Sytavio.MIT.Interfaces;
    using Sytavio.MIT.Interfaces.Utilities;
    using System.Collections.Generic;
    using System.Collections;

    public class TypeMatcher : ITypeMatcher
    {
        /// <summary>
        /// Both lists must hold exactly one entry for the platform, and that entry must carry
        /// exactly one type. For example, two settings entries for the platform, or one entry
        /// listing two types, give null rather than a guess.
        /// </summary>
        public TypePair Match (string platform, PlatformTypes[] settTypes, 
            PlatformTypes[] algoTypes,
            ProgrammingMode mode = ProgrammingMode.Default)
        {
            PlatformTypes[] select_settTypes = FilterPTypesByPlatform(settTypes, platform);
            PlatformTypes[] select_algoTypes = FilterPTypesByPlatform(algoTypes, platform);
            
            if (select_settTypes.Length != 1 || select_algoTypes.Length != 1)
            {
                return null;
            }

            PlatformTypes s_pt = select_settTypes[0];
            PlatformTypes a_pt = select_algoTypes[0];

            if (s_pt.Types.Length != 1 || a_pt.Types.Length != 1) 
            {
                return null;
            }

            TypePair ret_val = new TypePair() 
            {
                algo_type = a_pt.Types[0],
                sett_type = s_pt.Types[0]
            };

            return ret_val;
        }

        private PlatformTypes[] FilterPTypesByPlatform (IEnumerable<PlatformTypes> ptypes, string platform)
        {
            ArrayList ret_val = new ArrayList();

            foreach (PlatformTypes item in ptypes)
            {
                // Compares upper-cased names, so "edr14n20" matches "EDR14N20".
                if(item.Platform.ToUpper() == platform.ToUpper())
                {
                    ret_val.Add(item);
                }
            }

            // Returns an empty array, not null, when nothing matches; Match turns that into a null
            // result through its length check.
            return ret_val.ToArray(typeof(PlatformTypes)) as PlatformTypes[];
        }
    }
}
