/*
 * Collects byte streams with their start addresses and turns them into packet bursts on request.
 * Fetch and FetchEndOfBurst only store a descriptor; they differ in the end-marker byte appended
 * after the stream. No encoding happens until Stream, TuningBurst or TuningPacketContentsLength
 * asks for it. Each of those builds a fresh StreamEncoder from the current layout parameters, so
 * results depend on PacketAndPaddingSize at call time and repeated calls re-encode from scratch.
 * Reset drops all stored streams.
 */
using System.Collections;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    internal class BurstPreparer : IBurstPreparer
    {

        /// <summary>
        /// Row length and first row address passed to each StreamEncoder; packets never cross a row
        /// boundary.
        /// </summary>
        private uint bytes_per_row;
        private uint first_address;
        /// <summary>
        /// Each data packet and the degenerate packet is padded to this many bytes with
        /// padding_byte.
        /// </summary>
        private uint packet_and_padding_size;
        private byte padding_byte;
        private byte end_of_stream_byte;
        private byte end_of_burst_byte;
        private byte degenerate_packet_byte;
        /// <summary>
        /// Holds StreamDescriptor values in fetch order; the position here is the index Stream
        /// expects.
        /// </summary>
        private ArrayList stream_descriptors;
        private ILogger logger;

        public BurstPreparer (ILogger logger, uint bytes_per_row, uint first_address, uint packet_and_padding_size,
            byte padding_byte, byte degenerate_packet_byte, byte end_of_stream_byte, byte end_of_burst_byte)
        {
            this.bytes_per_row = bytes_per_row;
            this.first_address = first_address;
            this.packet_and_padding_size = packet_and_padding_size;
            this.padding_byte = padding_byte;
            this.end_of_stream_byte = end_of_stream_byte;
            this.end_of_burst_byte = end_of_burst_byte;
            this.degenerate_packet_byte = degenerate_packet_byte;
            this.stream_descriptors = new ArrayList ();
            this.logger = logger;
        }

        public void Fetch (uint initialAddress, byte[] streamContents)
        {
            StreamDescriptor stream_descr;
            stream_descr.initial_address = initialAddress;
            stream_descr.contents = streamContents;
            stream_descr.end_packet = new StreamPacket (end_of_stream_byte);

            stream_descriptors.Add (stream_descr);
        }

        public void FetchEndOfBurst (uint initialAddress, byte[] streamContents)
        {
            StreamDescriptor stream_descr;
            stream_descr.initial_address = initialAddress;
            stream_descr.contents = streamContents;
            stream_descr.end_packet = new StreamPacket (end_of_burst_byte);

            stream_descriptors.Add (stream_descr);
        }

        public byte[] Stream (int index)
        {
            // Indexes 0 to StreamCount-1 are encoded; an index at or past StreamCount raises
            // BurstPreparerException.
            if (StreamCount > index)
            {
                StreamDescriptor stream_descr = (StreamDescriptor) stream_descriptors[index];
                return GetEncoding (stream_descr.initial_address, stream_descr.contents, stream_descr.end_packet).ToArray (typeof(byte)) as byte[];
            }
            else
            {
                throw new BurstPreparerException ("Failure: trying to retrieve a stream but no contents has been fetched.");
            }
        }

        public byte[] TuningBurst
        {
            get 
            {
                if (StreamCount < 1)
                {
                    throw new BurstPreparerException ("Failure: cannot retrieve a tuning burst if no data fetching has been executed.");
                }

                StreamDescriptor stream_descr = (StreamDescriptor) stream_descriptors[0];
                // The end-of-burst marker is used whichever method stored stream 0.
                StreamEncoder encoder = GetEncoder (stream_descr.initial_address, stream_descr.contents, new StreamPacket (end_of_burst_byte));
                ArrayList tuning_encoding = encoder.GetTuningEncoding ();
                
                // The encoder returns an empty list when stream 0 crosses fewer than two row
                // boundaries.
                if (tuning_encoding.Count == 0)
                {
                    throw new BurstPreparerException ("Failure: cannot retrieve a tuning burst if fetched data is translated in less than two packets.");
                }
                
                return tuning_encoding.ToArray (typeof(byte)) as byte[];
            }
        }

        public uint TuningPacketContentsLength
        {
            get 
            {
                // Unlike TuningBurst there is no count check: with no stream fetched, the
                // ArrayList indexer throws ArgumentOutOfRangeException.
                StreamDescriptor stream_descr = (StreamDescriptor) stream_descriptors[0];
                StreamEncoder encoder = GetEncoder (stream_descr.initial_address, stream_descr.contents, new StreamPacket (end_of_burst_byte));
                
                // The longest data chunk cut while building the tuning burst of stream 0.
                return encoder.TuningPacketContentsLength;
            }
        }

        public void Reset ()
        {
            // Only the streams are cleared; a packet size set through PacketAndPaddingSize stays.
            this.stream_descriptors.Clear ();
        }

        public int StreamCount { 
			get { return stream_descriptors.Count; }
		}

		public uint PacketAndPaddingSize { 
			// Write-only; takes effect for encoders created afterwards, which includes every later
			// Stream or tuning call.
			set { this.packet_and_padding_size = value; }
		}

		public uint EnvelopeSize { 
			// Four bytes per data packet: the length byte, two address bytes and the checksum.
			get { return StreamPacket.ENVELOPE_SIZE; }
		}

		private StreamEncoder GetEncoder(uint initial_address, byte[] stream_contents, StreamPacket final_packet)
		{
            return new StreamEncoder(logger, bytes_per_row, first_address, packet_and_padding_size, padding_byte, 
    	                                         degenerate_packet_byte, initial_address, stream_contents, final_packet);	    
		}

		private ArrayList GetEncoding (uint initial_address, byte[] stream_contents, StreamPacket final_packet)
		{
			StreamEncoder encoder = GetEncoder (initial_address, stream_contents, final_packet);
			return encoder.GetEncoding ();
		}
    }
}
