/*
 * Lists the symbol file formats this library distinguishes, each tagged with a Description
 * attribute that carries its human-readable display name.
 */
using System.ComponentModel;
using Sytavio.Libraries.Symbol.Common;
namespace Sytavio.Libraries.Symbol.Common
{
    public enum SymbolFileType
    {
        /// <summary>
        /// Unknown is declared first, so it is the value 0 and the default of any uninitialized
        /// SymbolFileType.
        /// </summary>
        [Description("Unknown")] Unknown,
        [Description("Cosmic Old")] CosmicOld,
        [Description("Cosmic Custom Thai")] CosmicThai,
        [Description("Cosmic New")] CosmicNew,
        [Description("Cosmic New Extended")] CosmicNewExtended,
        [Description("IAR")] IAR,
        [Description("XYM")] XYM,
    };//SymbolFileType

}//namespace Sytavio.Libraries.Symbol.Common
