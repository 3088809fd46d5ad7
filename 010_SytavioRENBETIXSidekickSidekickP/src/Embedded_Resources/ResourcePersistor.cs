using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Embedded_Resources
{
    /// <summary>
    /// Writes embedded resources of this assembly to disk, turning dotted resource names into
    /// folders under RootDirForPersistence.
    /// </summary>
    internal class ResourcePersistor
    {
        public StreamWriter LogStream { get; set; }  //used only to log the output
        public string[] ResourceNamespaces { get; set; } //the 'sub'-namespaces that are to be searched
        public string RootDirForPersistence { get; set; }  //root dir where to persist


        /// <summary>
        /// Deploy all the embedded resources in this class's namespace to the RootDirForPersistence folder
        /// </summary>

        internal void Execute()
        {
            // The runtime namespace of this class acts as the prefix that selects resources and is
            // stripped off to form file paths.
            string thisNamespace = this.GetType().Namespace;

            Assembly thisAssembly = this.GetThisAssembly();

            this.Log("Operating on namespace {0}...", thisNamespace);
            string[] resourceNames = thisAssembly.GetManifestResourceNames();

            foreach (string resourceName in resourceNames)
            {
                // ResourceNamespaces must be non-null. An empty array selects nothing, because the
                // loop below then never runs.
                if (this.IsResourceToPersist(thisNamespace, this.ResourceNamespaces, resourceName))
                {
                    string targetFile = this.GetTargetFile(thisNamespace, resourceName);
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                    {
                        if (stream == null)
                            throw new ApplicationException(string.Format("Impossible to retrieve the embedded resource {0}.", resourceName));

                        // FileMode.Create overwrites an existing file but does not create missing
                        // folders, so the target directory is created first.
                        Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                        using (FileStream fs = new FileStream(targetFile, FileMode.Create, FileAccess.Write))
                        using (BinaryWriter writer = new BinaryWriter(fs))
                        {
                            byte[] buffer = new byte[1024];
                            int read = 0;

                            do
                            {
                                // Copies in 1024-byte chunks and stops at the first read shorter
                                // than a full buffer.
                                read = stream.Read(buffer, 0, 1024);
                                writer.Write(buffer, 0, read);
                            } while (read >= 1024);
                        }
                    }
                }
            }
        }

        private Assembly GetThisAssembly()
        {
            Assembly thisAssembly = Assembly.GetAssembly(this.GetType());
            if (thisAssembly == null)
                throw new ApplicationException("Impossible to get the executing assembly!");
            return thisAssembly;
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
        /// A resource is selected when its name starts with thisNamespace followed by one of the
        /// entries in resourceNamespaces.
        /// </summary>
        private bool IsResourceToPersist(string thisNamespace, string[] resourceNamespaces, string resourceName)
        {
            foreach (string hitNs in resourceNamespaces)
            {
                //this is the filter
                if (resourceName.StartsWith(thisNamespace + "." + hitNs))
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Deletes the old file and creates the target directory if needed, then writes the
        /// contents as text.
        /// </summary>
        private static void PersistResource(string contents, string target)
        {

            //cancella il file, se esiste
            if (File.Exists(target))
            {
                File.Delete(target);
            }

            //operiamo sulla cartella
            string targetDirectory = Path.GetDirectoryName(target);
            if (targetDirectory == null)
                throw new ApplicationException(string.Format("Impossible to retrieve the target directory for item {0}", target));

            if (!Directory.Exists(targetDirectory))
                Directory.CreateDirectory(targetDirectory);

            File.WriteAllText(target, contents);
        }

        /// <summary>
        /// Computes the relative target file for a resource such as the namespace are also converted into equivalent relative path part
        /// </summary>

        private string GetTargetFile(string thisNamespace, string resourceName)
        {
            // Example: "A.B.Sub.file.xml" with namespace "A.B" becomes "Sub.file.xml", then
            // "Sub\file.xml". The last dot is kept as the extension, and a name with no dot after
            // the prefix fails the assertion below.
            System.Diagnostics.Trace.Assert(resourceName.Contains(thisNamespace + "."));
            string productPath = resourceName.Replace(thisNamespace + ".", "");

            List<string> pp = new List<string>(productPath.Split('.'));
            System.Diagnostics.Trace.Assert(pp.Count >= 2);
            //concatena nuovamente, ma i primi separati da '\'
            string localPath = string.Join(@"\", pp.GetRange(0, pp.Count - 1).ToArray()) + "." + pp[pp.Count - 1];

            return Path.Combine(this.RootDirForPersistence, localPath);
        }


        //obtain the contents (as text) of a resource stored in this assembly as a whole
        private string GetContents(Assembly assembly, string resource)
        {
            Stream stream = assembly.GetManifestResourceStream(resource);
            if (stream == null)
                throw new ApplicationException(string.Format("Impossible to retrieve the embedded resource {0}.", resource));
            StreamReader reader = new StreamReader(stream);   //make it readable!
            string result = reader.ReadToEnd();
            return result;
        }
    }
}
