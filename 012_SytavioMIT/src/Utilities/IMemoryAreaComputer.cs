using System.Linq;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    /// <summary>
    /// Computes set differences between collections of memory areas.
    /// </summary>
    public interface IMemoryAreaComputer
    {
        /// <summary>
        /// Subtract one set of memory areas from another
        /// </summary>
        /// <param name="minuend">reduced memory areas</param>
        /// <param name="subtrahend">areas to subtract from
        /// <paramref name="minuend"/></param>
        /// <returns>remaining areas from <paramref name="minuend"/>
        /// </returns>
        MemoryArea[] Subtract(MemoryArea[] minuend, MemoryArea[] subtrahend);
    }
}
