#region Import(s)

using System.Collections.Generic;

using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Utilities;

using Unity;

#endregion

namespace Sytavio.Sidekick.Diagnostics.Services {
  /// <summary>
  /// Implementation of the <see cref="IMessageLogger" /> interface.
  /// </summary>
  public class MessageLogger : IMessageLogger {
    #region Public Properties

    /// <summary>
    /// Gets or sets the notifier.
    /// </summary>
    /// <value>
    /// The notifier.
    /// </value>
    [Dependency]
    public Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.IMessageNotifier Notifier { get; set; }

    /// <summary>
    /// Gets or sets the logger.
    /// </summary>
    /// <value>
    /// The logger.
    /// </value>
    [Dependency]
    public ILogger Logger { get; set; }

    /// <summary>
    /// Gets or sets the pretty printer.
    /// </summary>
    /// <value>
    /// The pretty printer.
    /// </value>
    [Dependency]
    public IMessagePrettyPrinter PrettyPrinter { get; set; }

    /// <summary>
    /// Gets or sets the instantiator.
    /// </summary>
    /// <value>
    /// The instantiator.
    /// </value>
    [Dependency]
    public IInstantiator Instantiator { get; set; }

    /// <summary>
    /// Gets or sets the time service.
    /// </summary>
    /// <value>
    /// The time service.
    /// </value>
    [Dependency]
    public ITimeService TimeService { get; set; }

    private List<TimestampedMessage> LoggedMessages { get; set; }

    #endregion

    #region Private Properties

    private RegistrationToken Token { get; set; }
    #endregion

    #region Interface Implementations

    /// <summary>
    /// Sets up the message notification.
    /// </summary>
    public void SetupMessageNotification() {
      // Deactivating any earlier token first keeps repeated setup from leaving two listeners that
      // would log each message twice.
      if (this.Token != null) {
        this.Token.Deactivate();
      }

      this.Token = this.Notifier.GetToken().
        Listen<MacsMessage>((m, t) => this.PrintMessage(m)).
        Activate();

      // Setup also starts a fresh log, clearing the list in place when it already exists.
      if (this.LoggedMessages != null)
        this.LoggedMessages.Clear();
      else this.LoggedMessages = new List<TimestampedMessage>(); 
    }

    public void ClearLoggedMessages()
    {
        // Throws if called before SetupMessageNotification, since the list is created there; it
        // also clears without taking the lock used elsewhere.
        this.LoggedMessages.Clear();
    }

    public IEnumerable<TimestampedMessage> GetLoggedMessages()
    {
        List<TimestampedMessage> toBeReturned = new List<TimestampedMessage>();
        if (this.LoggedMessages != null)
        {
            lock (this.LoggedMessages)
            {
                foreach (TimestampedMessage message in this.LoggedMessages)
                {
                    // Messages are cloned under the lock so callers get a snapshot that later
                    // logging cannot change.
                    toBeReturned.Add(new TimestampedMessage() { Message = this.Instantiator.Clone(message.Message), Time = message.Time });
                }
            }
            
        }
        return toBeReturned;
    }

    #endregion

    #region Private Methods

    private void PrintMessage(MacsMessage m) {
      var level = LogLevel.Medium;

      // Direct subclasses of ANC_READ_reply are raised to Important too; deeper descendants are
      // caught only through the is test.
      if (m is ANC_READ_reply || m.GetType().BaseType == typeof(ANC_READ_reply)) {
        level = LogLevel.Important;
      }

      // Acknowledgements are neither printed nor kept in the log.
      if (!(m is MessageAcknowledge)) {
        var style = PrintStyle.Tabular;

        var message = this.PrettyPrinter.Print(m, style);
        this.Logger.Log(level, message);

        // The listener may run on the polling thread while readers run elsewhere, so both sides
        // lock the list itself.
        lock (this.LoggedMessages)
            this.LoggedMessages.Add(new TimestampedMessage() { Message = m, Time = this.TimeService.Now() });
      }
    }

    #endregion
  }
}
