/*
 * Describes a platform by name, its supported programming modes and an optional default mode.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces
{
    public class PlatformInfo
    {
        public string Name { get; set; }
        public ProgrammingMode[] SupportedModes { get; set; }
        public ProgrammingMode? DefaultMode { get; set; }
    }
}
