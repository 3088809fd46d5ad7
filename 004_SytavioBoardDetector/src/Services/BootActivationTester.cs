/*
 * Tries to activate boards over a single COM port through a DefaultProgramming algorithm and
 * reports whether activation succeeded. Setup stores the boards, and Execute encodes each board's
 * address with the diagnostics factory's IMacsAddressInterpreter. Execute then opens the port
 * returned by the port finder, calls ActivateBoard and deselects on success, and finally resets
 * the port. Unity fills the dependency properties.
 */
namespace Sytavio.BoardDetector.Services
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Sytavio.BoardDetector.Interfaces;
  using Sytavio.RENBETIX.Daas;
  using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
  using Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x;
  using Sytavio.MIT.Components;
  using Sytavio.MIT.Interfaces;
  using Sytavio.MIT.Interfaces.Utilities;
  using Sytavio.Sidekick.Diagnostics.Interfaces;

  using Unity;

  using LogLevel = Sytavio.MIT.Interfaces.LogLevel;
  using IObjectFactory = Sytavio.Sidekick.Diagnostics.Interfaces.IObjectFactory;

  internal class BootActivationTester : IBootActivationTester
  {
    [Dependency]
    public IObjectFactory DiagnosticsFactory { get; set; }

    [Dependency]
    public IRedirectingLogger RedirectingLogger { get; set; }

    [Dependency]
    public IAmiPortFinder PortFinder { get; set; }

    private IEnumerable<BoardId> BoardsToTry { get; set; }

    private Sytavio.Sidekick.Compliance.ILogger Logger { get; set; }

    public TimeSpan Duration
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    public void Execute(Action<byte> progressNotifier = null)
    {
      // Cleared first so a true Result from an earlier run does not carry over.
      this.Result = false;
      var macsInterpreter = this.DiagnosticsFactory.GetInstance<IMacsAddressInterpreter>();
      // With two boards this gives two encoded bytes; with an empty list it falls back to the
      // single address 0xff. BoardsToTry must not be null, so Setup must come first.
      var addressesToTry = BoardsToTry.Any() ?
        BoardsToTry.Select(id => macsInterpreter.Encode(Boards.Info[id].Address)).ToArray() : new byte[]{0xff};

      // Single() throws unless the finder returns exactly one port, and it throws before any port
      // is touched.
      var settings = new Renesas2xSettings { General_DefaultComPort = this.PortFinder.FindComPortsForAmiDevice().Single() };
      // OpenPort throws ApplicationException if setup fails, leaving Result false.
      this.OpenPort(settings);

      var algorithm = new DefaultProgramming(settings, this.RedirectingLogger);
      algorithm.SetupCollaborators();

      try
      {
        // Only MITException is caught and means failure; any other exception leaves Execute
        // without deselecting or resetting the port.
        algorithm.AlgorithmAdvanced.Appliance.ActivateBoard(addressesToTry);
        this.Result = true;
      }
      catch (MITException)
      {
      }

      //// We need to deselect the boards.
      //// If the preceeding activation was successful, it can
      //// be that we fail to de-activate.
      //// However, if we don't de-activate, it can prevent us from re-
      //// activating in the future.
      if (Result)
      {
        try
        {
          // Every exception is swallowed so that a failed deselect still ends with the port reset
          // and Result true.
          algorithm.AlgorithmAdvanced.Appliance.SelectNullBoard();
        }
        catch
        {
        }
      }

      this.ClosePort(settings);
    }

    public void Cancel()
    {
    }

    public void Setup(IEnumerable<BoardId> boardsToTry)
    {
      this.BoardsToTry = boardsToTry;
    }

    public bool Result { get; private set; }

    private void ClosePort(ISettings settings)
    {
      this.RedirectingLogger.Log(LogLevel.Normal, "Resetting port...");
      DaasAPI.ResetCom(settings.General_DefaultComPort);
    }

    private void OpenPort(ISettings settings)
    {
      this.RedirectingLogger.Log(LogLevel.Normal, "Opening port...");
      DaasAPI.ResetCom(settings.General_DefaultComPort);
      // Any nonzero GeneralResult is treated as a failure to open.
      GeneralResult result = DaasAPI.SetupCom(settings.General_DefaultComPort, settings.General_StartupBaudRate, 4000);
      if (result != 0)
      {
        string exceptionMessage = string.Format("Cannot open port COM{0} at baud rate {1}.", settings.General_DefaultComPort, settings.General_StartupBaudRate);
        throw new ApplicationException(exceptionMessage);
      }
    }
  }
}
