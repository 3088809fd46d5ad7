/*
 * Reads and extracts resources embedded in an assembly's manifest. The string reader builds the
 * full name through FormatResourceName. The byte reader and the extract methods use the name
 * exactly as given. The one-argument overloads look in the calling assembly, while extraction
 * always reads from the assembly that contains this helper.
 */
using System;
using System.Collections.Generic;

namespace PellaTix.Utilities
{
    using System;
    using System.IO;
    using System.Reflection;

    static class ResourceHelper
    {
        /// <summary>
        ///   Reads an embedded resource as a string.
        /// </summary>
        public static string GetEmbeddedResource(string resourceName)
        {
            // Passes the assembly that called this method, so the resource is looked up there
            // rather than in this helper's assembly.
            return GetEmbeddedResource(resourceName, Assembly.GetCallingAssembly());
        }
        /// <summary>
        /// read an embedded resource as a byte array
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        public static byte[] GetEmbeddedResourceAsBytes(string resourceName)
        {
            return GetEmbeddedResourceAsBytes(resourceName, Assembly.GetCallingAssembly());
        }

        /// <summary>
        ///   Reads an embedded resource as a string.
        /// </summary>
        public static string GetEmbeddedResource(string resourceName, Assembly assembly)
        {
            // Example: in an assembly named App, "Data Files/a b.txt" becomes
            // "App.Data_Files.a_b.txt".
            resourceName = FormatResourceName(assembly, resourceName);
            using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                // A name that matches no resource yields null rather than an exception.
                if (resourceStream == null)
                    return null;

                using (StreamReader reader = new StreamReader(resourceStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public static void ExtractEmbeddedResource(string outputDir, string resourceLocation, List<string> files)
        {
            foreach (var f in files)
            {
                // Extracts each listed file in turn, all under the same resource location.
                ExtractEmbeddedResource(outputDir, resourceLocation, f);
            }
        }

        public static void ExtractEmbeddedResource(string outputDir, string resourceLocation, string file)
        {
            // The manifest name is resourceLocation, then a dot, then file. The output keeps only
            // the bare file name inside outputDir.
            using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceLocation + "." + file))
            {
                // FileMode.Create replaces any existing file with the same name.
                using (System.IO.FileStream fileStream = new System.IO.FileStream(System.IO.Path.Combine(outputDir, file), System.IO.FileMode.Create))
                {
                    // Copies one byte per iteration for the full stream length.
                    for (int i = 0; i < stream.Length; i++)
                        fileStream.WriteByte((byte)stream.ReadByte());
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads an embedded resource as a series of bytes.
        /// </summary>
        public static byte[] GetEmbeddedResourceAsBytes(string resourceName, Assembly assembly)
        {
            using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                // Sizes the buffer from the stream length and fills it with a single Read call.
                byte[] ba = new byte[resourceStream.Length];
                resourceStream.Read(ba, 0, ba.Length);
                return ba;
            }
        }
        /// <summary>
        /// format the resource name to: no spaces, with dots of forward-backward-slashes
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        private static string FormatResourceName(Assembly assembly, string resourceName)
        {
            return assembly.GetName().Name + "." + resourceName.Replace(" ", "_").Replace("\\", ".").Replace("/", ".");
        }
    }
}
