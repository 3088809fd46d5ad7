namespace Sytavio.Sidekick.Compliance
{
    using Sytavio.RENBETIX.Macs;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
    using Sytavio.Sidekick.Compliance.Implementations;
    using Sytavio.Sidekick.Compliance.Interfaces;
    using Unity;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /*
     * On SendMacsMessage, Body[0] = OPcode
     */
    class MacsMessageSender : IMacsMessageSender
    {
        #region Members

        /// <summary>
        /// Request bodies per test, sent with byte 0 as the opcode. A reply is matched on that same
        /// opcode, so the first byte must stay the request opcode. FactoryAlarm's array is shared
        /// and SendRequest overwrites its byte 2 with each alarm index.
        /// </summary>
        static readonly Dictionary<ComplianceTest, byte[]> Body = new Dictionary<ComplianceTest, byte[]>
                                                {
                                                    {ComplianceTest.AncRead_Firmware_ANC, new byte[]{0xf6, 0x02, 0x01}},
                                                    {ComplianceTest.AncRead_Configuration_ANC, new byte[]{0xf6, 0x02, 0x02}},
                                                    {ComplianceTest.AncRead_HW_ID,  new byte[]{0xf6, 0x02, 0x12}},
                                                    { ComplianceTest.FactoryAlarm, new byte[]{0x45, 0x02, 0x00}},
                                                };

        /// <summary>
        /// Number of leading reply bytes skipped before decoding the payload. With 3, a reply f6 03
        /// 01 41 42 leaves 41 42 for the ASCII interpretation. FactoryAlarm replies keep their byte
        /// 2, so it skips only 2.
        /// </summary>
        static readonly Dictionary<ComplianceTest, int> Displacement = new Dictionary<ComplianceTest, int>
                                                {
                                                    {ComplianceTest.AncRead_Firmware_ANC, 3},
                                                    {ComplianceTest.AncRead_Configuration_ANC, 3},
                                                    {ComplianceTest.AncRead_HW_ID, 3},
                                                    { ComplianceTest.FactoryAlarm, 2},
                                                };

        /// <summary>
        /// Expected byte 2 of a reply for each test. A null entry turns off the index check, which
        /// FactoryAlarm uses because its index changes per request.
        /// </summary>
        static readonly Dictionary<ComplianceTest, Byte?> AncIndex = new Dictionary<ComplianceTest, Byte?>
                                                {
                                                    {ComplianceTest.AncRead_Firmware_ANC, 0x01},
                                                    {ComplianceTest.AncRead_Configuration_ANC, 0x02},
                                                    {ComplianceTest.AncRead_HW_ID, 0x12},
                                                    { ComplianceTest.FactoryAlarm, null},
                                                };
        #endregion

        #region Dependencies

        [Dependency]
        public IMacsLibrary MacsLibrary { get; set; }

        [Dependency]
        public ITestSettings TestSettings { get; set; }

        [Dependency]
        public ILogger Logger { get; set; }

        [Dependency]
        public IMacsAddressInterpreter Interpreter { get; set; }
        
        #endregion

        #region Dependencies

        [Dependency]
        public IReportPublisher Publisher { get; set; }
        
        [Dependency]
        public IByteTranslator ByteTranslator { get; set; }
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the detected AMI devices
        /// </summary>
        public MacsDeviceCollection Devices { get; set; }

        /// <summary>
        /// Gets or sets the selected device
        /// </summary>
        public IMacsDeviceInfo Selected_Dev { get; set; }

        #endregion

        #region Operations

        /// <summary>
        /// Sends a message towards the refrigerator and reads the answer
        /// </summary>
        /// <param name="complianceTest">Test running</param>
        /// <returns> Operation result of the message sending</returns>
        public MacsOperationResult CheckMessage(ComplianceTest complianceTest)
        {
            // Only this single request is sent. Channels must already be set up, or no device is
            // Connected and nothing is published.
            MacsOperationResult operationResult = this.SendRequest(complianceTest);

            return operationResult;
        }

        /// <summary>
        /// Gets the MAC AMI module information if connected
        /// </summary>
        /// <returns>Channel information</returns>
        public MacsOperationResult GetChannels()
        {
            MacsOperationResult operationResult = new MacsOperationResult { Success = true };

            // These are filled by the library call. channelsNr stays 0 when the call fails, and
            // that reports no channel.
            byte channelsNr = 0;
            uint[] locationId = new uint[] { };
            System.Collections.Specialized.StringCollection channelsDesc = null;

            // Clean the connected AMI modules
            this.Devices = new MacsDeviceCollection();

            // Get the list of available channels
            this.Execute(ref operationResult, "DMacsGetAvailableChannels", () => { return this.MacsLibrary.DMacsGetAvailableChannels(ref channelsNr, out channelsDesc, out locationId); });

            // The device loop runs only when channels were reported, so channelsDesc is read only
            // after a successful listing.
            if (channelsNr == 0)
            {
                operationResult.Success = false;
                operationResult.Message = "No AMI device has been detected! Please check that your AMI device is connected to your computer. If it is connected then please disconnect and reconnect!";
                operationResult.StatusCode = GeneralResult.DMACS_CHANNEL_NOT_AVAILABLE;
            }
            else
            {
                for (short i = 0; i < channelsDesc.Count; i++)
                {
                    // The loop index becomes the channel number, so Setup's check against
                    // Devices.Count relies on numbering from 0 in list order.
                    var device = new MacsDeviceInfo(i, channelsDesc[i], locationId[i]);
                    this.Devices.Add(device);
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Executes support test in MacsApi.
        /// </summary>
        /// <returns>
        /// Operation result.
        /// </returns>
        public MacsOperationResult SupportTest()
        {
            MacsOperationResult result = new MacsOperationResult { Success = true };

            // The custom delegate lets driver-version warnings set their own message while the
            // returned code still drives retry and failure.
            this.Execute(ref result, "DMacsSupporTest", () =>
            {
                var generalResult = this.MacsLibrary.DMacsSupportTest();

                // driver version mismatch
                if (generalResult == GeneralResult.DMACS_DRIVER_NOT_FOUND || generalResult == GeneralResult.DMACS_FTD2XX_DLL_NOT_FOUND)
                {
                    // Both codes differ from DMACS_OK, so Execute retries and then overwrites this
                    // Message with its generic failure text. Success ends up false either way.
                    result.Success = false;
                    result.Message = "Warning: Please, install latest version of USB driver in order to access the complete set of Diagnostic functionality and the entire range of supported home appliances!";
                }

                return generalResult;
            });

            return result;
        }

        /// <summary>
        /// Invokes setup method on the selected Channel
        /// </summary>
        /// <returns>Operation result</returns>
        public MacsOperationResult Setup()
        {
            MacsOperationResult operationResult = new MacsOperationResult { Success = true };

            // Clean the devices
            operationResult = this.GetChannels();

            // GetChannels always replaces Devices with a new collection, so this check passes even
            // when no channel was found. GetCurrentDevice then finds nothing and the else branch
            // marks failure.
            if (this.Devices != null || operationResult.Success)
            {
                // Get the current connected device if it is not already connected
                IMacsDeviceInfo device = this.GetCurrentDevice();

                if (device != null && !device.Connected)
                {
                    // Number, Description and LocationID are on the concrete MacsDeviceInfo, so
                    // the device must be that type.
                    short ch = (device as MacsDeviceInfo).Number;
                    string description = (device as MacsDeviceInfo).Description;
                    uint locationID = (device as MacsDeviceInfo).LocationID;

                    // Setup the new connection
                    this.Execute(ref operationResult, "SetupDMacsCom", () =>
                    {
                        var generalResult = GeneralResult.DMACS_OK;

                        if (ch >= this.Devices.Count)
                        {
                            return GeneralResult.DMACS_CHANNEL_NOT_AVAILABLE;
                        }

                        // ch is passed by reference, so the library may change it, and the later
                        // SetMacsAddress uses the updated value.
                        generalResult = this.MacsLibrary.SetupDMacsCom(description, locationID, 0xFFFF, ref ch);
                        
                        if (generalResult == GeneralResult.DMACS_OK)
                        {
                            device.Connected = true;
                            this.Selected_Dev = device;
                        }

                        return generalResult;
                    });

                    // Execute skips this when the connection setup failed, so the address is set
                    // only on a channel that was opened.
                    this.Execute(ref operationResult, "SetMacsAddress", () => { return this.MacsLibrary.SetMacsAddress(ch, this.TestSettings.MacsUnitCode, this.TestSettings.MacsDistCode); });
                }
                else
                {
                    operationResult.Success = false;
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Invokes tear down method on the selected device
        /// </summary>
        /// <returns>Operation result</returns>
        public MacsOperationResult TearDown()
        {
            MacsOperationResult operationResult = new MacsOperationResult { Success = true };

            if (this.Selected_Dev != null && this.Selected_Dev.Connected)
            {
                short ch = (this.Selected_Dev as MacsDeviceInfo).Number;

                this.Execute(ref operationResult, "ResetDMacsCom", () => { return this.MacsLibrary.ResetDMacsCom(ch); });

                // A channel already closed still counts as disconnected here, but Execute has already
                // marked the result as failed for that code.
                if (operationResult.StatusCode == GeneralResult.DMACS_OK || operationResult.StatusCode == GeneralResult.DMACS_CHANNEL_ALREADY_CLOSE)
                {
                    this.Selected_Dev.Connected = false;
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Sends a requests and gets the answer from the MacsServer
        /// </summary>
        /// <param name="complianceTest">Test running</param>
        /// <returns>Operation result of the test</returns>
        private MacsOperationResult SendRequest(ComplianceTest complianceTest)
        {
            MacsOperationResult result = new MacsOperationResult { Success = true };

            // The shared static array is passed on directly, so alarm indexes written below stay
            // in it after the call.
            byte[] body = MacsMessageSender.Body[complianceTest];

            if (complianceTest == ComplianceTest.FactoryAlarm)
            {
                var operations = new List<MacsOperationResult>();
                // Indexes run from 0 to MacsAlarmMaximumIndex inclusive, so a maximum of 4 sends 5
                // requests. The byte counter would never exceed a maximum of 255, so the loop
                // would not end.
                for (byte i = 0; i <= this.TestSettings.MacsAlarmMaximumIndex; i++)
                {
                    this.Logger.Log("Sending FACTORY_ALARM with index {0}...", i);
                    body[2] = i;
                    operations.Add(this.SendRequestAndGetAnswer(complianceTest, body, i));
                }

                // Every index is attempted even after a failure, and only the last error message
                // is reported.
                var errorMessages = operations.Where(r => !r.Success).Select(r => r.Message);

                if (errorMessages.Count() > 0)
                {
                    result.Success = false;
                    result.Message = errorMessages.Last();
                }
            }
            else
            {
                result = this.SendRequestAndGetAnswer(complianceTest, body);
            }

            return result;
        }

        /// <summary>
        /// Invokes callback functions and retries if attempts were provided
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="macsFunc">The macs func.</param>
        public void Execute(ref MacsOperationResult result, string functionName, Func<GeneralResult> macsFunc)
        {
            this.Execute(ref result, functionName, GeneralResult.DMACS_OK, macsFunc);            
        }

        /// <summary>
        /// Invokes callback functions and retries if attempts were provided.
        /// </summary>
        /// <param name="result">Operation result.</param>
        /// <param name="functionName">Function name to execute.</param>
        /// <param name="successResult">Success result.</param>
        /// <param name="macsFunc">Callback function to execute</param>
        public void Execute(ref MacsOperationResult result, string functionName, GeneralResult successResult, Func<GeneralResult> macsFunc)
        {
            // Once a step has failed, later steps are skipped, so a chain of Execute calls stops
            // at the first error.
            if (result.Success)
            {
                GeneralResult generalResult = successResult;
                uint timesTryingOperation = this.TestSettings.MacsOperationAttempts;

                // Attempts must be at least 1. The first call is not counted, so N attempts give
                // up to N+1 calls with N sleeps.
                System.Diagnostics.Trace.Assert(timesTryingOperation != 0);

                // If any error on any step, break the test; just in case we have a valid generalResult from a previous test
                generalResult = macsFunc();
                for (; timesTryingOperation > 0 && generalResult != successResult; generalResult = macsFunc(), timesTryingOperation--)
                {
                    Thread.Sleep(this.TestSettings.MacsSleepTimeBetweenAttempts);
                    this.Logger.Log(LogLevel.Low, "Retrying calling MacsAPI.{0}", functionName, generalResult);
                }

                 // If the status code has changed and it is not warning, break operation
                if (generalResult != successResult)
                {
                    result.Success = false;
                    result.Message = string.Format("Failure while calling MacsAPI.{0} - returned code {1}", functionName, generalResult);
                    result.StatusCode = generalResult;
                }
            }
        }

        /// <summary>
        /// Gets the first device that is not connected yet, or the last device if all of them are connected.
        /// Returns null if there is no device.
        /// </summary>
        /// <returns>Found device.</returns>
        public IMacsDeviceInfo GetCurrentDevice()
        {
            // Get a device that is not connected yet
            IMacsDeviceInfo connectedDevice = null;

            if (this.Devices != null)
            {
                // If no device is unconnected, the loop ends holding the last device. An empty
                // collection returns null.
                IEnumerator enumerator = this.Devices.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    connectedDevice = (IMacsDeviceInfo)enumerator.Current;
                    if (connectedDevice != null)
                    {
                        if (!connectedDevice.Connected)
                        {
                            break;
                        }
                    }
                }
            }

            return connectedDevice;
        }

        /// <summary>
        /// Sends a requests and gets the answer from the MacsServer
        /// </summary>
        /// <param name="complianceTest">Test running</param>
        /// <param name="body">Message body to send</param>
        /// <returns>Operation result of the test</returns>
        private MacsOperationResult SendRequestAndGetAnswer(ComplianceTest complianceTest, byte[] body)
        {
            return this.SendRequestAndGetAnswer(complianceTest, body, 0);
        }

        /// <summary>
        /// Sends a requests and gets the answer from the MacsServer
        /// </summary>
        /// <param name="complianceTest">Test running</param>
        /// <param name="body">Message body to send</param>
        /// <param name="message_idx">the index of the message</param>
        /// <returns>Operation result of the test</returns>
        private MacsOperationResult SendRequestAndGetAnswer(ComplianceTest complianceTest, byte[] body, byte message_idx)
        {
            MacsOperationResult result = new MacsOperationResult { Success = true };

            // Go through the devices
            IEnumerator enumerator = this.Devices.GetEnumerator();

            // Send in all connected devices
            while (enumerator.MoveNext())
            {
                var connectedDevice = (IMacsDeviceInfo)enumerator.Current;

                if (connectedDevice != null && connectedDevice.Connected)
                {
                    short ch = (connectedDevice as MacsDeviceInfo).Number;

                    // Each connected device gets its own send and receive cycle, and one shared
                    // result carries failures across devices.
                    this.Execute(ref result, "SendMacsMessage", () => 
                        {
                            byte destinationUnit = this.Publisher.GetReport().BoardUnderTest;
                            byte sourceUnit = this.Interpreter.Encode(new MacsAddress { Unit = this.TestSettings.MacsUnitCode, Distinctive = this.TestSettings.MacsDistCode });
                            // The cast keeps only the low 8 bits of the length, so bodies longer
                            // than 255 bytes are not represented. The assert requires a non-empty
                            // body.
                            byte uiBodyLength = (byte)body.Length;
                            byte numErrors = 0;
                            System.Diagnostics.Trace.Assert(uiBodyLength > 0);

                            this.Logger.Log(LogLevel.Low, "Sending message from unit 0x{0:X2} to unit 0x{1:X2} with body {2}", sourceUnit, destinationUnit, this.ByteTranslator.GetNumberInterpretation(body));
                            return this.MacsLibrary.SendMacsMessage(ch, destinationUnit, sourceUnit, uiBodyLength, body, this.TestSettings.MacsSendAttempts, ref numErrors);
                        });

                    // Get the response
                    string returnedData = null;
                    // Caps the polls at 100, each waiting up to 50 in the library call. Unrelated
                    // bus traffic uses up attempts, and a reply that never comes is published as
                    // N/A.
                    UInt32 maximumReceiveAttempts = 100;
                    while (maximumReceiveAttempts-- > 0)
                    {
                        byte pui8LDU = 0;
                        byte pui8LSU = 0;
                        byte pui8MacsMsgLen = 0;
                        byte[] ui8MacsMsg = null;
                        double pdMacsMsgTimeStamp = 0;

                        // Get the MAC message by forcing the reception of messages
                        Execute(ref result, "GetMacsMessage", GeneralResult.DMACS_OK, () => { return MacsLibrary.GetMacsMessage(ch, 50, ref pui8LDU, ref pui8LSU, ref pui8MacsMsgLen, out ui8MacsMsg, ref pdMacsMsgTimeStamp); });

                        if (result.Success)
                        {
                            returnedData = GetExpectedAnswer(complianceTest, pui8LDU, pui8LSU, pui8MacsMsgLen, ui8MacsMsg);
                            if (returnedData != null)
                            {
                                break;
                            }
                        }
                    }

                    string publishingKey = GetPublishingKey(complianceTest, message_idx);
                    // A value is always published, quoted text when a reply was found and N/A
                    // otherwise, so the report has an entry for every key.
                    this.Publisher.PublishExtra(publishingKey, returnedData != null ? "\"" + returnedData + "\"" : "N/A");
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the expected answer if follows the expected criteria
        /// </summary>
        /// <param name="complianceTest">Test running</param>
        /// <param name="destinationUnit">Destination Unit</param>
        /// <param name="sourceUnit">Source Unit</param>
        /// <param name="messageLength">Message Length</param>
        /// <param name="body">Message Body</param>
        /// <returns>The expected answer. Null if not expected answer.</returns>
        private string GetExpectedAnswer(ComplianceTest complianceTest, byte destinationUnit, byte sourceUnit, byte messageLength, byte[] body)
        {
            string result = null;
            
            // Only the first messageLength bytes are meaningful. An empty message makes the opcode
            // read below throw.
            byte[] fullMessageBytes = body.Take(messageLength).ToArray();
            byte requestedOpCode = fullMessageBytes[0];

            this.Logger.Log(LogLevel.Low, "Message intercepted: opCode 0x{0:X2} from unit 0x{1:X2} to unit 0x{2:X2} with body {3}", requestedOpCode, sourceUnit, destinationUnit, this.ByteTranslator.GetNumberInterpretation(fullMessageBytes));
            
            // Answer filtering criteria
            if (this.SourceAndDestinationMatch(sourceUnit, destinationUnit)// Unit and Dist codes should be equal
                && fullMessageBytes.Length > 2
                && fullMessageBytes[1] == 0x03) // OPcode for replys
            {
                this.Logger.Log(LogLevel.Low, "Message is a reply");
                if (requestedOpCode == Body[complianceTest][0]) 
                // Answer opcode should be the same as the request
                {
                    this.Logger.Log(LogLevel.Low, "Message is a reply with correct opCode");
                    Byte? idx = AncIndex[complianceTest];
                    // A reply with index 0 is also accepted for any test. The length check above
                    // only makes byte 2 present.
                    if (idx.HasValue == false || (fullMessageBytes[2] == idx.Value || fullMessageBytes[2] == 0x00))
                    {
                        this.Logger.Log(LogLevel.Low, "Message is a reply to the correct request");
                        // When the skip count is larger than the message, the result is an empty
                        // array rather than an error.
                        byte[] bodyMessage = fullMessageBytes.Skip(Displacement[complianceTest]).ToArray();
                        if (complianceTest == ComplianceTest.FactoryAlarm)
                        {
                            result = this.ByteTranslator.GetNumberInterpretation(bodyMessage);
                        }
                        else
                        {
                            result = this.ByteTranslator.GetAsciiInterpretation(bodyMessage);
                        }

                        this.Logger.Log("Reply contents: {0}", result);
                    }
                    else
                    {
                        this.Logger.Log(LogLevel.Low, "Message is a reply with wrong index (0x{0:X2} instead of 0x{1:X2})", fullMessageBytes[2], idx.Value);
                    }
                }
                else
                {
                    this.Logger.Log(LogLevel.Low, "Message is a reply to another request");
                }
            }

            return result;
        }

        private bool SourceAndDestinationMatch(byte sourceUnit, byte destinationUnit)
        {
            bool match = true;

            // The reply must come from the board recorded in the report, the same unit requests
            // are addressed to.
            if (sourceUnit != this.Publisher.GetReport().BoardUnderTest)
            {
                match = false;
                this.Logger.Log(LogLevel.Low, "Message does not come from the unit under test");
            }
            else
            {
                MacsAddress destinationDecoding = this.Interpreter.Decode(destinationUnit);

                // Unit 0 is taken as a broadcast and accepted without checking the distinctive
                // code.
                if (destinationDecoding.Unit == 0x00)
                {
                    this.Logger.Log(LogLevel.Low, "Message is a broadcast so we can accept it");
                }
                else if (destinationDecoding.Unit != this.TestSettings.MacsUnitCode)
                {
                    this.Logger.Log(LogLevel.Low, "Message destination unit is 0x{0:X2} and NOT the PC unit (0x{1:X2})", destinationDecoding.Unit, this.TestSettings.MacsUnitCode);
                    match = false;
                }
                else if (destinationDecoding.Distinctive != this.TestSettings.MacsDistCode)
                {
                    this.Logger.Log(LogLevel.Low, "Message destination distinctive  0x{0:X2} and NOT the PC distinctive (0x{1:X2})", destinationDecoding.Distinctive, this.TestSettings.MacsDistCode);
                    match = false;
                }
            }

            return match;
        }

        private static string GetPublishingKey(ComplianceTest complianceTest, byte message_idx)
        {
            // Tests without a case publish under an empty key.
            string result = "";

            switch (complianceTest)
            {
                case ComplianceTest.AncRead_Configuration_ANC:
                    result = "Configuration ANC";
                    break;
                case ComplianceTest.AncRead_Firmware_ANC:
                    result = "Firmware ANC";
                    break;
                case ComplianceTest.AncRead_HW_ID:
                    result = "HW ID";
                    break;

                case ComplianceTest.FactoryAlarm:
                    // Each alarm index gets its own key, for example index 3 gives "Alarm 3".
                    result = "Alarm " + message_idx;
                    break;
            }

            return result;
        }

        #endregion
    }
}
