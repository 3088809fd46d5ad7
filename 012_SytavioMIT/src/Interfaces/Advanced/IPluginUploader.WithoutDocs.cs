/*
 * Contract for uploading a plugin descriptor to the target and for resetting the uploader.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public interface IPluginUploader
    {
        void Upload(IPluginDescriptor plugin);

        void Reset();
    }
}
