/*
 * Exposes a readable and writable setting of type SDFManager.McuAlgorithmSettings.
 */
using Sytavio.Bridge.ServiceData;

namespace Sytavio.Bridge.Utilities
{
    public interface IMcuProgrammingAlgorithm
    {
        SDFManager.McuAlgorithmSettings Settings { get; set; }
    }
}
