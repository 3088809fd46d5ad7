/*
 * Groups a stream's initial address, its byte contents and an end packet.
 */
namespace Sytavio.MIT.Utilities
{
    internal struct StreamDescriptor
    {
        public uint initial_address;
        public byte[] contents;
        public StreamPacket end_packet;
    }
}
