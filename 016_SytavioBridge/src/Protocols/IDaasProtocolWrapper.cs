namespace Sytavio.Bridge.Protocols
{
    /// <summary>
    /// Defines a wrapper that encapsulates the daas protocol.
    /// </summary>
    public interface IDaasProtocolWrapper
	{
        /// <summary>
        /// Gets the protocol instance wrapped by this class.
        /// </summary>
        /// <value>
        /// The wrapped protocol.
        /// </value>
        DaasProtocol WrappedProtocol { get; }

        /// <summary>
        /// Gets or sets the maximum allowed baud rate.
        /// </summary>
        /// <value>
        /// The maximum allowed baud rate.
        /// </value>
        uint? MaximumAllowedBaudRate { get; set; }

        /// <summary>
        /// Determines whether the wrapped protocol will call ResetBoard as well to
        /// assure a more stable communication. For safety purposes, the default
        /// value is false.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable board reset]; otherwise, <c>false</c>.
        /// </value>
        bool EnableBoardReset { get; set; }
    }
}
