/*
 * Restarts the attached board through the appliance proxy and later re-establishes contact with
 * it. Reconnect waits General_SleepTimeBeforeReconnecting, reactivates the board, reads its string
 * id and selects the null board. Both methods share the settings, proxy and logger given at
 * construction.
 */
using System.Threading;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Algorithms.Executors.Restarting
{
  public class IndirectExecutor : IRestartingExecutor
  {
    public IndirectExecutor(ISettings settings, IApplianceProxy appliance, ILogger logger)
    {
      Settings = settings;
      Appliance = appliance;
      Logger = logger;
    }

    private ISettings Settings { get; set; }
    private IApplianceProxy Appliance { get; set; }
    private ILogger Logger { get; set; }

    public void Restart()
    {
      Logger.Log(LogLevel.Concise, "Restarting attached board...");

      // A communication failure during the restart is logged, not thrown, so the caller can still
      // go on to Reconnect.
      try
      {
        Appliance.Restart();
      }
      catch (ApplianceCommunicationException ex)
      {
        Logger.Log(LogLevel.Concise, "Caught exception {0}", ex.Message);
      }
    }

    public void Reconnect()
    {
      Logger.Log(LogLevel.Concise, "Sleeping...");
      Thread.Sleep(Settings.General_SleepTimeBeforeReconnecting);

      Logger.Log(LogLevel.Concise, "Re-activating boot...");
      Appliance.ReactivateBoard();

      Logger.Log(LogLevel.Concise, "Re-connecting ...");
      string id_string = Appliance.TestConnectionAndGetStringId();
      Logger.Log("Retrieved string-id: {0}", id_string);

      Logger.Log(LogLevel.Concise, "Re-starting all boards by selecting null board...");

      // Here too a communication exception is only logged, so Reconnect returns normally once the
      // string id has been read.
      try
      {
        Appliance.SelectNullBoard();
      }
      catch (ApplianceCommunicationException ex)
      {
        Logger.Log(LogLevel.Concise, "Caught exception {0}", ex.Message);
      }
    }
  }
}
