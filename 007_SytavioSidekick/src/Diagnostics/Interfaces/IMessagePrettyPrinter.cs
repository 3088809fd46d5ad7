/*
 * Declares text formatting of a MacsMessage in a PrintStyle, after Setup supplies a maximum
 * message-name length; only Print and GetPreamble default to Linear, and GetContents needs an
 * explicit style.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using Protocols.Macs;

    public interface IMessagePrettyPrinter
    {
        void Setup(
            int maxMessageNameLength);

        string Print(
            MacsMessage message,
            PrintStyle style = PrintStyle.Linear);

        string GetPreamble(
            MacsMessage message,
            PrintStyle style = PrintStyle.Linear);

        string GetContents(
            MacsMessage message,
            PrintStyle style);
    }
}
