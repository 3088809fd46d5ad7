namespace Sytavio.Bridge.Utilities
{
    using Sytavio.Bridge.Algorithms;

    using Sytavio.Bridge.Protocols;
    using Sytavio.Bridge.ServiceData;

    /// <summary>
    /// Auxiliary factory to instantiate the abstract algorithms.
    /// </summary>
    /// <seealso cref="Sytavio.Bridge.Utilities.IAbstractAlgorithmFactory" />
    public interface IAbstractAlgorithmFactory
	{
        /// <summary>
        /// Gets or sets the instantiator factory to use in this instance.
        /// </summary>
        /// <value>
        /// The instantiator factory.
        /// </value>
        ITypeInstantiatorFactory InstantiatorFactory { get; set; }

        /// <summary>
        /// Does the same exact job as the AbstractAlgorithm constructor, except that it instantiates the algorithm through
        /// an ITypeInstantiator.
        /// </summary>
        /// <param name="sdfManager">An SDF manager that points to 1) an .SRC file that contains the serialised abstract container type; and 2) an .SPF file that contains the serialised concrete algorithm type of your choice.</param>
        /// <param name="bridgeRecord">A reference to the currently selected bridge record.</param>
        /// <param name="extraVerifyPercentage">How much testcase you want to execute after the programming. Please refer to
        /// the .INI driver on which concrete values to use.</param>
        /// <param name="mcuIndex">The index of the microcontroller we are currently working on, 0 by default.</param>
        /// <param name="mcuCount">How many microcontrollers does your device pack. 1 by default, unless it is a multichip MCU (e.g. GOF04).</param>
        /// <param name="algorithmName">(Optional) The algorithm Name.</param>
        /// <param name="abstractProt">(Optional) The already pre-instantiated protocol object.</param>
        /// <param name="bAlwaysReplaceFirmware">(Optional). Whether to always replace the firmware. True by default.</param>
        /// <param name="bSkipVerifyAfterProgramming">(Optional). Whether to skip the verification after programming. False by default.</param>
        /// <param name="bStoreIdData">(Optional). Whether to store the firmware data in Bridge's DB. True by default.</param>
        /// <param name="bWriteFlash">(Optional). Indicates whether to dll will write to flash or not.</param>
        /// <param name="bEraseBeforeProgramming">
        /// Indicates whether the algorithm should erase the flash before programming or not.
        /// This parameter leaves space for user selection in case user has requested to program a product with the
        /// algorithm that does not perform flashing.
        /// </param>
        /// <param name="bLog">
        /// Indicates whether the dll should log its internal state or not.
        /// </param>
        /// <param name="logFile">
        /// The log file to use in case the dll is to log its internal state.
        /// </param>
        IAbstractAlgorithm InstantiateAbstractAlgorithm(SDFManager sdfManager, BridgeDataSet.BridgeDataTableRow bridgeRecord, int extraVerifyPercentage, int mcuIndex, int mcuCount, string algorithmName, AbstractProtocol abstractProt, bool bAlwaysReplaceFirmware, bool bSkipVerifyAfterProgramming, bool bStoreIdData, bool bWriteFlash, bool? bEraseBeforeProgramming, bool bLog, string logFile, bool hardwareTest = false);
    }
}
