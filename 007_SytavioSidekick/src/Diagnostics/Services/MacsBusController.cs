#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

using Sytavio.RENBETIX.Macs;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Compliance.Implementations;
using Sytavio.Sidekick.Compliance.Interfaces;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Utilities;

using Unity;

#endregion

namespace Sytavio.Sidekick.Diagnostics.Services
{
  /// <summary>
  /// Implementation of the <see cref="IMacsBusController"/> service.
  /// </summary>
  internal class MacsBusController : IMacsBusController
  {
    #region Public Properties

    /// <summary>
    /// Gets or sets the macs library.
    /// </summary>
    /// <value>
    /// The macs library.
    /// </value>
    [Dependency]
    public IMacsLibrary MacsLibrary { get; set; }

    /// <summary>
    /// Gets or sets the instantiator.
    /// </summary>
    /// <value>
    /// The instantiator.
    /// </value>
    [Dependency]
    public IInstantiator Instantiator { get; set; }

    /// <summary>
    /// Gets or sets the settings.
    /// </summary>
    /// <value>
    /// The settings.
    /// </value>
    [Dependency]
    public IDiagnosticsSettings Settings { get; set; }

    /// <summary>
    /// Gets or sets the message sender.
    /// </summary>
    /// <value>
    /// The message sender.
    /// </value>
    [Dependency]
    public IMacsMessageSender MessageSender { get; set; }

    /// <summary>
    /// Gets or sets the incoming queue.
    /// </summary>
    /// <value>
    /// The incoming queue.
    /// </value>
    [Dependency]
    public IIncomingQueue IncomingQueue { get; set; }

    /// <summary>
    /// Gets or sets the outgoing queue.
    /// </summary>
    /// <value>
    /// The outgoing queue.
    /// </value>
    [Dependency]
    public IOutgoingQueue OutgoingQueue { get; set; }

    /// <summary>
    /// Gets or sets the notifier.
    /// </summary>
    /// <value>
    /// The notifier.
    /// </value>
    [Dependency]
    public Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.IMessageNotifier Notifier { get; set; }

    #endregion

    #region Instance Variables (private)

    /// <summary>
    /// A flag which indicates whether the main loop is active.
    /// </summary>
    private bool mainLoopActive = false;
    #endregion

    #region Private Properties

    /// <summary>
    /// Gets or sets the bus polling thread.
    /// </summary>
    /// <value>The bus polling thread.</value>
    private Thread BusPollingThread
    {
      get;
      set;
    }

    #endregion

    public MacsDeviceCollection Devices { get; set; }

    #region Interface Implementations
    public void SupportTest()
    {
        var res = this.MessageSender.SupportTest();
        if (!res.Success)
            throw new DiagnosticsException("Procedure for setting up MACS library has failed.-Support Test method", res);
    }

    public MacsDeviceCollection GetChannels()
    {
        if (this.MessageSender.Devices == null)
        {
            var res = this.MessageSender.GetChannels();
            if (!res.Success)
                throw new DiagnosticsException("Procedure for setting up MACS library has failed. GetChannels", res);
        }

        return this.MessageSender.Devices;
    }

    /// <summary>
    /// Setups this instance.
    /// </summary>
    public void Setup()
    {
      // The thread field doubles as the started flag, so a second Setup before Teardown does
      // nothing.
      lock (this)
      {
        if (this.BusPollingThread == null)
        {
            // The support test and library setup both throw on failure, leaving no thread started
            // so Setup can be retried.
            this.SupportTest();
          this.SetupMacsLibrary();
          // Set before the thread starts, so a Teardown that comes before the thread runs stops it.
          this.mainLoopActive = true;
          this.BusPollingThread = new Thread(this.BusPollingLoop);
          this.BusPollingThread.Start();
        }
      }
    }

    /// <summary>
    /// Tears down this instance.
    /// </summary>
    public void Teardown()
    {
      lock (this)
      {
        // Teardown only asks the loop to stop and does not wait; the thread drains the queues and
        // tears the library down on its own.
        this.mainLoopActive = false;
        this.BusPollingThread = null;
      }
    }

    #endregion

    #region Instance Variables (private)

    private OnFailureHandler onFailure;

    #endregion

    public event OnFailureHandler OnFailure {
      add { 
        // Lock-free add: the combined delegate is stored only if no other thread changed the field
        // meanwhile, otherwise it retries with the newer value.
        var faultHandler = this.onFailure;
        OnFailureHandler step;
        do
        {
          step = faultHandler;
          var comb = (OnFailureHandler)Delegate.Combine(step,value);
          faultHandler = Interlocked.CompareExchange(ref this.onFailure, comb,step);
        } while (!ReferenceEquals(faultHandler,step));
      }
      remove {
      // Same compare-and-swap retry as add, using Delegate.Remove.
      var faultHandler = this.onFailure;
      OnFailureHandler step;
      do
      {
        step = faultHandler;
        var remove = (OnFailureHandler)Delegate.Remove(step,value);
        faultHandler = Interlocked.CompareExchange(ref this.onFailure, remove ,step);
      } while (!ReferenceEquals(faultHandler,step));
      
                }
    }

    /// <summary>
    /// The bus polling loop.
    /// </summary>
    /// <exception cref="DiagnosticsException">Thrown when the bus polling loop fails.</exception>
    private void BusPollingLoop() {
      while (this.mainLoopActive) {
        // Each pass sends at most one outgoing message and reads at most one incoming one, so
        // throughput is bounded by the polling period.
        this.ManageOutgoingMessages();
        this.ManageIncomingMessages(1);
        
        this.Notify();

        Thread.Sleep(this.Settings.MacsBusPollingPeriod);
      }

      // After the loop stops, every queued outgoing message is sent and all pending incoming ones
      // are read before the library is torn down.
      this.ConsumeOutgoingMessages();
      this.ConsumeIncomingMessages();
      this.TearDownMacsLibrary();
    }

