/*
 * Writes buffers to target memory, uploads plugins in chunks, and enables a plugin by its entry
 * point or disables it.
 */
namespace Sytavio.MIT.Components
{
    using Sytavio.RENBETIX.Daas;
    using Interfaces.Advanced;

    public interface IRamWriter
    {
        GeneralResult SendPluginEnabling(byte[] pluginEntryPoint);

        GeneralResult SendPluginDisabling();

        GeneralResult SendWrite(uint address, ushort size, byte[] buffer, bool highByteFirst);

        void UploadPluginInChunks(IPluginDescriptor plugin);
    }
}
