/*
 * For one platform and mode, picks the matching settings type and algorithm type from the grouped
 * candidates.
 */
namespace Sytavio.MIT.Components.DynamicLoading
{
    using Sytavio.MIT.Interfaces.Utilities;

    public interface ITypeMatcher
    {
        TypePair Match(string platform, PlatformTypes[] settTypes, PlatformTypes[] algoTypes, ProgrammingMode mode = ProgrammingMode.Default);
    }
}
