using System.IO;
using System.Reflection;

namespace Sytavio.SidekickPC.ActivationProcessors
{
    internal static class Utility
    {
        /// <summary>
        /// Writes the embedded resource with the given manifest name to a file, overwriting it.
        /// </summary>
        public static void ExtractResourceStream(string resource, string file)
        {
            using (Stream input = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
            using (Stream output = File.Create(file))
            {
                input.CopyTo(output);
            }
        }
    }
}
