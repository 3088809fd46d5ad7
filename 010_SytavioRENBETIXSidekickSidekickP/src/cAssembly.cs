using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Runs a command assembly stored in the database (table Command: Assembly, Hash,
    /// AssemblyFileName). The assembly runs only when its hash matches the stored one; it is
    /// loaded once per session and kept in Program.plugin_registry under that hash. In SDF debug mode a
    /// file of the DLL load folder may run instead (see VerifyAndRun).
    /// </summary>
    public class cAssembly
    {
        public IHostInterface.TestResult VerifyAndRun(byte[] assembly, byte[] hash, string assemblyFileName, double parameterValue)
        {
            // SDF debug mode: a file named like the command's assembly in the DLL load folder (the one the
            // title bar names) runs instead of the stored bytes. The stored hash belongs to the stored bytes,
            // so no hash check applies to this file; its own SHA-1 only keys it in the plug-in registry.
            string folder = ApplicationSettings.SDFDebug ? ApplicationSettings.DllDebugFolder : null;
            if (Directory.Exists(folder) && File.Exists(Path.Combine(folder, assemblyFileName)))
            {
                assembly = File.ReadAllBytes(Path.Combine(folder, assemblyFileName));
                hash = SHA1.Create().ComputeHash(assembly);
            }
            if (!Verify(assembly, hash))
            {
                throw new cDiagnostic.SideKickException(assemblyFileName + ": the command assembly does not match its hash.");
            }

            Hash key = new Hash { Signature = hash };
            IClientInterface.IClientInterface plugin;
            if (Program.plugin_registry.HasPlugin(key))
            {
                plugin = Program.plugin_registry.GetPlugin<IClientInterface.IClientInterface>(key);
            }
            else
            {
                Type type = Assembly.Load(assembly).GetExportedTypes()
                    .FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(IClientInterface.IClientInterface).IsAssignableFrom(t));
                if (type == null)
                {
                    throw new cDiagnostic.SideKickException(assemblyFileName + ": no command found in the assembly.");
                }
                plugin = (IClientInterface.IClientInterface)Activator.CreateInstance(type);
                Program.plugin_registry.AddPlugin(key, plugin);
            }

            return plugin.Execute(new HostImplementation(), Program.currentAssemblyEvent, parameterValue);
        }

        /// <summary>
        /// The stored hash is the SHA-1, SHA-256 or SHA-512 digest of the assembly (told apart by
        /// its length).
        /// </summary>
        public static bool Verify(byte[] assembly, byte[] hash)
        {
            if (assembly == null || assembly.Length == 0 || hash == null)
                return false;

            HashAlgorithm algorithm;
            switch (hash.Length)
            {
                case 20: algorithm = SHA1.Create(); break;
                case 32: algorithm = SHA256.Create(); break;
                case 64: algorithm = SHA512.Create(); break;
                default: return false;
            }

            using (algorithm)
            {
                return algorithm.ComputeHash(assembly).SequenceEqual(hash);
            }
        }
    }
}
