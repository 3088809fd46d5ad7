/*
 * Exposes one read-only byte array, Encoding; ILogger.LogStreamPacket takes this type.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IStreamPacket {

        byte[] Encoding {get;}
    }
}
