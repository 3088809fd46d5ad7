/*
 * Wraps another programming executor for FlashLoader sessions: it first checks the contents and
 * throws an MITException when they break a rule, and otherwise passes them on to the wrapped
 * executor.
 */
using System.Linq;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.Executors.Programming
{
    internal class NormalProgrammingExecutorForFlashLoader : IProgrammingExecutor
    {
        private ISettings Settings { get; set; }
        private ILogger Logger { get; set; }
        private IProgrammingExecutor DelegateExecutor { get; set; }

        public NormalProgrammingExecutorForFlashLoader(IProgrammingExecutor delegateExecutor, ISettings settings, ILogger logger)
        {
            Settings = settings;
            Logger = logger;
            DelegateExecutor = delegateExecutor;
        }

        public void Execute(params ContentAndType[] contentsToProgram)
        {
            Logger.Log(LogLevel.Concise, "Checking constraints on contents to program with FlashLoader...");
            // Checks run before anything is sent, so a rejected set of contents never reaches the
            // wrapped executor.
            CheckConstraints(contentsToProgram);

            Logger.Log(LogLevel.Concise, "Programming with FlashLoader...");
            // An empty array passes the checks and is simply not forwarded.
            if (contentsToProgram.Length > 0)
            {
                DelegateExecutor.Execute(contentsToProgram);
            }
        }

        private void CheckConstraints(ContentAndType[] contentsToProgram)
        {
            // Contents with two distinct memory types, e.g. one FlashInternal and one
            // FlashExternal, give a count of 2 and are rejected.
            var memoryTypesToProgram = contentsToProgram.Select(c => c.MemType).Distinct();
            if (memoryTypesToProgram.Count() > 1)
            {
                Throw("internal and external memory cannot be programmed in a single session");
            }
            if (memoryTypesToProgram.Any())
            {
                // Only the first distinct type listed in Firmware_MemoryMaps is compared with the
                // single type of the contents.
                var memoryTypesInSettings = Settings.Firmware_MemoryMaps.Select(m => m.Type).Distinct();

                if (memoryTypesInSettings.First() != memoryTypesToProgram.First())
                {
                    Throw("the memory type defined in the settings Firmware_MemoryMaps does not match with the memory type of contents to program");
                }
            }
        }

        private static void Throw(string reason)
        {
            throw new MITException("Impossible to program with FlashLoader because " + reason);
        }
    }

}
