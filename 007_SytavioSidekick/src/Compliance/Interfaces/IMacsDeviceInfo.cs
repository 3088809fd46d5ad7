/*
 * A MACS device's full description together with a settable connected flag.
 */
using System;

namespace Sytavio.Sidekick.Compliance.Interfaces
{
    public interface IMacsDeviceInfo
    {
        String FullDescription { get; }
        Boolean Connected { get; set; }
    }
}
