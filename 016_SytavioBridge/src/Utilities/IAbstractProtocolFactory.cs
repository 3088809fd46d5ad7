namespace Sytavio.Bridge.Utilities
{
    using Sytavio.Bridge.Protocols;

    using Sytavio.Bridge.ServiceData;

    /// <summary>
    /// Defines an auxiliary factory to instantiate the abstract algorithms.
    /// </summary>
    /// <seealso cref="Sytavio.Bridge.Utilities.IAbstractProtocolFactory" />
    public interface IAbstractProtocolFactory
	{
        /// <summary>
        /// Gets the protocol wrapper. This is only usable if you have requested
        /// to have the daas protocol wrapped when invoking <see cref="InstantiateAbstractProt"/> method.
        /// </summary>
        /// <value>
        /// The protocol wrapper.
        /// </value>
        IDaasProtocolWrapper ProtocolWrapper { get; }

        /// <summary>
        /// Does the same exact job as the AbstractProtocol constructor, except that it instantiates the protocol through
        /// an ITypeInstantiator.
        /// </summary>
        /// <param name="SDF">A reference to the current SDFManager.</param>
        /// <param name="ui32ActualTimeout">You should put something around 4000.</param>
        /// <param name="bridgeRecord">A reference to the currently selected bridge record.</param>
        /// <param name="_i32Port">The communication port.</param>
        /// <param name="programmingDevice">The programming device, which is C3 or C2 in 99% of the cases.</param>
        /// <returns>
        /// The abstract protocol instance or <c>null</c> in case no protocol
        /// is specified in the SDF manager instance.
        /// </returns>
        AbstractProtocol InstantiateAbstractProt(SDFManager SDF, uint ui32ActualTimeout, BridgeDataSet.BridgeDataTableRow bridgeRecord, int _i32Port, Sytavio.Bridge.ProgrammingDevice programmingDevice);

        /// <summary>
        /// Gets or sets whether to enable the protocol wrapping or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable protocol wrapping]; otherwise, <c>false</c>.
        /// </value>
        bool EnableProtocolWrapping { get; set;  }
	}
}
