/*
 * Wraps another plugin uploader so that a plugin upload leaves the selected sector as it found it.
 * Upload notes the current sector and delegates the upload. If the sector differs afterwards, it
 * asks the sector selector to reselect the original one, using the stored dependency provider.
 * Reset is forwarded only to the wrapped uploader.
 */
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces;

namespace Sytavio.MIT.Components.Plugins
{
    public class PluginUploaderWithSectorRestoring : IPluginUploader
    {
        public PluginUploaderWithSectorRestoring (IPluginUploader pluginUploader, ISelectSector selectSector, 
                                                  IDependOnSelectSector dependOnSelectSector, ILogger logger)
        {
            this.Uploader = pluginUploader;
            this.SelectSector = selectSector;
            this.DependOnSelectSector = dependOnSelectSector;
            this.Logger = logger;
        }
        
        IPluginUploader Uploader { get; set; }
        ISelectSector SelectSector{ get; set; }
        IDependOnSelectSector DependOnSelectSector { get; set; }
        ILogger Logger { get; set; }

        public void Upload (IPluginDescriptor plugin)
        {
            ushort initial_sector = SelectSector.CurrentSector;
            
            Uploader.Upload (plugin);
            
            // Only changes recorded by this same ISelectSector instance show up here; for example,
            // sector 3 before and 5 after triggers Execute(3).
            if (initial_sector != SelectSector.CurrentSector)
            {
                Logger.Log ("Restoring sector to its value preceding the plugin upload...");
                SelectSector.Execute (initial_sector, DependOnSelectSector);
            }
        }
        
        public void Reset ()
        {
            Uploader.Reset ();
        }
    }
}
