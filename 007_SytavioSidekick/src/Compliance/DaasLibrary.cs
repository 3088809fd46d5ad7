/*
 * Forwards serial port setup and reset calls unchanged to the static DaasAPI and returns its
 * GeneralResult, so callers can reach them through IDaasLibrary.
 */
using Sytavio.RENBETIX.Daas;
namespace Sytavio.Sidekick.Compliance
{
    partial class DaasLibrary : IDaasLibrary
    {
        public GeneralResult SetupCom(short i16PortNr, uint ui32BaudRate, uint ui32CommTimeout)
        {
            return DaasAPI.SetupCom(i16PortNr, ui32BaudRate, ui32CommTimeout);
        }

        public GeneralResult ResetCom(short i16PortNr)
        {
            return DaasAPI.ResetCom(i16PortNr);
        }
    }
}
