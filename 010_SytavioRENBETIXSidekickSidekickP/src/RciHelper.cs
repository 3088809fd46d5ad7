/*
 * Builds RemoteControlItem descriptions of memory regions to read from a board. PrepareRciItem
 * stores its arguments in static properties and adjusts them for the target microcontroller.
 * GetRciItem then copies those properties into a new item, so the properties act as shared state
 * between the two calls. On controllers that are not 32-bit, addresses are split into a 64 KB bank
 * plus an in-bank address and checked to fit that window; on 32-bit controllers the region is
 * instead tested against the board's memory areas to set the flash flag.
 */
using System;
using System.Linq;
using SidekickPC.Localization;
using Sytavio.MIT.Interfaces.Utilities;
using Soldenix.Wg.Lpd.Daas;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public static class RciHelper
    {
        public static string Name { get; set; }

        public static int ByteLength { get; set; }

        public static int ByteOffset { get; set; }

        public static int BitLength { get; set; }

        public static int BitOffset { get; set; }

        public static int ParentValueLength { get; set; }

        public static int Period { get; set; }

        public static int Address { get; set; }

        public static int Bank { get; set; }

        public static IHostInterface.BoardId? BoardID { get; set; }

        public static bool IsInFlashMemory { get; set; }

        public static RemoteControlItem PrepareRciItem(string name, 
            int bytelength, int byteOffset, int bitlen,
            int bitOffset, int parentValueLen,
            int period, int address,
            IHostInterface.BoardId? boardId,
            MemoryArea[] memoryMaps)
        {
            Name = name;
            ByteLength = bytelength;
            BitLength = bitlen;
            BitOffset = bitOffset;
            ParentValueLength = parentValueLen;
            Period = period;
            Address = address;
            
            if (!Program.protocol.TableProcessor.Is32bitMicrocontroller)
            {
                // The offset is reduced into one 64 KB window: 65540 becomes 4.
                ByteOffset = byteOffset % 65536;

                // Addresses up to 65535 are bank 0; 70000 becomes bank 1 with in-bank address
                // 70000 - 65536 = 4464.
                Bank = RequireBank(Bank, address);
                Address = RequireAddress(Address, address);
                // Both checks use the in-bank address and the reduced offset, and throw
                // SideKickException with the item name on the first line of the message.
                RequireStartAddress(Address);
                RequireAddressRange(Address);
            }
            else
            {
                ByteOffset = byteOffset;
                IsInFlashMemory = false;

                // The flag is set only when the first address and the last byte fall in the same
                // area. For example, Address 0x1000, ByteOffset 4 and ByteLength 4 test 0x1000 and
                // 0x1007; null areas leave it false.
                if (memoryMaps != null)
                {
                    foreach (var area in memoryMaps)
                    {
                        if (IsContained(Address, area) && IsContained((Address + ByteOffset + ByteLength - 1), area))
                        {
                            IsInFlashMemory = true;
                            break;
                        }                        
                    }
                }
            }

            BoardID = boardId;
            return GetRciItem();
        }

        /// <summary>
        /// Returns whatever the most recent PrepareRciItem call left in the static properties, so
        /// that call must come first.
        /// </summary>
        public static RemoteControlItem GetRciItem()
        {
            return new RemoteControlItem()
                {
                    Id = Name,
                    ByteLen = ByteLength,
                    ByteOffset = ByteOffset,
                    BitLen = BitLength,
                    BitOffset = BitOffset,
                    ParentValueLen = ParentValueLength,

                    DeltaMS = Period,
                    Address = Address,
                    Bank = Bank,
                    BoardId = BoardID,
                    IsInFlashMemory = IsInFlashMemory
                };
        }

        public static RemoteControlItem GetRci(MonitoredVariable pmr, string variableReferenceSymbol)
        {
            RemoteControlItem RemoteControlItem = null;
            // Here service data is compared case-sensitively, and Last throws when no board
            // matches.
            var variables = Program.protocol.ConnectedBoards.Where(b => b.Id == pmr.Id && b.SWIdentity.ServiceData == pmr.ServiceData).Last().SymbolVariables;
            var mcuMapItem = Program.protocol.ConnectedBoards.Where(b => b.Id == pmr.Id && b.SWIdentity.ServiceData == pmr.ServiceData).LastOrDefault().MCUMemoryArea;

            if (variables.Variables.ContainsKey(variableReferenceSymbol))
            {
                var symVariable = variables.Variables[variableReferenceSymbol];

                if (symVariable != null)
                {
                    // The item is built with a fixed 1000 ms period and no bit fields, then passed
                    // to the table processor's Read; a missing symbol returns null.
                    RemoteControlItem = PrepareRciItem(pmr.Name, pmr.Size, pmr.MemoryOffSet, 0, 0, 0, 1000, (int)symVariable.PhysicalAddress, pmr.Id, mcuMapItem);
                    Program.protocol.TableProcessor.Read(RemoteControlItem);
                }
            }
            return RemoteControlItem;
        }

        /// <summary>
        /// Both area bounds are inclusive.
        /// </summary>
        public static bool IsContained(this int value, MemoryArea area)
        {
            bool toRtn = false;

            if (value >= area.FirstAddress && value <= area.LastAddress)
            {
                toRtn = true;
            }

            return toRtn;
        }

        public static int RequireBank(this int value, int address)
        {
            if (address <= 65535)
            {
                return value = 0;
            }
            return value = 1;
        }

        public static int RequireAddress(this int value, int address)
        {
            if (address <= 65535)
            {
                return value = address;
            }
            return value = address - 65536;
        }

        /// <summary>
        /// Address 65530 with ByteOffset 10 gives 65540, which throws.
        /// </summary>
        public static void RequireStartAddress(this int value)
        {
            if ((value + ByteOffset) > 65535)
            {
                throw new cDiagnostic.SideKickException(Name + Environment.NewLine + Environment.NewLine + Resources.InvalidMemoryStartAddress);
            }
        }

        public static void RequireAddressRange(this int value)
        {
            // A zero byte length skips the check. Address 65000, offset 0 and length 600 end at
            // 65599, which throws.
            if (ByteLength > 0)
            {
                if ((value + ByteOffset + ByteLength - 1) > 65535)
                {
                    throw new cDiagnostic.SideKickException(Name + Environment.NewLine + Environment.NewLine + Resources.InvalidMemoryRange);
                }
            }
        }
    }
}
