using System;
using System.Collections.Generic;
using System.Linq;

using Sytavio.MIT;
using Sytavio.Bridge.Protocols;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.Bridge.Utilities
{
    /// <summary>
    /// Class containing general information about the bridge DLL
    /// </summary>
    public static class Info
    {
        /// <summary>
        /// Asserts whether the clients supplied setting are supported
        /// </summary>
        /// <param name="algorithmName">The name of the platform or "ProductLine.Platform", where ProductLine is the name of a <see cref="Sytavio.MIT.Interfaces.Utilities.ProductLine"/> value</param>
        public static bool HasMatchingSettings(string algorithmName)
        {
            bool result = false;
            // Names are compared upper-cased, because the cache stores platform names in upper
            // case.
            string normalizedName = algorithmName.ToUpperInvariant();

            // HACK until MIT is prepared for full 4.30 only
            if (normalizedName != "PROMETEO_2" && normalizedName != "P10")
            {

                SetupAlgoNamesCache();
                // The name "Line.Platform" yields a descriptor. A plain platform name, or an
                // unknown product line, gives null and falls back to a search across all lines.
                AlgoDescriptor descriptor = GetAlgorithmDescriptor(algorithmName);
           
                if (descriptor == null)
                {
                    // resolve by platform name
                    if (AlgoNames.Any(i => i.Value.Contains(normalizedName)))
                    {
                        result = true;
                    }
                }
                else
                {
                    // resolve by product line and platform name
                    var namesForProdLine = AlgoNames[descriptor.ProductLine];
                    // Both sides are upper-cased, so "EmbeddedEngineer_2.prometeo_2" matches the
                    // retro-compatibility entry "PROMETEO_2".
                    if (namesForProdLine.Any(i => i.ToUpperInvariant() == descriptor.Platform.ToUpperInvariant()))
                    {
                        result = true;
                    }
                }
            }

            return result;

        }


        /// <summary>
        /// Determines whether the specified algorithm name is supported.
        /// </summary>
        public static bool IsSupportedAlgorithm(ProductLine pline, string algorithmName)
        {
            AlgoDescriptor descriptor = GetAlgorithmDescriptor(pline, algorithmName);
            // An encoded product line that differs from pline makes the result false, even if that
            // platform exists under the encoded line.
            return pline == descriptor.ProductLine && GetAlgorithmNames(descriptor.ProductLine).Contains(descriptor.Platform.ToUpperInvariant());
        }

        /// <summary>
        /// Gets the descriptor either from encoded algorithm name or from product line.
        /// Sets product line and platform name which ever is not known.
        /// </summary>
        private static AlgoDescriptor GetAlgorithmDescriptor(ProductLine pline, string algorithmName)
        {
            // When the name is not in "Line.Platform" form, the whole name is used as the platform
            // under the given product line.
            AlgoDescriptor d = GetAlgorithmDescriptor(algorithmName) ?? new AlgoDescriptor() { ProductLine = pline, Platform = algorithmName };
            return d;
        }

        /// <summary>
        /// Gets the descriptor from encoded algorithm name
        /// </summary>
        private static AlgoDescriptor GetAlgorithmDescriptor(string algorithmName)
        {
            AlgoDescriptor d = null;
            string[] splitted = algorithmName.Split(new char[] { '.' });
            // Only exactly one dot is accepted. "A.B.C" or a name without a dot gives null.
            if (splitted.Length == 2)
            {
                try
                {
                    string platform = splitted[1];
                    // Parsing is case-insensitive. An unknown line name throws and is swallowed,
                    // which leaves d null.
                    ProductLine line = (ProductLine)Enum.Parse(typeof(ProductLine), splitted[0], true);
                    d = new AlgoDescriptor() { ProductLine = line, Platform = platform };
                }
                catch
                {
                    // ignore
                }
            }
            return d;
        }

        /// <summary>
        /// Gets the cached algorithm names.
        /// Queries MIT if cache is not filled.
        /// </summary>
        private static List<string> GetAlgorithmNames(ProductLine prodLine)
        {
            SetupAlgoNamesCache();
            var result = AlgoNames[prodLine];
            return result;
        }


        private static void SetupAlgoNamesCache()
        {
            // The cache is filled once per process. It is not locked, so concurrent first calls
            // may each build it.
            if (AlgoNames == null)
            {
                AlgoNames = new Dictionary<ProductLine, List<string>>();

                // initialize dictionary with empty list for each product line
                foreach (ProductLine line in Enum.GetValues(typeof(ProductLine)))
                {
                    // Every enum value gets a list first, so indexing AlgoNames by any ProductLine
                    // never throws a missing-key exception.
                    AlgoNames[line] = new List<string>();
                }

                // resolve Algo names for each platform
                IPlatformInfoRetriever platformRetriever = ObjectFactory.Instance().Instantiate<IPlatformInfoRetriever>();
                string[] platforms = platformRetriever.RetrievePlatforms();
                foreach (string platform in platforms)
                {
                    ISettings mitSettings = ObjectFactory.Instance().InstantiateSettings(platform);
                    foreach (ProductLine line in mitSettings.General_Information.ProductLines)
                    {
                        // A platform listed under several product lines is added to each of their
                        // lists.
                        AlgoNames[line].Add(platform.ToUpperInvariant());
                    }
                }
                AddAlgorithmNamesForRetroCompatibility(AlgoNames);

            }
        }

        /// <summary>
        /// Adding certain names in order to support eg. PROMETEO_2
        /// </summary>
        private static void AddAlgorithmNamesForRetroCompatibility(Dictionary<ProductLine, List<string>> algoNames)
        {
            // This is appended after the platform discovery, so it is present even when no
            // retrieved platform supplies it.
            algoNames[ProductLine.FabricCare].Add("PROMETEO_2");
        }

        /// <summary>
        /// Infers the MIT platform from an algorithm name
        /// </summary>
        /// <param name="productLine">Product line used when the algorithm name does not encode one</param>
        /// <param name="algorithmName">Must either be the name of a platform or "ProductLine.Platform", where ProductLine is the name of a <see cref="Sytavio.MIT.Interfaces.Utilities.ProductLine"/> value</param>
        public static string GetMitPlatform(ProductLine productLine, string algorithmName)
        {
            if (!IsSupportedAlgorithm(productLine, algorithmName))
            {
                return null;
            }

            // A supported name resolves to the same descriptor as in the check, so only the
            // platform part is returned, for example "EmbeddedEngineer_2.X" gives "X".
            return GetAlgorithmDescriptor(productLine, algorithmName).Platform;
        }

        private class AlgoDescriptor
        {
            public ProductLine ProductLine { get; set; }
            public string Platform { get; set; }
        }

        /// <summary>
        /// ProductLine is the key, list of platform names is the value.
        /// </summary>
        private static Dictionary<ProductLine, List<string>> AlgoNames { get; set; }

    }
}
