/*
 * Writes an S-record object to a file, either verbatim as its original text or regenerated through
 * MotorolaAPI with the header, record length and format stored by Setup. Setup must run before
 * Serialize for the regenerated form; otherwise the header is null, the length 0 and the format
 * its default value.
 */
using System.Diagnostics;
using System.IO;
using Sytavio.RENBETIX.SRec;
using Sytavio.RENBETIX.Motorola;
using Sytavio.MIT.Interfaces;

namespace Sytavio.MIT.Components.SRecordManagement
{
    public class SRecordSerializer : ISRecordSerializer
    {
        /// <summary>
        /// Returns this so Setup can be chained directly before Serialize.
        /// </summary>
        public ISRecordSerializer Setup(string srecordHeader, byte srecordLength, SRecordFormatCodes srecordFormat)
        {
            SrecordLength = srecordLength;
            SrecordHeader = srecordHeader;
            SrecordFormat = srecordFormat;

            return this;
        }

        public void Serialize(ISRecord srec,
                              string output_path,
                              bool serializeOriginalContents = false)
        {
            // The original text is written as is, ignoring the Setup values and the buffers.
            if (serializeOriginalContents)
            {
                File.WriteAllText(output_path, srec.OriginalContent);
                return;
            }
            // The last address is inclusive: MinAddress 0x1000 with a 0x100-byte buffer gives
            // 0x10FF. An empty buffer would wrap this value. The records take the format and
            // length given to Setup.
            byte[] fillBuffer = srec.FillBuffer.ToArray();
            ReturnCodes ret = MotorolaAPI.WriteMotorolaFile(output_path,
                                                              SrecordHeader,
                                                              srec.Buffer.ToArray(),
                                                              ref fillBuffer,
                                                              srec.MinAddress, 
                                                              srec.MinAddress + (uint)srec.Buffer.Length - 1,
                                                              0,
                                                              srec.MinAddress,
                                                              SrecordFormat,
                                                              0,
                                                              SrecordLength,
                                                              false);
            // A nonzero return code fails this assertion rather than being reported to the caller.
            Trace.Assert(ret == 0);
        }

        private SRecordFormatCodes SrecordFormat { get; set; }
        private string SrecordHeader { get; set; }
        private byte SrecordLength { get; set; }
   }
}
