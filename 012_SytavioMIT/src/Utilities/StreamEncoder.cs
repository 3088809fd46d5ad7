/*
 * Cuts one byte stream into row-aligned packets and lays them out as a burst. Rows are
 * bytes_per_row long and counted from first_address. Each packet takes the data from the current
 * address up to the end of its row or the end of the stream, capped by the packet size, and is
 * padded to packet_and_padding_size. After the data packets come a padded degenerate packet and
 * the unpadded final packet. The cursor fields advance as packets are cut, so one encoder yields
 * its data only once; a second call emits just the two closing packets.
 */
using System;
using System.Collections;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Utilities
{
    
    internal class StreamEncoder
    {
        
        uint bytes_per_row;
        uint first_address;
        uint packet_and_padding_size;
        byte padding_byte;
        byte degenerate_packet_char;

        byte[] stream_contents;
        StreamPacket final_packet;

        /// <summary>
        /// Address of the next byte to encode; it moves forward together with extract_index, which
        /// indexes stream_contents.
        /// </summary>
        uint stream_start_addr;
        /// <summary>
        /// Start of the row that contains stream_start_addr; row boundaries are first_address plus
        /// multiples of bytes_per_row.
        /// </summary>
        uint row_start_address;
        int extract_index;
        
        uint out_of_stream_address;
        
        /// <summary>
        /// Number of row boundaries crossed so far; it drives the early stop in GetEncodingUptoRow.
        /// </summary>
        int entire_row_count;
        
        uint max_data_chunk_length;
        
        ILogger logger;

        public StreamEncoder (ILogger logger, uint bytes_per_row, uint first_address, uint packet_and_padding_size,
                              byte padding_byte, byte degenerate_packet_char, 
                              uint initial_address, byte[] stream_contents, StreamPacket final_packet)
        {
            this.bytes_per_row = bytes_per_row;
            this.first_address = first_address;
            this.packet_and_padding_size = packet_and_padding_size;
            this.padding_byte = padding_byte;
            this.degenerate_packet_char = degenerate_packet_char;
            
            this.stream_contents = stream_contents;
            this.final_packet = final_packet;

            stream_start_addr = initial_address;
            // Example: first_address 0x1000, bytes_per_row 0x40 and initial address 0x1050 give a
            // row start of 0x1040.
            row_start_address = GetRowStartAddress (stream_start_addr, first_address);
            extract_index = 0;

            out_of_stream_address = GetFirstAddressAfterEndOfStream ();
            entire_row_count = 0;

            max_data_chunk_length = 0;

            this.logger = logger;
        }

        public ArrayList GetTuningEncoding ()
        {
            ArrayList encoding = GetEncodingUptoRow (1);

            // Stopping needs two crossings, so the tuning part covers the first (possibly partial)
            // row and the whole second row; a shorter stream yields an empty list.
            if (entire_row_count < 2)
            {
                return new ArrayList ();
            }
            else
            {
                return encoding;
            }
        }

        public ArrayList GetEncoding ()
        {
            return GetEncodingUptoRow (int.MaxValue);
        }

        public uint TuningPacketContentsLength
        {
            get 
            {
                GetTuningEncoding (); // Executing tuning to update, if needed, the "max_data_chunk_length" field
                return max_data_chunk_length;
            }
        }

        public ArrayList GetEncodingUptoRow (int row_count)
        {
            ArrayList encoding = new ArrayList ();

            logger.Log ("Retrieving encoding up to row {0}", row_count);

            while (stream_start_addr < out_of_stream_address)
            {
                byte[] packet = GetCleanPacket ();
                byte[] data_chunk = GetNextDataChunk ();
                
                IStreamPacket stream_packet = new StreamPacket (stream_start_addr, data_chunk);

                // The envelope plus data lands at the start of the padded packet; for example,
                // with packet size 20 and an 8-byte chunk, 12 encoded bytes are followed by 8
                // padding bytes.
                stream_packet.Encoding.CopyTo(packet, 0);                

                EnqueuePacket (packet, encoding);
                
                stream_start_addr += Convert.ToUInt32 (data_chunk.Length);

                GoToFollowingRow ();
                
                // Checked after the row update, so the packet that completes row number
                // row_count+1 (counting the first row as 1) is kept before stopping.
                if (entire_row_count > row_count)
                {
                    break;
                }
            }

            // Appended in every case, so an empty stream or an early stop still ends with the
            // degenerate and final packets; the final packet is not padded.
            EnqueueDegeneratePacket (encoding);
            final_packet.CopyTo (encoding);

            return encoding;
        }

        void EnqueuePacket (byte[] packet, ArrayList encoding)
        {
            for (int i = 0; i < packet.Length; i++)
            {
                encoding.Add (packet[i]);
            }
        }

        void EnqueueDegeneratePacket (ArrayList encoding)
        {
            byte[] packet = GetCleanPacket ();
            StreamPacket stream_packet = new StreamPacket (degenerate_packet_char);

            stream_packet.Encoding.CopyTo(packet, 0);
            
            EnqueuePacket (packet, encoding);
        }
   
        /// <summary>
        /// Steps one row at a time from previous_row and never moves backwards; bytes_per_row must
        /// be non-zero, or the loop does not end once stream_start_addr is at or past previous_row.
        /// </summary>
        uint GetRowStartAddress (uint stream_start_addr, uint previous_row)
        {
            uint addr = previous_row;
            
            while (addr + bytes_per_row <= stream_start_addr)
            {
                addr += bytes_per_row;
            }
        
            return addr;
        }
        
        byte[] GetCleanPacket ()
        {
            byte[] packet = new byte[packet_and_padding_size];
            
            for (int i = 0; i<packet.Length; i++)
            {
                packet[i] = padding_byte;
            }
            
            return packet;
        }
        
        byte[] GetNextDataChunk ()
        {
            byte[] data_chunk = new byte[GetDataChunkSize()];
            
            for (int i = 0; i < data_chunk.Length; )
            {
                data_chunk[i++] = stream_contents[extract_index++];
            }

            max_data_chunk_length = Convert.ToUInt32 (Math.Max ((long)max_data_chunk_length, data_chunk.Length));

            return data_chunk;
        }
        
        byte GetDataChunkSize ()
        {
            uint chunk_size;
            
            // Example: first_address 0, bytes_per_row 16, stream 0x05–0x2A (38 bytes) gives chunks
            // of 11 (to the row end), 16 (a whole row) and 11 (the stream end inside the last
            // row), before the packet-size cap.
            if (StreamStartingAtEndingRow (out_of_stream_address, row_start_address))
            {
                chunk_size = out_of_stream_address - stream_start_addr;
            }
            else if (StreamStartingAtBeginningOfTheRow (row_start_address, stream_start_addr))
            {
                chunk_size = bytes_per_row;
            }
            else
            {
                chunk_size = row_start_address + bytes_per_row - stream_start_addr;
            }

            // Leaves room for the 4-byte envelope, so data plus envelope always fits in
            // packet_and_padding_size.
            chunk_size = Math.Min (chunk_size, (packet_and_padding_size - StreamPacket.ENVELOPE_SIZE));

            // The cast keeps only the low 8 bits, so chunk sizes must stay below 256 for the data
            // to be cut correctly.
            return (byte) chunk_size;
        }

        bool StreamStartingAtEndingRow (uint out_of_stream_address, uint row_start_address)
        {
            if (row_start_address + bytes_per_row >= out_of_stream_address)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        bool StreamStartingAtBeginningOfTheRow (uint row_start_address, uint stream_start_addr)
        {
            if (row_start_address == stream_start_addr)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        uint GetFirstAddressAfterEndOfStream ()
        {
            return this.stream_start_addr + Convert.ToUInt32 (stream_contents.Length);
        }
        
        void GoToFollowingRow ()
        {
            uint new_row = GetRowStartAddress (this.stream_start_addr, this.row_start_address);
 
            // Chunks never pass a row end, so at most one row is advanced and counted per packet.
            if (new_row != row_start_address)
            {
                entire_row_count++;
                row_start_address = new_row;
            }
        }
    }
}
