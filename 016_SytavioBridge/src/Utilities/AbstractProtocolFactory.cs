using Sytavio.Bridge.Devices.FlashRunner;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.ServiceData;

namespace Sytavio.Bridge.Utilities
{
    /// <summary>
    /// Chooses the protocol object for a programming session. The SDF's first interface decides
    /// first; only when it is not DAAS does the device argument pick FlashRunner or WriteNow.
    /// Callers set EnableProtocolWrapping before instantiating; ProtocolWrapper then holds the
    /// wrapper created.
    /// </summary>
    public class AbstractProtocolFactory : IAbstractProtocolFactory
    {
        public AbstractProtocolFactory()
        {
            EnableProtocolWrapping = false;
            ProtocolWrapper = null;
        }

        public AbstractProtocol InstantiateAbstractProt(SDFManager SDF, uint ui32ActualTimeout, 
            BridgeDataSet.BridgeDataTableRow bridgeRecord, int _i32Port, ProgrammingDevice device)
        {
            AbstractProtocol protocol = null;
            int ai32ComPort = _i32Port;

            // DAAS takes precedence over the device argument; the port is narrowed to short, and
            // the first interface's default baud rate and the given timeout go to the constructor.
            if (SDF.Interfaces[0].Protocol == "DAAS")
            {
                var daasProt = new DaasProtocol((short)ai32ComPort, SDF.Interfaces[0].ui32DefaultBaudRate, ui32ActualTimeout);

                if (EnableProtocolWrapping)
                {
                    // The wrapper is itself a DaasProtocol, so it is both the returned protocol
                    // and the object kept in ProtocolWrapper for later access.
                    var daasWrapper = new DaasProtocolWrapper(daasProt);
                    daasProt = daasWrapper;   //wrapping the protocol requires this approach
                    ProtocolWrapper = daasWrapper;
                }

                protocol = daasProt;
            }
            else if (device == ProgrammingDevice.FlashRunner)
            {
                protocol = new FlashRunnerProtocol((short)_i32Port);
            }
            else if (device == ProgrammingDevice.WriteNow)
            {
                protocol = new WriteNowProtocol((short)_i32Port);
            }
            else
            {
                // Any non-DAAS protocol paired with another device, such as
                // DefaultProgrammingDevice or NotDefined, ends here.
                throw new BridgeException(bridgeRecord, "Unknown protocol name: " + SDF.Interfaces[0].Protocol + ".");
            }

            return protocol;
        }


        public bool EnableProtocolWrapping { get; set; }
        /// <summary>
        /// Null until a DAAS protocol is created with wrapping enabled; a later call without
        /// wrapping leaves the earlier wrapper in place.
        /// </summary>
        public IDaasProtocolWrapper ProtocolWrapper { get; private set; }
    }
}
