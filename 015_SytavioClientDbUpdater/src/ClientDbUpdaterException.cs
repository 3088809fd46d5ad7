using System;

namespace Sytavio.ClientDbUpdater
{
    /// <summary>
    /// A failure of an update or upload step. Failure names what went wrong; FailureDetails holds the
    /// values the translated message is formatted with, or null when the failure has none.
    /// </summary>
    public class ClientDbUpdaterException : Exception
    {
        public ClientDbUpdaterException(FileTransferFailure failure, params object[] failureDetails)
            : base(failureDetails != null && failureDetails.Length > 0
                ? failure + ": " + string.Join(", ", failureDetails)
                : failure.ToString())
        {
            this.Failure = failure;
            this.FailureDetails = failureDetails != null && failureDetails.Length > 0 ? failureDetails : null;
        }

        public FileTransferFailure Failure { get; private set; }

        public object[] FailureDetails { get; private set; }
    }
}
