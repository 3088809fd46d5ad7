#region Using

using System;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.SRecord;
using ISRecordFactory = Sytavio.MIT.Interfaces.Advanced.ISRecordFactory;

#endregion


namespace Sytavio.MIT.Utilities
{
    //
    // BUFFER SECTOR SPLITTER
    //
    //   (implementation)

    internal class BufferSectorSplitter : IBufferSectorSplitter
    {
        private ISRecordFactory srec_factory = null; 
        private ISRecordSectorSplitter srec_splitter = null; 

        #region Ctors

        public BufferSectorSplitter(ISRecordSectorSplitter srec_splitter, ISRecordFactory srec_factory)
        {
            this.srec_splitter = srec_splitter; 
            this.srec_factory = srec_factory; 
        }

        #endregion

        #region IBufferSectorSplitter Members

        /// <summary>
        /// An empty buffer yields no sectors without touching the factory or splitter.
        /// </summary>
        public SectorContents[] Split(uint address, byte[] buffer, uint sector_size)
        {
            if (buffer.Length == 0)
            {
                return new SectorContents[0]; // an empty result array
            }

            // Bank is always 0; the fill buffer matches the data length, so every data byte is
            // marked as present.
            var srec_to_process = srec_factory.InstantiateSRecord(0, address, new VirtualByteArray(buffer), new VirtualByteArray(GetFill(buffer.Length)));
            return srec_splitter.Split(srec_to_process, sector_size);
        }

        #endregion

        #region Private utils

        /// <summary>
        /// Fills data content
        /// with 1's (tipically to program an eeprom page).
        /// The following is the TFE instruction to send
        /// a page content to the eeprom (for the ex.
        /// 512AT device:
        ///
        /// "SM2 4,1"
        /// 
        /// "SM2" (send memory 2 bytes serially)
        ///  4 = total size: 1 word address (2bytes) + data buffer (2bytes)
        ///  1 = data content
        /// </summary>
        private byte[] GetFill(int p)
        {
            // Each byte is set to 0x01, the data-content flag shown in the summary above.
            byte[] b = new byte[p];
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = 0x01; 
            }

            return b;
        }

        #endregion
    }
}
