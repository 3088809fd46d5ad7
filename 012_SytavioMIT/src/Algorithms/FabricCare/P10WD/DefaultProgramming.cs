/*
 * Default burst-mode algorithm for the P10WD platform that hands all work to a BurstProgramming
 * instance. Setup must be called first, because it creates that instance in SetupCollaborators and
 * every other method calls it. Program, erase and read first run NoExternalFlashChecker on the
 * configured memory maps, and program also checks the contents and expects exactly one of them.
 * ProgrammingEvent re-raises the inner instance's events with its sender and arguments.
 */
using System.Diagnostics;
using Sytavio.MIT.Algorithms.Base;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.P10WD
{
  [DefaultProgrammingAlgorithm]
  [AlgorithmInfo(ProgrammingMode.Burst)]
  [Platform("P10WD")]
  public class DefaultProgramming : IProgrammingAlgorithm
  {
    private readonly ILogger logger;
    private readonly ISettings settings;

    public DefaultProgramming(ISettings settings, ILogger logger)
    {
      this.settings = settings;
      this.logger = logger;
    }

    public SetupInfo Setup()
    {
      // Each call builds a fresh inner algorithm, so settings and logger changes made before Setup
      // are seen by it.
      SetupCollaborators();
      return AlgorithmAdvanced.Setup();
    }
    
    public void SetupCollaborators()
    {
      AlgorithmAdvanced = new BurstProgramming(settings, logger);
      // Attach indirectiion for ProgrammingEvent (in effect to remove dependence on inner-level AlgorithmAdvanced instance)
      AlgorithmAdvanced.ProgrammingEvent += ProgrammingEventNotifier;
    }

    public void ExecuteProgram(ContentAndType[] contentsToProgram)
    {
      new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
      // The contents are checked as well as the maps, since a file could target external flash
      // even when the configured maps do not.
      new NoExternalFlashChecker().Check(contentsToProgram);

      // Trace.Assert reports a failure unless exactly one content is given; execution continues
      // after the report.
      Trace.Assert(contentsToProgram.Length == 1);
      AlgorithmAdvanced.ExecuteProgram(contentsToProgram);
    }

    public void ExecuteErase()
    {
      new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
      AlgorithmAdvanced.ExecuteErase();
    }

    public void ExecuteBootProtection()
    {
      // No external-flash check is made before boot protection, unlike program, erase and read.
      AlgorithmAdvanced.ExecuteBootProtection();
    }

    public ContentAndType[] ExecuteRead()
    {
      new NoExternalFlashChecker().Check(settings.Firmware_MemoryMaps);
      return AlgorithmAdvanced.ExecuteRead();
    }

    public void TearDown()
    {
      AlgorithmAdvanced.TearDown();
    }

    public IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; private set; }

    public event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;

    private void ProgrammingEventNotifier(object sender, ProgrammingAlgorithmEventArgs e)
    {
      // Events raised before any subscriber attaches are dropped.
      if (ProgrammingEvent != null) ProgrammingEvent(sender, e);
    }
  }  
}
