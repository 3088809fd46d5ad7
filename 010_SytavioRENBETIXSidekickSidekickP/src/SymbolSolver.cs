/*
 * Turns a monitored variable into a Variable with the same symbol name and size, and an address
 * made by adding the memory offset to the physical address.
 */
using Sytavio.RENBETIX.Symbol;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    class SymbolSolver : ISolver
    {
        public Variable Prepare(MonitoredVariable pmr)
        {
            string symbolName = pmr.ReferenceSymbol;
            int size = pmr.Size;
            // Example: physical address 0x1000 with offset 0x20 gives 0x1020.
            uint address = pmr.PhysicalAddress + (uint)pmr.MemoryOffSet;
            return PrepareItem(symbolName, size, address);
        }
        private Variable PrepareItem(string name, int size, uint address)
        {
            Variable output = new Variable()
            {
                VariableName = name,
                Size = size,
                PhysicalAddress = address
            };

            return output;
        }
    }
}
