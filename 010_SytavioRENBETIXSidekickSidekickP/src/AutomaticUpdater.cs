using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.Updater;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The installer leaves the marker file FirstRun beside the program; its presence marks the
    /// first start after an installation.
    /// </summary>
    internal static class AutoUpdateHelper
    {
        public static string FirstRunMarker
        {
            get { return Path.Combine(Application.StartupPath, "FirstRun"); }
        }

        public static bool IsFirstRun
        {
            get { return File.Exists(FirstRunMarker); }
        }
    }

    /// <summary>
    /// The update of the first start: reads the manifest at AutoUpdate_ManifestUrl, downloads and
    /// activates what it lists, and clears the first-run marker. False when any step fails; the
    /// program then ends and the next start tries again.
    /// </summary>
    internal static class AutomaticUpdater
    {
        public static bool Execute()
        {
            ApplicationUpdaterManager updater = ApplicationUpdaterManager.GetUpdater();
            Exception error = null;
            int remaining = 0;
            ManualResetEvent done = new ManualResetEvent(false);
            DownloadCompletedEventHandler completed = (s, e) => { if (Interlocked.Decrement(ref remaining) == 0) done.Set(); };
            DownloadErrorEventHandler failed = (s, e) => { error = e.Exception; done.Set(); };
            try
            {
                Manifest[] manifests = updater.CheckForUpdates(new Uri(ApplicationSettings.AutoUpdate_ManifestUrl));
                if (manifests.Length > 0)
                {
                    remaining = manifests.Length;
                    updater.DownloadCompleted += completed;
                    updater.DownloadError += failed;
                    updater.BeginDownload(manifests);
                    done.WaitOne();
                    if (error != null)
                    {
                        throw error;
                    }
                    updater.Activate(manifests);
                }
                File.Delete(AutoUpdateHelper.FirstRunMarker);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.AutoUpdateURLValidationError + Environment.NewLine + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                updater.DownloadCompleted -= completed;
                updater.DownloadError -= failed;
            }
        }
    }
}
