/*
 * Answers which platforms exist and which programming modes each supports, building that
 * information once from the assembly collector and caching it. The cache is filled lazily on first
 * access. For each platform, every mode except Default is probed for an algorithm/settings pair,
 * and the modes that have one are recorded. Among those, exactly one mode's algorithm class must
 * be marked DefaultProgrammingAlgorithm. Lookups by name, or by a settings object's Platform
 * attribute, then read from the cache.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    internal class PlatformInfoRetriever : IPlatformInfoRetriever
    {
        public PlatformInfoRetriever(ILogger logger, Components.DynamicLoading.IAssemblyCollector assemblyCollector)
        {
            Logger = logger;
            Collector = assemblyCollector;
        }

        private ILogger Logger
        {
            get;
            set;
        }

        private Components.DynamicLoading.IAssemblyCollector Collector
        {
            get;
            set;
        }

        private IEnumerable<PlatformInfo> PlatformsInfoCache
        {
            get
            {
                if (_platformsInfoCache == null)
                {
                    // The field is set to an empty list before the build and replaced only at its
                    // end, so if the build throws, later calls see an empty list and do not retry.
                    _platformsInfoCache = new List<PlatformInfo>();
                    CreateInformationCache();
                }

                return _platformsInfoCache;
            }
        }

        public String[] RetrievePlatforms()
        {
            return PlatformsInfoCache.Select(i => i.Name).ToArray();
        }

        public PlatformInfo RetrieveInfo(String platform)
        {
            // With duplicate names the last entry wins; an unknown name yields null.
            return (from i in PlatformsInfoCache where i.Name == platform select i).LastOrDefault();
        }

        public PlatformInfo RetrieveInfo(ISettings settings)
        {
            Attribute[] attributes = Attribute.GetCustomAttributes(settings.GetType(), true);

            // Uses the first Platform attribute returned, inherited ones included, and throws if
            // the type has none.
            foreach (Platform platform in attributes.OfType<Platform>())
            {
                string platformName = platform.Name;
                return RetrieveInfo(platformName);
            }

            throw new MITException("Impossible to get the platform name for type {0}", settings.GetType());
        }

        private void CreateInformationCache()
        {
            List<PlatformInfo> info = new List<PlatformInfo>();
            String[] platforms = Collector.GetSupportedPlatforms();

            // Default is excluded so it is never probed as a supported mode.
            var algorithmSupportedModes = ((ProgrammingMode[])Enum.GetValues(typeof(ProgrammingMode))).Except(new ProgrammingMode[] { ProgrammingMode.Default });

            foreach (var platform in platforms)
            {
                var localSupportedModes = new List<ProgrammingMode>();
                var localDefaultModes = new List<ProgrammingMode>();

                if (algorithmSupportedModes != null)
                {
                    foreach (ProgrammingMode mode in algorithmSupportedModes)
                    {
                        var typePair = Collector.GetAlgorithmAndSettings(platform, mode);
                        if (typePair != null)
                        {
                            localSupportedModes.Add(mode);
                            // A mode counts as default when its algorithm type, inherited
                            // attributes included, carries DefaultProgrammingAlgorithm.
                            if (typePair.algo_type.GetCustomAttributes(true).OfType<DefaultProgrammingAlgorithm>().Any())
                            {
                                localDefaultModes.Add(mode);
                            }
                        }
                    }
                }

                // Exactly one default mode is required; zero or several stop the whole cache build
                // with an MITException naming the platform.
                switch (localDefaultModes.Count)
                {
                    case 1:
                        info.Add(new PlatformInfo() { Name = platform, SupportedModes = localSupportedModes.ToArray(), DefaultMode = localDefaultModes.First() });
                        break;
                    case 0 :
                        throw new MITException("No class is marked as default programming algorithm for platform {0}.", platform); 
                    default :
                        throw new MITException("Multiple classes are marked as default programming algorithm for platform {0}.", platform); 
                }
            }

            _platformsInfoCache = info;
        }

        private IEnumerable<PlatformInfo> _platformsInfoCache = null;
    }
}
