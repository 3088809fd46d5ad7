/*
 * Programs contents split by sector; PrepareForProgramming turns a sector list into the list to
 * program.
 */
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components
{
    public interface ISectorContentsProgrammer
    {
        void Execute(SectorContents[] srec_contents_by_sector);
        SectorContents[] PrepareForProgramming(SectorContents[] contents);
    }
}
