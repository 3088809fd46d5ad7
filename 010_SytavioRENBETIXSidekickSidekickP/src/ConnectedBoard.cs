/*
 * Plain holder for one connected board's product line, optional board id, software identification,
 * symbol table and MCU memory areas; it has no behaviour of its own.
 */
using Sytavio.RENBETIX.Symbol;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Info associated with connected board for data storage
    /// </summary>
    public class ConnectedBoard
    {
        public IHostInterface.ProductLine ProductL { get; set; }
        public IHostInterface.BoardId? Id { get; set; }
        public IHostInterface.Identification SWIdentity { get; set; }
        public Symbols SymbolVariables { get; set; }
        public MemoryArea[] MCUMemoryArea { get; set; }
    }
}
