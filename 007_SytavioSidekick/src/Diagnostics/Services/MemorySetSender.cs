using System;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.Custom;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Unity;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    /// <summary>
    /// Writes memory of a board with a MEMORY set message from the tool, sent at once on the bus; the
    /// address takes the two bytes the message has, so it must be below 0x10000.
    /// </summary>
    internal class MemorySetSender : IMemorySetSender
    {
        [Dependency]
        public IMacsBusController BusController { get; set; }

        [Dependency]
        public IMacsAddressInterpreter Interpreter { get; set; }

        public bool Send(BoardId board, uint address, byte[] contents)
        {
            if (address > UInt16.MaxValue)
            {
                throw new DiagnosticsException("Address 0x{0:X} does not fit in a MEMORY set message", address);
            }

            var message = new MEMORY_set((byte)(address >> 8), (byte)address, contents)
            {
                Source = this.Interpreter.Encode(Boards.Info[BoardId.TS1].Address),
                Destination = this.Interpreter.Encode(Boards.Info[board].Address)
            };
            return this.BusController.SendMessage(message).Success;
        }
    }
}
