/*
 * Runs a board's setup, programming, erasing, reading, boot-protection, tear-down and reconnect
 * steps by handing each step to an injected collaborator. Each public entry point passes its
 * private phase to Execute, which catches MITException, writes the phase name and a recovery hint
 * into the exception's Data, and rethrows the same instance. Setup stores the board activation
 * result; the program phase later reads it to set the MCU communication buffer size, and TearDown
 * clears it. The program, erase, read and boot-protection phases each start with the stack-move
 * procedure, and progress from the notifier is raised as ProgrammingEvent.
 */
using System;
using System.Collections.Generic;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.Base
{
  internal class ProgrammerEraser
  {
    /// <summary>
    /// Only uploader is checked for null here; every other collaborator and option is stored as
    /// given and fails only when a phase first uses it.
    /// </summary>
    public ProgrammerEraser(ISettings settings, ILogger logger, IProgrammingExecutor executor, IReadingExecutor readExecutor, IErasingExecutor eraseExecutor, IRestartingExecutor restartExecutor,
      IDaasLibAdapter daasLib, IPluginUploader uploader, IPluginActivator activator, IApplianceProxy appliance,
      ISRecordSectorSplitter sectorSplitter, IAreaSectorSplitterGrouper areaSplittergrouper, ISRecordFactory srecFactory, 
      IRelativeAddressComputer relAddrComputer, IProcedureProgressNotifier notifier, IContentSizeComputer sizeComputer,
      IAreaSizeComputer areaSizeComputer, IMoveStack move, IChangeBaudRate baudChange, IErase erase, IBootProtection bootProtection, IRetrieveInfo retrieveInfo, 
      ISelectSector selectSector, ISRecordRowCompleter completer, ISerialPortChecker portChecker, uint programmingBaudRate, 
      bool eraseBeforeProgramming, bool reconnectAfterProgramming)
    {
      if (uploader == null) throw new ArgumentNullException("uploader");
      this.Settings = settings;
      this.Logger = logger;

      this.Executor = executor;
      this.RestartExecutor = restartExecutor;
      this.DaasLib = daasLib;
      this.Uploader = uploader;
      this.Activator = activator;
      this.Appliance = appliance;
      this.SectorSplitter = sectorSplitter;
      this.AreaSplittergrouper = areaSplittergrouper;
      this.SrecFactory = srecFactory;
      this.RelAddrComputer = relAddrComputer;
      this.Notifier = notifier;
      this.SizeComputer = sizeComputer;
      this.AreaSizeComputer = areaSizeComputer;
      this.ReadExecutor = readExecutor;
      this.Move = move;
      this.BaudChange = baudChange;
      this.Erase = erase;
      this.BootProtection = bootProtection;
      this.RetrieveInfo = retrieveInfo;
      this.SelectSector = selectSector;
      this.EraseExecutor = eraseExecutor;
      this.Completer = completer;
      this.PortChecker = portChecker;
      this.ProgrammingBaudRate = programmingBaudRate;
      this.EraseBeforeProgramming = eraseBeforeProgramming;
      this.ReconnectAfterProgramming = reconnectAfterProgramming;
    }

    // properties for config
    private bool EraseBeforeProgramming { get; set; }
    private uint ProgrammingBaudRate { get; set; }
    private bool ReconnectAfterProgramming { get; set; }

    /// <summary>
    /// Set by ExecuteSetup and cleared by ExecuteTearDown (unless tear-down is disabled); stays
    /// null if Setup was never run, which the program phase treats as unknown activation.
    /// </summary>
    private BoardActivationResult ActivationResult { get; set; }

    // Properties for collaborators
    public ISettings Settings { get; private set; }
    public ILogger Logger { get; private set; }
    public IProgrammingExecutor Executor { get; private set; }
    public IRestartingExecutor RestartExecutor { get; private set; }
    public IDaasLibAdapter DaasLib { get; private set; }
    public IPluginUploader Uploader { get; private set; }
    public IPluginActivator Activator { get; private set; }
    public IApplianceProxy Appliance { get; private set; }
    public ISRecordSectorSplitter SectorSplitter { get; private set; }
    public IAreaSectorSplitterGrouper AreaSplittergrouper { get; private set; }
    public ISRecordFactory SrecFactory { get; private set; }
    public IRelativeAddressComputer RelAddrComputer { get; private set; }
    public IProcedureProgressNotifier Notifier { get; private set; }
    public IContentSizeComputer SizeComputer { get; private set; }
    public IAreaSizeComputer AreaSizeComputer { get; private set; }
    public ISRecordRowCompleter Completer { get; private set; }
    public IReadingExecutor ReadExecutor { get; private set; }
    public IErasingExecutor EraseExecutor { get; private set; }
    public IRetrieveInfo RetrieveInfo { get; private set; }
    public IMoveStack Move { get; private set; }
    public IChangeBaudRate BaudChange { get; private set; }
    public IErase Erase { get; private set; }
    public IBootProtection BootProtection { get; private set; }
    public ISelectSector SelectSector { get; private set; }
    /// <summary>
    /// Unlike the other collaborators, this one can be replaced after construction; Setup reads it
    /// on every call.
    /// </summary>
    public ISerialPortChecker PortChecker { get; set; }
    public void Setup()
    {
      // The port check runs before setup starts and does not stop it; its message only becomes the
      // exception hint if setup then throws MITException, otherwise the hint is null and the
      // default is used.
      Execute(ExecuteSetup, "Setup", PortChecker.CheckThatPortIsOpen() ? null : string.Format("The serial port you are using (COM{0}) has not been opened; MIT system does not open the chosen serial port. It is up to the client code to open it.", DaasLib.CurrentComPort));
    }
    public void TearDown()
    {
      Execute(ExecuteTearDown, "TearDown");
    }
    public SetupInfo RetrieveSetupInfo()
    {
      return Execute(() => ExecuteRetrieveSetupInfo(), "RetrieveSetupInfo");
    }
    public void Reconnect()
    {
      Execute(ExecuteReconnect, "Reconnect");
    }
    public void ExecuteProgram(ContentAndType[] contentsToProgram)
    {
      Execute(() => ExecuteProgramPhase(contentsToProgram), "Program", "Disconnect and reconnect board; if boot loader is not protected, you could need to reprogram with other tool");
    }
    public void ExecuteErase()
    {
      Execute(ExecuteErasePhase, "Erase", "Disconnect and reconnect board; if boot loader is not protected, you could need to reprogram with other tool");
    }
    public void ExecuteBootProtection()
    {
      Execute(ExecuteBootProtectionPhase, "Boot Protection", "Disconnect and reconnect board");
    }
    public ContentAndType[] ExecuteRead()
    {
      return Execute(() => ExecuteReadPhase(), "Read");
    }
    /// <summary>
    /// Only MITException is caught; any other exception passes through without phase or hint data.
    /// </summary>
    private T Execute<T>(Func<T> operation, string info, string hint = null)
  {
      try { return operation(); }
      catch (MITException exc)
      {
        // With no hint, the two-argument AddInfo supplies "Disconnect and reconnect board" as the
        // default.
        if (hint != null) throw AddInfo(exc, info, hint);
      throw AddInfo(exc, info);
      }
    }
    private void Execute(Action action, string info, string hint = null)
    {
      // Wrapping the action in a Func that returns null lets void phases share the same catch and
      // tagging path.
      Func<object> operation = () => { action(); return null; };
      Execute<object>(operation, info, hint);
    }
    private ContentAndType[] ExecuteReadPhase()
    {
      Logger.Log(LogLevel.Concise, "Starting procedure for moving stack...");
      Move.Execute(Settings);

      Logger.Log(LogLevel.Concise, "Reading contents...");
      var areaFilter = new MemoryAreaFilter();
      // Progress is sized over all firmware memory maps, and each memory type's areas are read one
      // after another in enum declaration order into a single result.
      var handler = SetupProgressNotification(Settings.Firmware_MemoryMaps);
      var result = new List<ContentAndType>();
      foreach (MemoryType type in Enum.GetValues(typeof(MemoryType)))
      {
        result.AddRange(ReadExecutor.ReadContents(areaFilter.Select(Settings.Firmware_MemoryMaps, type)));
      }
      TeardownProgressNotification(handler);
      Logger.Log(LogLevel.Concise, "Completed.");
      return result.ToArray();
    }
    private void ExecuteReconnect()
    {
      if (ReconnectAfterProgramming)
      {
        // When tear-down is disabled, the reconnect is skipped and only a warning is logged.
        if (Settings.General_DisableTearDown) Logger.Log(LogLevel.Concise, "WARNING: Trying to reconnect even if tear-down procedure has been previously disabled!");
        else RestartExecutor.Reconnect();
      }
      else
      {
        Logger.Log(LogLevel.Concise, "Reconnection disabled...");
      }
    }
    private void ExecuteProgramPhase(ContentAndType[] contentsToProgram)
    {
      if (ActivationResult != null)
      {
        Logger.Log("The board activation procedure returned {0} as the communication buffer size.", ActivationResult.CommunicationBufferSize);

        // A reported size of 0 is ignored, so Settings keeps its current
        // Mcu_CommunicationBufferSize.
        if (ActivationResult.CommunicationBufferSize == 0)
        {
          Logger.Log("Cannot set communication buffer size to 0 so we leave its default value.");
        }
        else
        {
          // This writes into the shared Settings object, so the new size stays for all later
          // phases that read it.
          Settings.Mcu_CommunicationBufferSize = ActivationResult.CommunicationBufferSize;
          Logger.Log("Set Communication buffer size to: {0}.", Settings.Mcu_CommunicationBufferSize);
        }
      }
      else
      {
        Logger.Log("Cannot check if the board activation procedure was executed. Attempting to proceed anyway...");
      }
      
      Logger.Log(LogLevel.Concise, "Starting procedure for moving stack...");
      Move.Execute(Settings);

      ExecuteEraseAndProgram(contentsToProgram);

      Logger.Log(LogLevel.Concise, "Completed.");
    }
    private void ExecuteErasePhase()
    {
      Logger.Log(LogLevel.Concise, "Starting procedure for moving stack...");
      Move.Execute(Settings);
      EraseMemoryMaps(Settings.Firmware_MemoryMaps);
      Logger.Log(LogLevel.Concise, "Completed.");
    }
    private void ExecuteBootProtectionPhase()
    {
      Logger.Log(LogLevel.Concise, "Starting procedure for moving stack...");
      Move.Execute(Settings);
      BootProtection.Execute();
      Logger.Log(LogLevel.Concise, "Completed.");
    }

    // helper for diagnostic info
    private static MITException AddInfo(MITException exc, string phase)
    {
      // Used when a phase gives no specific hint.
      return AddInfo(exc, phase, "Disconnect and reconnect board");
    }
    private static MITException AddInfo(MITException exc, string phase, string hint)
    {
      // Existing entries under these keys are overwritten, so the last phase to tag the exception
      // wins.
      exc.Data["FAILING PHASE"] = phase;
      exc.Data["HINT"] = hint;
      return exc;
    }

    private void ExecuteSetup()
    {
      Logger.Log("Current Settings:" + Environment.NewLine + Settings);
      Logger.Log(LogLevel.Concise, "Activating boot...");
      // The stored result is read later by ExecuteProgramPhase to pick up the communication buffer
      // size.
      ActivationResult = Appliance.ActivateBoard(null);
      Logger.Log(LogLevel.Concise, "Changing baud rate...");
      BaudChange.Execute(ProgrammingBaudRate);
    }
    private void ExecuteTearDown()
    {
      // With tear-down disabled, ActivationResult is kept, so a later program phase still uses the
      // old activation's buffer size.
      if (Settings.General_DisableTearDown)
      {
        Logger.Log(LogLevel.Concise, "Restart not executed as specified in settings.");
        return;
      }
      ActivationResult = null;
      RestartExecutor.Restart();
    }
    private SetupInfo ExecuteRetrieveSetupInfo()
    {
      Logger.Log(LogLevel.Concise, "Retrieving information...");
      RetrieveInfo.Execute(Settings);
      // The ids are read from RetrieveInfo only after Execute has run, so they reflect this call.
      return new SetupInfo(RetrieveInfo.HardwareId, RetrieveInfo.BoardId, RetrieveInfo.FirmwareId);
    }

    private void ExecuteEraseAndProgram(ContentAndType[] contentsToProgram)
    {
      var areaFilter = new MemoryAreaFilter();
      var recordFilter = new SRecordFileFilter();
      // Progress is sized over all contents at once, so the percentage runs across every memory
      // type rather than restarting per type.
      var handler = SetupProgressNotification(contentsToProgram);
      MemoryType[] typesOrderedByPrecedence = GetMemoryTypesOrderedByPrecedence(contentsToProgram);
      for (int i = 0; i < typesOrderedByPrecedence.Length; i++)
      {
        // Erasing is done per memory type, just before that type is programmed, so each type's
        // areas are wiped only when it has content to write.
        if (EraseBeforeProgramming) EraseMemoryMaps(areaFilter.Select(Settings.Firmware_MemoryMaps, typesOrderedByPrecedence[i]));
        else Logger.Log(LogLevel.Concise, "WARNING: Skipping procedure for erasing locations belonging to {0}...", typesOrderedByPrecedence[i]);
        
        Logger.Log(LogLevel.Concise, "Programming memory type {0}...", typesOrderedByPrecedence[i]);
        
        ExecuteProgramming(recordFilter.Select(contentsToProgram, typesOrderedByPrecedence[i]));
      }
      TeardownProgressNotification(handler);
    }

    private void TeardownProgressNotification(ProgressPercentageEvent handler)
    {
      // Removing the same delegate that was added keeps handlers from piling up on the shared
      // notifier across repeated phases.
      Notifier.ProgressPercentageEventHandler -= handler;
    }
    private ProgressPercentageEvent SetupProgressNotification(ContentAndType[] contentsToProgram)
    {
      Notifier.Setup(SizeComputer.Compute(contentsToProgram));
      var handler = new ProgressPercentageEvent((percentage) => ProgressNotificationHandler(percentage, "Programming"));
      Notifier.ProgressPercentageEventHandler += handler;
      return handler;
    }
    private ProgressPercentageEvent SetupProgressNotification(IEnumerable<MemoryArea> areasToRead)
    {
      Notifier.Setup(AreaSizeComputer.Compute(areasToRead));
      var handler = new ProgressPercentageEvent((percentage) => ProgressNotificationHandler(percentage, "Reading"));
      Notifier.ProgressPercentageEventHandler += handler;
      return handler;
    }
    private void ProgressNotificationHandler(ushort percentage, string message)
    {
      NotifyPercentage(percentage, message);
    }
    /// <summary>
    /// Only memory types that have at least one content are kept; Boot is appended while every
    /// other type is inserted at the front, so Boot ends up last and the rest reverse their enum
    /// order, e.g. types declared X, Boot, Y give Y, X, Boot.
    /// </summary>
    private MemoryType[] GetMemoryTypesOrderedByPrecedence(ContentAndType[] contentsToProgram)
    {
      var result = new List<MemoryType>();
      var recordFilter = new SRecordFileFilter();
      foreach (MemoryType type in Enum.GetValues(typeof(MemoryType)))
      {
        if (recordFilter.Select(contentsToProgram, type).Length > 0)
        {
          if (type == MemoryType.Boot) result.Add(type); // always try and program boot later on
          else result.Insert(0, type); 
        }
      }
      return result.ToArray();
    }
    private void EraseMemoryMaps(MemoryArea[] memoryArea)
    {
      EraseExecutor.EraseMemoryMaps(memoryArea);
    }
    private void NotifyPercentage(int perc, string message)
    {
      if (ProgrammingEvent != null)
      {
        // The percentage is scaled by 655 against a range of 0 to UInt16.MaxValue, e.g. 100% gives
        // 65500, just under 65535.
        var args = new ProgrammingAlgorithmEventArgs(message, perc, 0, UInt16.MaxValue, 655*perc, (int)DaasLib.CurrentBaudRate);
        ProgrammingEvent(this, args);
      }
    }
    private void ExecuteProgramming(ContentAndType[] srecList)
    {
      // Rows are completed before the executor writes them, and this changes the caller's
      // ContentAndType objects in place.
      CompleteRows(srecList);
      Executor.Execute(srecList);
    }
    private void CompleteRows(IEnumerable<ContentAndType> srecList)
    {
      foreach (ContentAndType record in srecList)
      {
        // Each record's Contents is replaced by the completer's output, so whatever the completer
        // returns is what gets programmed.
        record.Contents = Completer.CompleteRows(record);
      }
    }

    public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;
  }
}
