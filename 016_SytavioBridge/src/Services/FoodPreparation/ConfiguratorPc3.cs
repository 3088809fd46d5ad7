namespace Sytavio.Bridge.Services.FoodPreparation {
    using System;
    using System.Diagnostics;

    using Sytavio.Bridge.Interfaces;
    using Sytavio.Bridge.Interfaces.FoodPreparation;
    using Sytavio.Bridge.Protocols;
    using Sytavio.Bridge.Utilities;
    using Sytavio.RENBETIX.Macs;

    /// <summary>
    /// Implements the MACS board configuration for the PC3 interface.
    /// </summary>
    ///
    /// <remarks>
    /// Implements the IConfiguratorPc3 interface.
    /// </remarks>
    internal class ConfiguratorPc3 : IConfiguratorPc3 {
        #region Properties

        /// <summary>
        /// Mac's channel id (0-indexed).
        /// </summary>
        private const short DefaultChannelIdx = 0;

        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        public IBridgeLogger Logger { get; set; }

        /// <summary>
        /// Gets or sets the Macs library implementation.
        /// </summary>
        public IMacsLibrary MacsLibrary { get; set; }

        /// <summary>
        /// Gets or sets the deserializer of the MACS configuration message.
        /// </summary>
        public IMacsMessageDeserializerForPc3 Deserializer { get; set; }

        /// <summary>
        /// Gets or sets the Bridge protocol.
        /// </summary>
        private AbstractProtocol Protocol { get; set; }

        /// <summary>
        /// Gets or sets descriptor for the device found available on the MAC channel.
        /// </summary>
        private MacsDeviceDescr Device { get; set; }

        #endregion (Properties)

        #region Methods: Exposed

        /// <summary>
        /// Sets the element up.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        public void Setup(AbstractProtocol protocol) {
            this.Protocol = protocol;
        }

        /// <summary>
        /// Configures the board with the MACS message specified.
        /// </summary>
        ///
        /// <param name="message">The configuration message.</param>
        public void ConfigureWithMacsMessage(string message) {
            // InitializeMacsLibrary closes the protocol and takes over the channel. The finally
            // block always resets the channel and reopens the protocol, even when initialization
            // or sending throws.
            try {
                InitializeMacsLibrary();
                SendMessage(message);
            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                FinalizeMacsLibrary();
            }
            // This is reached only when no exception escaped, so the completion message means the
            // message was actually sent.
            Logger.Log(100, "BoardConfiguration completed.");
        }

        #endregion (Methods: Exposed)

        #region Methods: Helpers

        /// <summary>
        /// Sends the message specified to the device.
        /// </summary>
        ///
        /// <param name="message">The configuration message.</param>
        private void SendMessage(string message) {
            Logger.Log(50, "Sending configuration message...");

            var msg = this.Deserializer.Deserialize(message);

            // Device is assigned by InitializeMacsLibrary, which always runs before SendMessage.
            Trace.Assert(this.Device != null);
            Trace.Assert(msg.Body != null);

            // send_attempts starts at zero and is passed by reference. Its value after the call is
            // not read here.
            byte send_attempts = 0;
            GeneralResult result = this.MacsLibrary.SendMacsMessage(this.Device.ChannelIdx, msg.Destination, msg.Source, (byte)msg.Body.Length, msg.Body, 5, ref send_attempts);
            if (result != GeneralResult.DMACS_OK) {
                throw new BridgeException(string.Format("The procedure for sending the MACS message " +
                    "to configure the board has returned the following result: {0}", result));
            }
        }

        /// <summary>
        /// Initializes the macs library.
        /// </summary>
        private void InitializeMacsLibrary() {
            Logger.Log(0, "BoardConfiguration starting...");

            // The Bridge protocol is closed while the MACS library owns the channel.
            // FinalizeMacsLibrary reopens it, so Setup must have been called first.
            Protocol.Close();

            Logger.Log(5, "Getting the list of available MACS communication channels...");
            // Device is assigned before the reset and setup steps. If either of them throws,
            // FinalizeMacsLibrary can still reset the chosen channel.
            Device = GetCandidateDevice();

            Logger.Log(10, "Resetting the chosen channel (i.e., channel {0})...", Device.ChannelIdx);
            // The reset result is only logged. A failed reset does not stop channel setup.
            GeneralResult reset_result = ResetChannel();
            Logger.Log(15, "Resetting returned the result {0}.", reset_result);

            Logger.Log(20, "Opening the chosen channel...");
            SetupChannel();
        }

        /// <summary>
        /// Finalizes the macs library.
        /// </summary>
        private void FinalizeMacsLibrary() {
            Logger.Log(80, "Finalizing...");
            // Device is null only if no candidate was ever found on this instance. In that case
            // there is no channel to reset.
            if (Device != null) {
                GeneralResult reset_result = ResetChannel();
                Logger.Log(90, "Resetting returned the result {0}.", reset_result);
            }
            // The protocol is reopened whatever the outcome, including after a failed
            // initialization.
            Protocol.Open();
        }

        /// <summary>
        /// Setups the macs channel.
        /// </summary>
        private void SetupChannel() {
            short channel_idx = Device.ChannelIdx;
            // channel_idx is passed in and may be changed by the call, so it is checked
            // afterwards.
            GeneralResult setup_result = this.MacsLibrary.SetupDMacsCom(Device.Description, Device.Location, ushort.MaxValue, ref channel_idx);
            if (setup_result != GeneralResult.DMACS_OK) {
                throw new BridgeException(string.Format("Failure while initializing MACS communication: " +
                    "SetupDMacsCom returned the result {0}", setup_result));
            }
            // Only the default channel 0 is accepted. Any other channel index is treated as a
            // setup failure.
            if (channel_idx != DefaultChannelIdx) {
                throw new BridgeException(string.Format("Failure while initializing MACS communication: " +
                    "SetupDMacsCom returned the channel {0} instead of the expected defaul({1})", channel_idx, DefaultChannelIdx));
            }
        }

        /// <summary>
        /// Resets the macs channel.
        /// </summary>
        ///
        /// <returns>
        /// general result.
        /// </returns>
        private GeneralResult ResetChannel() {
            return this.MacsLibrary.ResetDMacsCom(Device.ChannelIdx);
        }

        /// <summary>
        /// Gets a candidate device to configure.
        /// </summary>
        ///
        /// <returns>
        /// The candidate device.
        /// </returns>
        private MacsDeviceDescr GetCandidateDevice() {
            // The first reported channel is always chosen, even when several are available.
            short device_idx = 0;
            byte device_count = 0;

            uint[] locations = new uint[0];
            System.Collections.Specialized.StringCollection device_descriptions = null;
            GeneralResult devices_result = this.MacsLibrary.DMacsGetAvailableChannels(ref device_count, out device_descriptions, out locations);
            if (devices_result != GeneralResult.DMACS_OK) {
                throw new BridgeException(string.Format("Failure while initializing MACS communication: " +
                    "DMacsGetAvailableChannels returned the result {0}", devices_result));
            }
            // A zero count is rejected here, before the description and location lists are
            // indexed.
            if (device_count == 0) {
                throw new BridgeException(string.Format("Failure while initializing MACS communication: " +
                    "DMacsGetAvailableChannels returned {0} channels available", device_count));
            }

            var device_descr = new MacsDeviceDescr {
                ChannelIdx = device_idx,
                Description = device_descriptions[device_idx],
                Location = locations[device_idx]
            };
            return device_descr;
        }

        #endregion (Methods: Helpers)

        #region Inner classes

        /// <summary>
        /// Describes a MACS device available on a given channel.
        /// </summary>
        private class MacsDeviceDescr {
            /// <summary>
            /// Gets or sets the channel idx.
            /// </summary>
            public short ChannelIdx { get; set; }

            /// <summary>
            /// Gets or sets the description of the device for the given channel.
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            /// Gets or sets the location of the device for the given channel.
            /// </summary>
            public uint Location { get; set; }
        }

        #endregion (Inner classes)
    }
}
