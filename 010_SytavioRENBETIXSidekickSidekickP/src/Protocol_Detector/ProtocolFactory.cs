/*
 * Maps a detected ProtocolTypes value to a new protocol adapter and, as a side effect, records the
 * matching product line in Program.productLine. Undefined or unlisted types raise
 * SideKickException instead.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector
{
    public class ProtocolFactory
    {
        public static IProtocol getProtocol(ProtocolTypes pType)
        {
            switch (pType)
            {
                case ProtocolTypes.DAAS_PROTOCOL:
                    // The shared product line is set before the adapter is returned, so code
                    // reading Program.productLine afterwards sees the line of the last protocol
                    // requested.
                    Program.productLine = IHostInterface.ProductLine.DAAS;
                    return new DaasProtocolAdapterClass();

                case ProtocolTypes.MACS_PROTOCOL:
                    Program.productLine = IHostInterface.ProductLine.MACS;
                    return new MacsProtocolAdapterClass();

                // NOT_DEFINED_PROTOCOL gets its own message; both throwing paths leave
                // Program.productLine unchanged.
                case ProtocolTypes.NOT_DEFINED_PROTOCOL:
                    throw new cDiagnostic.SideKickException("Communication protocol not recognized.");

                default:
                    throw new cDiagnostic.SideKickException("The protocol " + pType.ToString() + " is not recognized.");
            }
        }
    }

}
