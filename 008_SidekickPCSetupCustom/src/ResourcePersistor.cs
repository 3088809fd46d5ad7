using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SidekickPCSetupCustom
{
    /// <summary>
    /// Writes the embedded resources of this assembly that lie under this class's namespace and one
    /// of ResourceNamespaces to disk, turning the dotted names into folders under
    /// RootDirForPersistence ("SidekickPCSetupCustom.Database.Schema.Logins.sql" becomes
    /// RootDirForPersistence\Database\Schema\Logins.sql).
    /// </summary>
    internal class ResourcePersistor
    {
        public StreamWriter LogStream { get; set; }  //used only to log the output
        public string[] ResourceNamespaces { get; set; } //the 'sub'-namespaces that are to be searched
        public string RootDirForPersistence { get; set; }  //root dir where to persist

        internal void Execute()
        {
            string thisNamespace = this.GetType().Namespace;
            Assembly thisAssembly = this.GetType().Assembly;

            this.Log("Operating on namespace {0}...", thisNamespace);
            foreach (string resourceName in thisAssembly.GetManifestResourceNames())
            {
                foreach (string resourceNamespace in this.ResourceNamespaces)
                {
                    string prefix = thisNamespace + "." + resourceNamespace + ".";
                    if (!resourceName.StartsWith(prefix))
                    {
                        continue;
                    }

                    string targetFile = this.GetTargetFile(thisNamespace, resourceName);
                    this.Log("Extracting {0} to {1}", resourceName, targetFile);
                    Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                    using (Stream stream = thisAssembly.GetManifestResourceStream(resourceName))
                    using (FileStream fs = new FileStream(targetFile, FileMode.Create, FileAccess.Write))
                    {
                        stream.CopyTo(fs);
                    }
                    break;
                }
            }
        }

        //log to the stream, if any
        private void Log(string formatString, params string[] parameters)
        {
            if (LogStream != null)
            {
                LogStream.WriteLine(formatString, parameters);
            }
        }

        /// <summary>
        /// The part of the name after the namespace, with its dots made folders; the last dot stays
        /// as the extension.
        /// </summary>
        private string GetTargetFile(string thisNamespace, string resourceName)
        {
            List<string> parts = new List<string>(resourceName.Substring(thisNamespace.Length + 1).Split('.'));
            string fileName = parts[parts.Count - 2] + "." + parts[parts.Count - 1];
            parts.RemoveRange(parts.Count - 2, 2);
            parts.Insert(0, this.RootDirForPersistence);
            parts.Add(fileName);
            return Path.Combine(parts.ToArray());
        }
    }
}
