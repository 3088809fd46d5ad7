/*
 * Creates a MacsMessage from its source, destination, raw body and timestamp, and makes copies of
 * existing messages.
 */
namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs
{
    public interface IInstantiator
    {
        MacsMessage Instantiate(byte source, byte destination, byte[] body, double timestamp);
        MacsMessage Clone(MacsMessage message);
    }
}
