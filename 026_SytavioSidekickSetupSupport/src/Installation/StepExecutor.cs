using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sytavio.SidekickSetupSupport.Installation
{
    /// <summary>
    /// Execute setup steps.
    /// </summary>
    internal class StepExecutor
    {
        /// <summary>
        /// Set this if running on a particular OS.
        /// </summary>
        public string OperatingSystem { get; set; }

        /// <summary>
        /// Set this to true if you want to simulate installation.
        /// </summary>
        public bool Simulate { get; set; }

        /// <summary>
        /// Execute setup steps sequentially in given sequence.
        /// </summary>
        /// <param name="steps"></param>
        public void Execute(IEnumerable<InstallationStep> steps)
        {
            foreach (InstallationStep step in steps)
            {
                ExecuteStep(step);
            }
        }

        /// <summary>
        /// Execute setup 
        /// </summary>
        /// <param name="step"></param>
        private void ExecuteStep(InstallationStep step)
        {
            try
            {
                // A step installs only when it applies here and is absent. Otherwise it is
                // silently passed over without a SKIPPED line.
                if (step.IsInPath() && step.IsAbsent())
                {
                    step.Install(Simulate);
                }
            }
            catch (Exception exception)
            {
                System.Console.Write(exception.Message);
                // Any step failure kills the whole process at once. Later steps never run, no
                // finally blocks execute, and Main does not return -1.
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Skip the specified steps.
        /// </summary>
        /// <param name="steps"></param>
        public void Skip(IEnumerable<InstallationStep> steps)
        {
            foreach (InstallationStep step in steps)
            {
                SkipStep(step);
            }
        }

        /// <summary>
        /// Skip given step.
        /// </summary>
        /// <param name="step"></param>
        private static void SkipStep(InstallationStep step)
        {
            Console.WriteLine(MessageFormats.Format, step.Name, "SKIPPED");
            Console.WriteLine();
        }
    }
}
