namespace Sytavio.Bridge.Protocols {
    using System;
    using System.Threading;

    /// <summary>
    /// Encapsulates a Protocol operation that has to be repeated in case of failure.
    /// </summary>
    ///
    /// <remarks>
    /// Attempts defaults to 3.
    /// InBetweenDelay defaults to 100ms.
    /// SuccessResult defaults to ok.
    /// </remarks>
    internal class ProtocolCommandRepeater {
        /// <summary>
        /// Default number of attempts for repeated protocol operations.
        /// </summary>
        private const int ProtocolOperationDefaultAttempts = 3;

        /// <summary>
        /// Default delay between attempts for the repeated protocol operation.
        /// </summary>
        private const int ProtocolOperationDefaultDelayBetweenAttempts = 100;

        /// <summary>
        /// Gets or sets the number of repetition for the operation.
        /// </summary>
        public int Attempts { get; set; }

        /// <summary>
        /// Gets or sets the amount of time (in ms) between each repetition.
        /// </summary>
        public int InBetweenDelay { get; set; }

        /// <summary>
        /// Gets or sets the result that has to be returned to report the operation as succeeded.
        /// </summary>
        public ProtocolResult SuccessResult { get; set; }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ProtocolCommandRepeater class.
        /// </summary>
        public ProtocolCommandRepeater() {
            this.Attempts = ProtocolOperationDefaultAttempts;
            this.InBetweenDelay = ProtocolOperationDefaultDelayBetweenAttempts;
            this.SuccessResult = ProtocolResult.OK;
        }

        #endregion (Constructors)

        #region Methods

        /// <summary>
        /// Executes the operation passed as parameter.
        /// </summary>
        ///
        /// <param name="action">The operation to execute.</param>
        ///
        /// <returns>
        /// The result returned by the last executed operation.
        /// </returns>
        public ProtocolResult Execute(Func<ProtocolResult> action) {
            // The action always runs at least once.
            var result = action.Invoke();
            // With the defaults this makes at most 3 calls and sleeps up to 2 x 100 ms. The loop
            // stops as soon as SuccessResult is returned. An Attempts value of 1 or less gives a
            // single call.
            for (int attempt = 1; result != SuccessResult && attempt < Attempts; result = action.Invoke(), attempt++) {
                // The sleep happens only between calls, never after the last one.
                Thread.Sleep(this.InBetweenDelay);
            }
            return result;
        }

        #endregion (Methods)
    }
}
