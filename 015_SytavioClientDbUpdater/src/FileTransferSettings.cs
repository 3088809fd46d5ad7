/*
 * Holds chunk-size and retry settings as plain properties with no behavior of its own.
 */
namespace Sytavio.ClientDbUpdater
{
    public class FileTransferSettings
    {
        public FileTransferSettings() {}

        public bool AutoSetChunkSize { get; set; }
        public int ChunkSize { get; set; }
        public int MaxRetries { get; set; }
        
    }
}
