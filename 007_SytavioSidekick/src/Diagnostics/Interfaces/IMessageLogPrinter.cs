/*
 * Declares a single method that renders the logged messages as one string.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    public interface IMessageLogPrinter
    {
        string PrintLoggedMessages();
    }
}
