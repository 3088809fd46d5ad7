/*
 * Instantiate takes a bank and first and last addresses, all uint, and returns a MemoryArea.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface IMemoryAreaFactory {

        MemoryArea Instantiate (uint bank, uint first_addres, uint last_addres);
    }
}
