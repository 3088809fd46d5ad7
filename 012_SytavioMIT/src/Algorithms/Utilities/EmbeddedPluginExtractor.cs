/*
 * Builds PluginDescriptor objects from S-record files embedded as resources in an assembly.
 * GetPlugin reads the resource text, parses it into a SimpleSRecord, and stores it with the
 * caller's entry point and the resource id as Name. When no resource has the given id, the
 * extractor throws an EmbeddedPluginExtractorException that names the id.
 */
using System;
using System.IO;
using System.Reflection;

using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Motorola;

using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Components.Plugins;

using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;


namespace Sytavio.MIT.Algorithms.Utilities
{
    internal class EmbeddedPluginExtractor
    {
        public EmbeddedPluginExtractor(Assembly assembly_with_plugins)
        {
           this.assembly_with_plugins = assembly_with_plugins;
        }

        #region interface
        public PluginDescriptor GetPlugin(string resource_id, uint entry_point)
        {
            PluginDescriptor descriptor = new PluginDescriptor()
            {
                Executable = GetEmbeddedResourceSRecord(resource_id),
                EntryPoint = entry_point,
                Name = resource_id
            };

            return descriptor;
        }
        #endregion

        #region helpers
        private SimpleSRecord GetEmbeddedResourceSRecord(string resource_id)
        {
            SimpleSRecord result = new SimpleSRecord();
            Stream stream = assembly_with_plugins.GetManifestResourceStream(resource_id);
            // GetManifestResourceStream returns null for an unknown resource name, so this check
            // is the point where a wrong id is reported.
            if (stream == null)
            {
                throw new EmbeddedPluginExtractorException(string.Format("Impossible to retrieve that firmware plugin executable! Check that {0} is the correct id of an embedded resource", resource_id));
            }
            else
            {
                StreamReader reader = new StreamReader(stream);
                String contents = reader.ReadToEnd();
                reader.Close();
                // The text is parsed with a default BankInfo rather than a specific bank.
                result.LoadData(contents, default(BankInfo));
            }
            return result;
        }
        #endregion

        #region data members        
        private Assembly assembly_with_plugins;
        #endregion
    }

    internal class EmbeddedPluginExtractorException : MITException
    {
        public EmbeddedPluginExtractorException(String msg)
            : base(msg)
        {
        }
    }
}
