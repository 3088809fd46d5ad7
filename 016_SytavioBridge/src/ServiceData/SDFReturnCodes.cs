/*
 * Defines short-backed codes with explicit values zero through five, so each keeps its number if
 * members are reordered.
 */
namespace Sytavio.Bridge.ServiceData
{
    public enum SDFReturnCodes : short
    {
        MEM_MAP_OK = 0,
        MEM_MAP_BAD_MAP_DEFINITION = 1,
        MEM_MAP_BAD_REGION_DEFINITION = 2,
        MEM_MAP_UNDEFINED_ALGORITHM = 3,
        MEM_MAP_MISSING_FLASH_LOADER = 4,
        MEM_MAP_BAD_FLASH_LOADER_FORMAT = 5
    }
}
