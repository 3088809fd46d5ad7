/*
 * Pauses an updater activation until a chosen process exits by handing the wait to an external
 * helper. Init stores the task and an optional processName attribute. PrepareExecution takes a
 * named mutex per application and picks the process to watch. It then copies the running
 * application's config for the helper, extracts the helper and a batch file from embedded
 * resources, starts the batch file and throws ActivationPausedException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Microsoft.ApplicationBlocks.Updater;
using Microsoft.ApplicationBlocks.Updater.Activator;
using Microsoft.ApplicationBlocks.Updater.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Sytavio.SidekickPC.ActivationProcessors
{
    public class WaitForApplicationExitProcessor : IActivationProcessor
    {
        #region IActivationProcessor Members
        public event ActivationTaskProgressEventHandler ActivationProgress;

        /// <summary>
        /// The null check skips the call when nobody has subscribed.
        /// </summary>
        private void OnActivationProgress(ActivationTaskProgressEventArgs e)
        {
            if (ActivationProgress != null)
            {
                ActivationProgress(this, e);
            }
        }


        UpdaterTask taskToProcess;
        string processName;
        const string waiterProcessName = "SidekickPCPostExitProcessor";
        /// <summary>
        /// Static, so each newly created mutex stays referenced, and its name stays taken, across
        /// all instances for the life of the process.
        /// </summary>
        private static readonly System.Collections.Generic.List<System.Threading.Mutex> heldMutexes = new System.Collections.Generic.List<System.Threading.Mutex>();

        public WaitForApplicationExitProcessor()
        {
        }

        public void Init(ActivationProcessorProviderData config, UpdaterTask task)
        {
            taskToProcess = task;
            // Without extra attributes processName stays null, which makes GetProcessIdToWaitFor
            // watch the current process.
            if (config.AnyAttributes != null)
            {
                foreach (XmlAttribute attr in config.AnyAttributes)
                {
                    // Case-sensitive match on the attribute name; if it appears more than once,
                    // the last value wins.
                    if (String.Compare(attr.Name, "processName", false, CultureInfo.InvariantCulture) == 0)
                    {
                        this.processName = attr.Value;
                    }
                }
            }
        }

        public void Execute()
        {
        }

        public void OnError()
        {
        }

        public void PrepareExecution()
        {
            bool createdNew = false;
            // Named per application ID, so only the first call per application in a session starts
            // a helper; a newly created mutex is kept for the life of the process.
            string mutexName = String.Format(CultureInfo.InvariantCulture, "WaitApplication_{0}", taskToProcess.Manifest.Application.ApplicationId);
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, mutexName, out createdNew);
            // Another handle already holds this name, so no second helper is started.
            if (!createdNew)
            {
                return;
            }
            lock (heldMutexes)
            {
                heldMutexes.Add(mutex);
            }

            int id = GetProcessIdToWaitFor();
            // No process with the configured name is running; the mutex stays held, so later calls
            // for this application also return early.
            if (id < 0)
            {
                return;
            }

            string waiterFileName = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile), "SidekickPCPostExitProcessor.exe.config");

            Logger.Write(new LogEntry {Message = "*** START ****"});
            Logger.Write(new LogEntry { Message = "Coping " + waiterFileName + " ..." });

            // Overwrites any earlier copy so that the helper executable, by the .NET config naming
            // rule, reads the same settings as the running application.
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, waiterFileName, true);

            Logger.Write(new LogEntry { Message = "Extracting embedded executables ..." });

            Utility.ExtractResourceStream("Sytavio.SidekickPC.ActivationProcessors.Resources.SidekickPCPostExitProcessor.exe", "SidekickPCPostExitProcessor.exe");
            Utility.ExtractResourceStream("Sytavio.SidekickPC.ActivationProcessors.Resources.wait.bat", "wait.bat");

            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("wait.bat");
            // Process ID first, then application ID; for example, process 4120 and application
            // App1 give "4120 App1".
            psi.Arguments = string.Format(CultureInfo.InvariantCulture, "{0} {1}", id, taskToProcess.Manifest.Application.ApplicationId);
            psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;

            Logger.Write(new LogEntry { Message = "Starting wait.bat " + psi.Arguments });
            System.Diagnostics.Process.Start(psi);
            // Reached only after the helper has started; each early return above leaves without
            // throwing.
            throw new ActivationPausedException();
        }

        /// <summary>
        /// Current process ID when no processName is set, otherwise the first running match by
        /// name, or -1 when none is found.
        /// </summary>
        private int GetProcessIdToWaitFor()
        {
            if (this.processName == null)
            {
                return System.Diagnostics.Process.GetCurrentProcess().Id;
            }
            else
            {
                System.Diagnostics.Process[] pp = System.Diagnostics.Process.GetProcessesByName(processName);
                if (pp.Length > 0)
                {
                    return pp[0].Id;
                }
            }
            return -1;
        }
        #endregion
    }
}
