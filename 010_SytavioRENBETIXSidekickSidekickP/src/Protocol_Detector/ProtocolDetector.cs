/*
 * Decides which communication protocol an oven connection uses and returns the matching IProtocol
 * from ProtocolFactory. For cooking appliances it builds a fresh shared object factory and Macs
 * bus controller, rejects a first device described as an Appliance Universal Adapter, and picks
 * Macs when any device is present; with no device it tears the controller down and probes DAAS on
 * the configured serial port. Non-cooking appliances go straight to DAAS. Whatever the outcome,
 * the controller is torn down and both it and the shared factory are cleared, so each detection
 * call starts from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Soldenix.Wg.Lpd.Daas;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector
{
    public class ProtocolDetector
    {
        private IMacsBusController controller;
        private IMacsAddressInterpreter AddressInterpreter;
        /// <summary>
        /// Last Macs operation result, written by SendANC_READ and SupporTest.
        /// </summary>
        private Sytavio.Sidekick.Compliance.MacsOperationResult result;
        private IProtocol protocolResult;

        /// <summary>
        /// Detect communication interface standard the oven runs
        /// </summary>
        public IProtocol GetProtocolCommunication(bool is4Cooking)
        {
            try
            {
                ProtocolTypes determinedProtocol = ProtocolTypes.NOT_DEFINED_PROTOCOL;
                if (is4Cooking)
                {
                    //Prepare factory
                    SetupFactory();
                    //Prepare Macs bus controller
                    SetupBusController();

                    //Block Appliance Universal Adapter
                    if (controller.Devices.Count > 0)
                    {
                        // Only the first device is checked; the exception thrown here is caught
                        // below and rethrown as a new DiagnosticsException.
                        if (controller.Devices[0].FullDescription.Contains("Appliance Universal Adapter"))
                        {
                            throw new DiagnosticsException("Appliance Universal Adapter is not supported");
                        }
                    }

                    //Initialize examine machine type
                    if (controller.Devices.Count == 0)
                    {
                        determinedProtocol = ProtocolTypes.NOT_DEFINED_PROTOCOL;
                    }
                    else
                    {
                        determinedProtocol = ProtocolTypes.MACS_PROTOCOL;
                    }
                }
                else
                {
                    determinedProtocol = ProtocolTypes.DAAS_PROTOCOL;
                }

                //Select protocol
                switch (determinedProtocol)
                {
                    // Reached when the Macs controller found no device; the Macs resources are
                    // released before the DAAS probe opens the serial port.
                    case ProtocolTypes.NOT_DEFINED_PROTOCOL:
                        //Dispose all created macs resources
                        controller.Teardown();
                        //Waiting for COM port resource freeing up
                        while (controller.Devices.Count > 0 && controller.Devices[0].Connected == true)
                        {
                            continue;
                        }
                        //Trying to initiate DAAS connection
                        protocolResult = DAASMachineConnection();
                        break;
                    case ProtocolTypes.MACS_PROTOCOL:
                        protocolResult = ProtocolFactory.getProtocol(ProtocolTypes.MACS_PROTOCOL);
                        // A Macs result clears the COM port recorded in the shared status.
                        Program.currentStatus.COMPort = string.Empty;
                        break;
                    case ProtocolTypes.DAAS_PROTOCOL:
                        protocolResult = DAASMachineConnection();
                        break;
                }
            }
            //Cascading error messages, releasing macs and daas resources and clearing them
            catch (Soldenix.Wg.Lpd.Daas.ConnectionException ce)
            {
                // Each handler throws a new exception carrying only the original message.
                // Connection and Diagnostics exceptions keep their type, any other exception
                // becomes a plain Exception, and none keeps the inner exception or the original
                // stack trace.
                throw new Soldenix.Wg.Lpd.Daas.ConnectionException(ce.Message);
            }
            catch (DiagnosticsException ce)
            {
               // When the first parameter is a MacsOperationResult, GetErrorMessage turns its
               // status code into a user-facing message; otherwise the original message is kept.
               throw new DiagnosticsException(ce.Parameters != null && ce.Parameters.Length > 0 && ce.Parameters[0] is Sytavio.Sidekick.Compliance.MacsOperationResult
                   ? GetErrorMessage(ce.Parameters) : ce.Message);
            }
            catch (Exception ce)
            {
                throw new Exception(ce.Message);
            }
            finally
            {
               //Dispose created macs resources
               TearDown();
               //Clear Used resources
               controller = null;
                // Runs after every outcome, including the rethrows above, so the factory built by
                // SetupFactory does not outlive this call; TearDown also tolerates the null
                // controller of the DAAS-only path.
                Program.factory = null;
            }
            // Returns the field, which each switch branch assigns before control gets here.
            return protocolResult;
        }

       private string GetErrorMessage(object[] param)
       {
          Sytavio.Sidekick.Compliance.MacsOperationResult result = (Sytavio.Sidekick.Compliance.MacsOperationResult)param[0];
          string message = string.Empty;

          // Example: DMACS_DRIVER_NOT_FOUND and DMACS_NO_CONNECTION both map to No_USB_Driver; any
          // status not listed falls back to the result's own message.
          if (result.StatusCode == Sytavio.RENBETIX.Macs.GeneralResult.DMACS_NO_CONNECTION ||
              result.StatusCode == Sytavio.RENBETIX.Macs.GeneralResult.DMACS_DRIVER_NOT_FOUND)
          {
             message = global::SidekickPC.Localization.Resources.No_USB_Driver;
          }
          else if (result.StatusCode == Sytavio.RENBETIX.Macs.GeneralResult.DMACS_CHANNEL_NOT_AVAILABLE)
          {
             message = global::SidekickPC.Localization.Resources.No_AMI_Detected;
          }
          else if (result.StatusCode == Sytavio.RENBETIX.Macs.GeneralResult.DMACS_CONNECTION_ERROR)
          {
             //Retry connection
             message = global::SidekickPC.Localization.Resources.RetryConnectionMsg;
          }
          else
          {
             message = result.Message;
          }

          return message;
       }

       /// <summary>
       /// Detecting initiate DAAS machine communication
       /// </summary>
       /// <returns>DAAS protocol instance</returns>
       private IProtocol DAASMachineConnection()
       {
          IProtocol daasProtocol = null;

          // Connect followed straight away by Disconnect serves only as a probe; if Connect
          // throws, the exception leaves this method and no DAAS protocol is created.
          DaasTableProcessor daasConnection = new DaasTableProcessor(true, true, false);
          daasConnection.Connect(ApplicationSettings.Communication_SerialPort);
          daasConnection.Disconnect();

          daasProtocol = ProtocolFactory.getProtocol(ProtocolTypes.DAAS_PROTOCOL);
          return daasProtocol;
       }

        /// <summary>
        /// Getting list of boards which can be examined for ANC_READ Request
        /// </summary>
        /// <returns>List of adresses of available devices</returns>
        private IEnumerable<BoardId> GetBoardsToExamine()
        {
           // Keeps Boards.Info entries in the FoodPreparation product line whose key is one of the
           // listed board IDs and yields their keys in the dictionary's enumeration order; the
           // query is deferred and runs again each time it is enumerated.
           return Boards.Info.Where(i => i.Value.ProductLine == ProductLine.FoodPreparation &&
                                         (i.Key == BoardId.PowerLoadBoard ||
                                         i.Key == BoardId.FryPanController ||
                                         i.Key == BoardId.ConvectionOptions ||
                                         i.Key == BoardId.GeneratorOptions ||
                                         i.Key == BoardId.ControllerBoard ||
                                         i.Key == BoardId.ControllerBoardPLB ||
                                         i.Key == BoardId.InductionController ||
                                         i.Key == BoardId.GasRangeBoard
                                         || i.Key == BoardId.GasRangeBoardV2
                                         || i.Key == BoardId.GasRangeOptions
                                         || i.Key == BoardId.GasRangeOptionsV2)).Select(i => i.Key);
        }

        /// <summary>
        /// Declaring ANC_READ Request availability
        /// </summary>
        /// <returns>Discovered value type</returns>
        private ProtocolTypes SendANC_READ()
        {
            ProtocolTypes determinedProtocol = ProtocolTypes.NOT_DEFINED_PROTOCOL;
            //List of Macs addresses to examine the board
            IEnumerable<BoardId> addresses = GetBoardsToExamine();
            // Requires SetupFactory and SetupBusController to have run first, since
            // Program.factory and controller are used here without null checks.
            AddressInterpreter = Program.factory.GetInstance<IMacsAddressInterpreter>();
            List<MacsMessage> requests = new List<MacsMessage>();
            //Preparing Macs ANC_READ Requests
            foreach (BoardId address in addresses)
            {
               var request = new ANC_READ_request();
               request.ANC_TYPE = ANC_READ_request.ANC_TYPE_Enum.HARDWARE_1;
               // Every request names TS1 as its source and asks the target board for its
               // HARDWARE_1 ANC value, with both board addresses encoded by the interpreter.
               request.Source = this.AddressInterpreter.Encode(Boards.Info[BoardId.TS1].Address);
               request.Destination = this.AddressInterpreter.Encode(Boards.Info[address].Address);
               requests.Add(request);
            }
            //Sending Request by list of Macs addresses till answer
            foreach (var request in requests)
            {
                this.result = new Sytavio.Sidekick.Compliance.MacsOperationResult() { Success = true };
                this.result = controller.SendMessage(request);
                // The first board that answers with DMACS_OK settles on Macs and stops the
                // sending; if none does, NOT_DEFINED_PROTOCOL is returned and result holds the
                // last board's reply.
                if (this.result.StatusCode == Sytavio.RENBETIX.Macs.GeneralResult.DMACS_OK)
                {
                    determinedProtocol = ProtocolTypes.MACS_PROTOCOL;
                    break;
                }
            }
            return determinedProtocol;
        }

        /// <summary>
        /// Macs support test request
        /// </summary>
        private void SupporTest()
        {
            controller.SupportTest();
            result = new Sytavio.Sidekick.Compliance.MacsOperationResult() { Success = true };
            if (result.Success == false)
            {
                throw new DiagnosticsException(result.Message);
            }
        }

        /// <summary>
        /// Macs interface programmable channel reset operation
        /// </summary>
        private void ResetDMacsChannel()
        {
            // Blocks the calling thread for 500 ms after tearing the controller down.
            controller.Teardown();
            System.Threading.Thread.Sleep(500);
        }

        /// <summary>
        /// Creates a new object factory and sets it up
        /// </summary>
        private void SetupFactory()
        {
            // Replaces the shared Program.factory that SetupBusController and SendANC_READ resolve
            // from, so this must run before either of them.
            Program.factory = null;
            Program.factory = new Sytavio.Sidekick.Diagnostics.Services.ObjectFactory();
            Program.factory.Setup();
        }

        /// <summary>
        /// Bus controller setup
        /// </summary>
        private void SetupBusController()
        {
            controller = Program.factory.GetInstance<IMacsBusController>();
            // The failure handler is attached before Setup is called, so it is in place for the
            // controller's whole setup and use.
            controller.OnFailure += new OnFailureHandler(this.OnMacsControllerFailure);
            controller.Setup();
        }

        /// <summary>
        /// Processing exception when Macs layer catching mistakes
        /// </summary>
        /// <param name="exception"></param>
        private void OnMacsControllerFailure(Exception exception)
        {
            // Any exception from teardown or from closing the child form is written to the console
            // and not rethrown; controller is cleared in every case, so a later TearDown skips it.
            try
            {
                if (controller != null)
                {
                    controller.Teardown();
                }
                Program.Diagnostic.OnClosingMdiChildForm();
            }
            catch (Exception ex)
            {
               Console.WriteLine(ex.ToString());
            }
            finally
            {
               controller = null;
            }
        }

      /// <summary>
      /// Dispose all resources used in this instance
      /// </summary>
        private void TearDown()
        {
            if (controller != null)
            {
               controller.Teardown();
               // Waits one second after teardown; clearing the field makes further TearDown calls
               // do nothing.
               System.Threading.Thread.Sleep(1000);
               controller = null;
            }
        }

        //Temporary solution
        private void ShowException(string title, Exception exc)
        {
            // Title and message are joined with no separator, so the title must carry its own
            // trailing space or punctuation.
            MessageBox.Show(title + exc.Message, Application.ProductName, MessageBoxButtons.OK);
        }
    }
}
