/*
 * Pairs a file path with the memory type it targets, held as two public mutable fields.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.Arguments
{
    public struct PathAndType
    {
        public string path;
        public MemoryType type;

        public PathAndType (string path, MemoryType type)
        {
            this.path = path;
            this.type = type;
        }
    }
}