    private void Notify() {
      try {
        this.Notifier.Notify();
      } catch (Exception exc) {
        // A notifier exception stops the polling loop as well as raising OnFailure.
        this.FailureHandler(exc);
      }
    }

    private void ConsumeIncomingMessages() {
      // uint.MaxValue acts as no limit; the read ends at the first unsuccessful result.
      this.ManageIncomingMessages(uint.MaxValue);

      this.Notify();
    }

    private void ConsumeOutgoingMessages() {
      MacsMessage message = null;

      while ((message = this.OutgoingQueue.Dequeue()) != null) {
        this.SendMessage(message);
      }
    }

    private void FailureHandler(Exception exc) {
      this.mainLoopActive = false;

      // The field is read twice, so a handler removed between the check and the call could leave
      // it null.
      if (this.onFailure != null) {
        this.onFailure(exc);
      }
    }

    private void ManageIncomingMessages(uint maxMessageToExtract) {
      uint messageIndex = 0;

      byte ui8AmiLdu = 0;
      byte ui8AmiLsu = 0;
      byte ui8MacsMsgLen = 0;
      byte[] ui8MacsMsg = null;
      double dMacsMsgTimeStamp = 0.0;

      // Post-increment means a limit of 1 allows exactly one read.
      while (messageIndex++ < maxMessageToExtract) {
        var result = this.GetMacsMessage(ref ui8AmiLdu, ref ui8AmiLsu, ref ui8MacsMsgLen, out ui8MacsMsg, ref dMacsMsgTimeStamp);

        if (result != GeneralResult.DMACS_OK) {
          break;
        }

        // The library buffer may be longer than the message, so only the reported length is kept.
        var message = this.Instantiator.Instantiate(ui8AmiLsu, ui8AmiLdu, ui8MacsMsg.Take(ui8MacsMsgLen).ToArray(), dMacsMsgTimeStamp);

        this.IncomingQueue.Enqueue(message);
      }
    }

    private GeneralResult GetMacsMessage(ref byte pui8LDU, ref byte pui8LSU, ref byte pui8MacsMsgLen, out byte[] ui8MacsMsg, ref double pdMacsMsgTimeStamp) {
      // Get the MACS channel number.
      short channelNumber = 0;

      var device = this.MessageSender.Selected_Dev;
      if (device != null) {
        // Channel 0 is used when no device is selected.
        channelNumber = ((MacsDeviceInfo)device).Number;
      }
      
      // Call the MACS library for processing MACS messages.
      return this.MacsLibrary.GetMacsMessage(channelNumber, 50, ref pui8LDU, ref pui8LSU, ref pui8MacsMsgLen, out ui8MacsMsg, ref pdMacsMsgTimeStamp);
    }

    /// <summary>
    /// Manages the outgoing messages.
    /// </summary>
    /// <exception cref="DiagnosticsException">Thrown when the manage outgoing messages fails.</exception>
    private void ManageOutgoingMessages() {
      var message = this.OutgoingQueue.Dequeue();
      if (message != null) {
        this.SendMessage(message);
      }
    }

    /// <summary>
    /// Sends the message.
    /// </summary>
    /// <param name="message">The message to be sent.</param>
    /// <returns>The result of the send operation.</returns>
    /// <exception cref="DiagnosticsException">Thrown when no interface is attached.</exception>
    public MacsOperationResult SendMessage(MacsMessage message) {
      var operationResult = new MacsOperationResult { Success = true };

      this.MessageSender.Execute( ref operationResult, "SendMacsMessage", () => {
        byte pui8NumOfMsgDiscarded = 0;
        if (this.MessageSender.Selected_Dev != null) {
          var device = this.MessageSender.Selected_Dev;
          var channelNumber = ((MacsDeviceInfo)device).Number;

          // Send the message.
          return this.MacsLibrary.SendMacsMessage(channelNumber, message.Destination, message.Source, (byte)message.Body.Length, message.Body, this.Settings.MacsSendAttempts, ref pui8NumOfMsgDiscarded);
        }
        // Thrown inside the Execute callback; whether it reaches the caller or lands in
        // operationResult depends on Execute.
        throw new DiagnosticsException("No Appliance Mini Interface (AMI) attached. Please, check that it is connected to your computer!");
        } );

      return operationResult;
    }

    /// <summary>
    /// Tears down MACS library.
    /// </summary>
    /// <remarks>A failure of the procedure for deactivating the diagnostics raises OnFailure.</remarks>
    private void TearDownMacsLibrary() {
      var resultTeardown = this.MessageSender.TearDown();
      if (!resultTeardown.Success)
      {
          // An invalid device id during teardown is treated as success; any other failure raises
          // OnFailure, as an exception on the polling thread would end the process.
          if (resultTeardown.StatusCode == GeneralResult.DMACS_INVALID_PARAMETERS)
          {
              resultTeardown.Success = true;
          }
          else
              this.FailureHandler(new DiagnosticsException("Procedure for tearing down MACS library has failed TearDownMacsLibrary"));
      }
              
    }

    /// <summary>
    /// Setups the macs library.
    /// </summary>
    /// <exception cref="DiagnosticsException">Thrown when the procedure for setting up MACS library failed.</exception>
    private void SetupMacsLibrary() {
      var resultSetup = this.MessageSender.Setup();
      // Devices is captured before the success check, so it is set even when setup fails.
      this.Devices = this.MessageSender.Devices;
      if (!resultSetup.Success) {
        throw new DiagnosticsException("Procedure for setting up MACS library has failed. SetupMacsLibrary", resultSetup);
      }
    }
  }
}
