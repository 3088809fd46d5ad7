/*
 * Reads a descriptor block out of a firmware image and turns it into a name-to-value dictionary.
 * Parse cuts the image buffer at the block's start address and reads a two-byte version header. It
 * then drops that header and passes the rest to one of two layouts. Version 1 is a list of
 * three-byte records (two-byte tag, one-byte value) whose high and low bytes are later joined into
 * numbers; version 2 is tag-length-value records. Any other version raises a BridgeException.
 */
using System.Collections.Generic;
using System.Linq;
using Sytavio.Bridge.Interfaces;
using Sytavio.Bridge.Interfaces.FoodPreservation;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Utilities;

namespace Sytavio.Bridge.Services.FoodPreservation
{
    internal class DescriptorBlockParser : IDescriptorBlockParser
    {
        private IBridgeLogger Logger { get; set; }

        public DescriptorBlockParser(IBridgeLogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Version 2 adds only the tags actually present, while version 1 fills all five keys once
        /// the block holds at least one record.
        /// </summary>
        public Dictionary<string, object> Parse(ISRecord firmware, uint descriptorBlockStartAddress)
        {
            Logger.Log("Parsing descriptor block of firmware file according to Food Preservation conventions...");

            // Both layouts convert multi-byte fields in this order; only ComposeNumber fixes its
            // own big-endian order.
            var endianness = firmware.BigEndian ? Endiannes.BigEndian : Endiannes.LittleEndian;

            var descriptorBlockWithVersion = GetDescriptorBlockWithVersion(firmware, descriptorBlockStartAddress);
            var descriptorBlockVersion = GetDescriptorBlockVersion(descriptorBlockWithVersion);
            var descriptorBlock = GetDescriptorBlock(descriptorBlockWithVersion);
            
            var parsingResult = new Dictionary<string, object>();
            switch (descriptorBlockVersion)
            {
                case 1:
                    ParseAccordingToV1(parsingResult, descriptorBlock, endianness);
                    break;
                case 2:
                    ParseAccordingToV2(parsingResult, descriptorBlock, endianness);
                    break;
                default:
                    throw new BridgeException("cannot parse the block descriptor because version {0} is not supported", descriptorBlockVersion);
            }

            return parsingResult;
        }

        private byte[] GetDescriptorBlock(byte[] descriptorBlockWithVersion)
        {
            // The two version bytes are dropped whatever version was detected, so the layout
            // parsers start at the first record.
            return descriptorBlockWithVersion.Skip(2).ToArray();
        }
        
        private byte[] GetDescriptorBlockWithVersion(ISRecord firmware, uint descriptorBlockStartAddress)
        {
            Logger.Log("Parsing descriptor block: retrieving descriptor block contents...");
            
            // first skip the bytes until the block at the start address is reached
            var skippedBytes = descriptorBlockStartAddress - firmware.MinAddress;
            // Buffer index 0 holds MinAddress, so the offset is the address difference: with
            // MinAddress 0x1000 and start 0x1040, 0x40 bytes are skipped. The result runs to the
            // end of the image, not just to the end of the block.
            var descriptorBlock = firmware.Buffer.Skip((int) skippedBytes).ToArray();

            return descriptorBlock;
        }

        private int GetDescriptorBlockVersion(byte[] descriptorBlock)
        {
            Logger.Log("Parsing descriptor block: retrieving version...");
            
            var versionBytes = descriptorBlock.Take(2).ToArray();
            // A zero first byte means the second byte is the version (00 02 gives 2); any other
            // first byte is taken as version 1.
            var result = versionBytes[0] == 0 ? versionBytes[1] : 1;
            
            Logger.Log("Parsing descriptor block: retrieved version {0}.", result);

            return result;
        }

        private void ParseAccordingToV2(Dictionary<string, object> output, byte[] descriptorBlock, Endiannes endiannes)
        {
            Logger.Log("Parsing descriptor block: retrieving keys according to version 2...");
            
            var tagKeys = new Dictionary<int, string>
            {
                { 1, "StgStartAddress" },
                { 2, "StgMaxSize" },
                { 3, "SNStartAddress" },
                { 4, "SNMaxSize" },
                { 5, "SDStartAddress" },
                { 6, "FlashPageSize" },
                { 7, "FlashRowLen" },
                { 8, "TagMapStartAddress" },
                { 9, "CompMicro" }
            };

            // Two bytes or fewer leave the output empty.
            if (descriptorBlock.Length <= 2)
            {
                return;
            }

            var endConv = new ByteConversion(endiannes);

            // Each record is tag, length, then that many data bytes. Unknown tags are still
            // consumed so the walk stays aligned, and the loop ends at tag 0xFF or when the buffer
            // runs out.
            while (descriptorBlock.Any())
            {
                var tag = descriptorBlock.FirstOrDefault();
                if (tag == 0xFF) break;
                var length = descriptorBlock.Skip(1).FirstOrDefault();
                var data = descriptorBlock.Skip(2).Take(length).ToArray();
                var value = (uint)endConv.GetNumber(data).Value;
                // For 03 02 12 34, tag 3 maps to SNStartAddress with the two data bytes converted,
                // and the walk moves on four bytes.
                descriptorBlock = descriptorBlock.Skip(2 + length).ToArray();

                if (tagKeys.ContainsKey(tag))
                {
                    output[tagKeys[tag]] = value;
                } 

            }
            

        }

        private void ParseAccordingToV1(Dictionary<string, object> output, byte[] descriptorBlock,
            Endiannes endiannes)
        {
            Logger.Log("Parsing descriptor block: retrieving keys according to version 1...");
            
            var tagKeys = new Dictionary<int, string>
            {
                { 0x7F00, "StgStartAddress MSB" },
                { 0x7F01, "StgStartAddress LSB" },
                { 0x7F02, "StgMaxSize MSB" },
                { 0x7F03, "StgMaxSize LSB" },
                { 0x7F06, "SNStartAddress MSB" },
                { 0x7F07, "SNStartAddress LSB" },
                { 0x7F08, "SNMaxSize" },
                { 0x7F09, "SDStartAddress MSB" },
                { 0x7F0A, "SDStartAddress LSB" }
            };
            
            // Shorter blocks hold no full record, so the output stays empty.
            if (descriptorBlock.Length >= 3)
            {
                // prepare a temp dictionary where we can store the values until everything's parsed
                var tempResult = new Dictionary<string, byte>();
                // The preset zeros mean an absent tag gives 0 in the composed numbers instead of a
                // missing-key error.
                foreach (var key in tagKeys.Values)
                {
                    tempResult[key] = 0;
                }
                
                var endConv = new ByteConversion(endiannes);
                while (descriptorBlock.Any())
                {
                    // Tags are two bytes in firmware byte order; 0x7FE0 ends the list.
                    var tag = endConv.GetNumber(descriptorBlock.Take(2).ToArray()) ?? 0;
                    if (tag == 0x7FE0)
                    {
                        break;
                    }

                    var value = descriptorBlock.Skip(2).FirstOrDefault();
                    // Every record is three bytes, so the walk advances by three even for unknown
                    // tags; a repeated tag overwrites the earlier value.
                    descriptorBlock = descriptorBlock.Skip(3).ToArray();

                    if (tagKeys.ContainsKey(tag))
                    {
                        tempResult[tagKeys[tag]] = value;
                    }
                }

                output["StgStartAddress"] = ComposeNumber(tempResult, "StgStartAddress");
                output["StgMaxSize"] = ComposeNumber(tempResult, "StgMaxSize");
                output["SNStartAddress"] = ComposeNumber(tempResult, "SNStartAddress");
                // SNMaxSize has a single byte, so it is stored as a byte rather than a composed
                // uint.
                output["SNMaxSize"] = tempResult["SNMaxSize"];
                output["SDStartAddress"] = ComposeNumber(tempResult, "SDStartAddress");
            }
        }

        /// <summary>
        /// Joins the MSB and LSB entries as a big-endian pair whatever the firmware's order: MSB
        /// 0x12 and LSB 0x34 give 0x1234.
        /// </summary>
        private uint ComposeNumber(Dictionary<string, byte> tempResult, string name)
        {
            var firstValue = tempResult[name + " MSB"];
            var secondValue = tempResult[name + " LSB"];

            var endConv = new ByteConversion(Endiannes.BigEndian);
            var result = (uint)endConv.GetNumber(new[] {firstValue, secondValue}).GetValueOrDefault();
            return result;
        }
    }
}
