/*
 * Execute takes settings and returns nothing, so the board, firmware and hardware ids come out
 * only through the read-only properties.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IRetrieveInfo {

        byte BoardId {get;}

        void Execute (ISettings settings);

        string FirmwareId {get;}

        string HardwareId {get;}
    }
}
