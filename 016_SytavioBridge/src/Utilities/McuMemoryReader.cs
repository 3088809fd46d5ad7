/*
 * Reads a block of microcontroller memory through an IDaasLib, which addresses memory as 64 KiB
 * sectors selected separately from the offset within them. Read selects the block's first sector
 * when it differs from the caller's cached index, then issues one read if the block fits in that
 * sector, or two reads with a sector switch between them if it crosses into the next. The caller
 * owns curr_sector_idx and passes it to each call so a sector is reselected only when it changes;
 * after a crossing read it holds the second sector.
 */
using System;

namespace Sytavio.Bridge.Utilities
{
    public class McuMemoryReader
    {
        readonly IDaasLib daas_lib;

        public McuMemoryReader(IDaasLib daas_lib)
        {
            this.daas_lib = daas_lib;
        }
   
        /// <summary>
        /// Returns true only when every sector select and read succeeded; pui8Buffer must hold at
        /// least ui16Size bytes. Example: address 0x1FFF0, size 0x20 gives final 0x2000F and
        /// sectors 1 and 2, so 0x10 bytes are read at offset 0xFFF0 of sector 1 and 0x10 bytes at
        /// offset 0 of sector 2.
        /// </summary>
        public bool Read(short port, uint ui32Address, ushort ui16Size, ref Byte[] pui8Buffer, ref UInt16 curr_sector_idx, Boolean high_byte_first)
        {
            UInt32 start_address = ui32Address;
            UInt32 final_address = ui32Address + ui16Size - 1;
            UInt16 first_sector_idx = GetSectorIndex(start_address);

            if (first_sector_idx != curr_sector_idx)
            {
                if (daas_lib.SelectSectorAddress(port, first_sector_idx, high_byte_first) != 0)
                {
                    return false;
                }
                curr_sector_idx = first_sector_idx;
            }

            if (GetSectorIndex(start_address) == GetSectorIndex(final_address))
            {
                return ReadOnTheSameSector(port, start_address, ui16Size, ref pui8Buffer, high_byte_first);
            }
            return ReadAcrossSectors(port, start_address, final_address, ref pui8Buffer, ref curr_sector_idx, high_byte_first);
        }

        UInt16 GetSectorIndex(UInt32 address)
        {
            return (UInt16)(address / SectorSize);
        }

        UInt32 GetSectorRelativeAddress(UInt32 address)
        {
            return address % SectorSize;
        }

        /// <summary>
        /// 256 * 256 = 65536; since ui16Size is at most 65535, a read never spans more than two
        /// sectors, which ReadAcrossSectors asserts.
        /// </summary>
        UInt32 SectorSize { get { return 256 * 256; } }


        private byte[] CreateBufferForReadingTillEndOfSector(UInt32 address)
        {
            UInt32 address_relative_to_sector = address % SectorSize;
            System.Diagnostics.Trace.Assert(address_relative_to_sector > 0 && address_relative_to_sector < (SectorSize));
            byte[] result = new Byte[SectorSize - address_relative_to_sector];
            return result;
        }

        void Sleep()
        {
            System.Threading.Thread.Sleep(70);
        }

        /// <summary>
        /// Sends only the offset within the currently selected sector, so the right sector must
        /// already be selected; IDaasLib reports success with 0.
        /// </summary>
        bool SendRead(short port, UInt32 start_address, int size, ref byte[] output_buffer, Boolean high_byte_first)
        {
            var result = daas_lib.SendRead(port, GetSectorRelativeAddress(start_address), (UInt16)size, ref output_buffer, high_byte_first);
            return (result == 0);
        }

        bool ReadAcrossSectors(short port, UInt32 first_addr, UInt32 last_addr, ref Byte[] pui8Buffer, 
                                ref UInt16 curr_sector_idx, Boolean high_byte_first)
        {
            System.Diagnostics.Trace.Assert(GetSectorIndex(first_addr) + 1 == GetSectorIndex(last_addr));

            Int32 remaining_bytes = ((Int32)(last_addr - first_addr + 1 ));
            byte[] first_buffer = CreateBufferForReadingTillEndOfSector(GetSectorRelativeAddress(first_addr));

            byte[] second_buffer = new Byte[remaining_bytes - first_buffer.Length];

            if (SendRead(port, first_addr, first_buffer.Length, ref first_buffer, high_byte_first))
            {
                if (daas_lib.SelectSectorAddress(port, GetSectorIndex(last_addr), high_byte_first) != 0)
                {
                    return false;
                }

                curr_sector_idx = GetSectorIndex(last_addr);

                if (SendRead(port, 0, second_buffer.Length, ref second_buffer, high_byte_first))
                {
                    for (UInt32 i = 0; i < first_buffer.Length; i++)
                    {
                        pui8Buffer[i] = first_buffer[i];
                    }
                    for (UInt32 i = 0; i < second_buffer.Length; i++)
                    {
                        pui8Buffer[i + first_buffer.Length] = second_buffer[i];
                    }
                    return true;
                }

                // Both read failures pause 70 ms before reporting false; a failed sector select
                // returns at once without pausing.
                Sleep();
            }
            else
            {
                Sleep();
            }
            return false;
        }


        bool ReadOnTheSameSector(short port, UInt32 first_addr, Int32 size, ref Byte[] pui8Buffer, Boolean high_byte_first)
        {
            if (SendRead(port, first_addr, size, ref pui8Buffer, high_byte_first))
            {
                return true;
            }
            Sleep();
            return false;
        }

    }
}
