/*
 * Creates MemoryArea values, reordering the arguments: the factory takes the bank first, while the
 * MemoryArea constructor takes it last.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Factories
{
    class MemoryAreaFactory : IMemoryAreaFactory
    {
        public MemoryArea Instantiate(uint bank, uint first_addres, uint last_addres)
        {
            return new MemoryArea(first_addres, last_addres, bank);
        }
    }
}
