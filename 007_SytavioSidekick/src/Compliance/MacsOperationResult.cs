/*
 * Holds the outcome of one operation: a success flag, a message text and a GeneralResult status
 * code.
 */
using Sytavio.RENBETIX.Macs;

namespace Sytavio.Sidekick.Compliance
{
    public struct MacsOperationResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public GeneralResult StatusCode { get; set; }
    }
}
