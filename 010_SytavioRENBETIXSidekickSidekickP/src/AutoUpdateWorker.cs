/*
 * Runs an application self-update from the most recently opened frmUpdate window. It reads the
 * manifest URL from that form and asks the updater manager for manifests. It then compares the
 * first manifest's description with the running assembly's version and, once the user agrees in a
 * dialog, starts a background download of all manifests. Updater events feed progress text, the
 * progress bar, elapsed and remaining time, and errors back into the same form. When as many
 * downloads have completed as manifests were found, activation runs on that form's thread. A
 * one-second timer keeps elapsed download time, which drives the remaining-time estimate.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Xml;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Update_Form;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.Updater;
using System.Runtime.InteropServices;
using SidekickPC.Localization;
using System.ServiceProcess;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
  /// <summary>
  /// Dispose detaches every updater event handler and also runs when the process exits, through the
  /// ProcessExit subscription.
  /// </summary>
  class AutoUpdateWorker: IDisposable
  {
    public ApplicationUpdaterManager updater;
    /// <summary>
    /// Set to the manifest count in CheckForUpdates; activation starts once this many
    /// DownloadCompleted events have arrived.
    /// </summary>
    public int applicableManifests;
    public Manifest[] manifests;
    public Manifest currentManifest;
    public System.Threading.Timer stateTimer;
    public TimerCallback timerDelegate;
    /// <summary>
    /// Lets ActivateCall be passed to Control.Invoke so that activation runs on the update form's
    /// UI thread.
    /// </summary>
    public delegate void ActivateCallHandler();
    /// <summary>
    /// True after a newer version is accepted, and also after a mandatory update dialog is
    /// dismissed; false when no newer version exists or an optional one is declined.
    /// </summary>
    public bool bSkipDatabaseUpdate;
    public bool bDownloadCompleted;

    /// <summary>
    /// Holds the manifest from each DownloadCompleted event until ActivateCall passes them all to
    /// the updater and clears the list.
    /// </summary>
    private ArrayList manifestsToBeActivated = new ArrayList();
    public bool autoUpdateDownloadCancelled;
    public bool autoUpdateDownloadError;
    public bool autoUpdateNewerVersion;

    /// <summary>
    /// Last percentage given to updater_DisplayDownloadProgress, used to decide whether the
    /// remaining-time label is refreshed.
    /// </summary>
    private double dOldPercent;

    /// <summary>
    /// Seconds accumulated by SetElapsedTime since InitializeExpiredTime last zeroed it.
    /// </summary>
    public double dExpiredTime;
    /// <summary>
    /// Environment.TickCount in seconds at the previous timer tick.
    /// </summary>
    private double dOldTime; 

    public AutoUpdateWorker()
    {
      
    }

    public void CheckForUpdates()
    {
      // The flags are reset so results from an earlier check do not carry into this one.
      bool doUpdate = false;
      bDownloadCompleted = false;
      autoUpdateDownloadCancelled = false;
      autoUpdateDownloadError = false;
      autoUpdateNewerVersion = false;
      // All UI reads and writes target the last open frmUpdate, so this form supplies the URL that
      // the rest of the update flow reports back to.
      frmUpdate creatorForm = Application.OpenForms.OfType<frmUpdate>().LastOrDefault();

      try
      {
        Uri ManifestURL = new Uri(creatorForm.txt_AutoUpdate_URL.Text);

        // Handlers must be attached before the download starts, or its events would go unseen.
        InitializeAutoUpdater();

        manifests = updater.CheckForUpdates(ManifestURL);
      }
      catch (XmlException)
      {
        // Malformed manifest XML becomes an exception carrying a localized validation message;
        // other exceptions propagate unchanged.
        throw new Exception(Resources.AutoUpdateURLValidationError);
      }

      applicableManifests = manifests.Length;

      // With no manifests, nothing else changes and the flags stay as reset above.
      if (manifests.Length > 0)
      {
        // Only the first manifest's description decides whether an update is offered, though
        // StartDownload passes every manifest to the updater.
        currentManifest = (Manifest)manifests.GetValue(0);
        autoUpdateNewerVersion = newerVersionPresent(currentManifest.Description);

        if (autoUpdateNewerVersion)
        {
          if (currentManifest.Mandatory)
          {
            // The mandatory dialog offers no optional answer: OK accepts, and any other result
            // re-enables the form's controls without downloading.
            ApplicationUpdateForm au_f = new ApplicationUpdateForm(Resources.frmUpdate_msgMandatoryUpdate, currentManifest.Description, false);
            DialogResult dlg_Res = au_f.ShowDialog();

            if (dlg_Res == DialogResult.OK)
            {
              currentManifest.Apply = true;
              doUpdate = true;
            }
            else
            {
              Application.OpenForms.OfType<frmUpdate>().Last().EnableControlsThreadSafe();
            }

            // Set even when the mandatory update was refused, so the database update is skipped in
            // both outcomes of this branch.
            bSkipDatabaseUpdate = true;
          }
          else
          {
            ApplicationUpdateForm au_f = new ApplicationUpdateForm(Resources.frmUpdate_msgNonMandatoryUpdate, currentManifest.Description, true);
            DialogResult dlg_Res = au_f.ShowDialog();

            // Only Yes accepts an optional update; any other result leaves doUpdate false.
            if (dlg_Res == DialogResult.Yes)
            {
              currentManifest.Apply = true;
              doUpdate = true;
            }
            else
            {
              autoUpdateDownloadCancelled = false;
              bSkipDatabaseUpdate = false;
            }
          }

          if (doUpdate)
          {
            bSkipDatabaseUpdate = true;
            StartDownload();
          }          
        }
        else
        {
          autoUpdateDownloadCancelled = false;
          bSkipDatabaseUpdate = false;
          // Marks the manifest as not to be applied when its version is not newer than the
          // installed one.
          currentManifest.Apply = false;
        }
      }  
    }

    private void StartDownload()
    {
      try
      {
        // The download runs asynchronously; its progress, completion and errors arrive through the
        // events wired in InitializeAutoUpdater.
        updater.BeginDownload(manifests);
      }
      catch (COMException ex)
      {
        // For this one COM error code, a BITS service found with a Disabled startup mode is
        // reported with a localized message; every other case rethrows the original exception.
        if ((uint)ex.ErrorCode == 0x80070422)
        {
          ServiceProcess.ServiceController testService = new ServiceProcess.ServiceController();
          if ((testService.Found("BITS")) && (testService.StartUp == ServiceStartMode.Disabled))
          {
            throw new Exception(Resources.BITSDisabled);
          }
        }
        throw;
      }
    }

    public void Dispose()
    {
      if (updater != null)
      {
        // Removal with a fresh delegate works because delegates compare equal when target and
        // method match.
        updater.PendingUpdatesDetected -= new PendingUpdatesDetectedEventHandler(updater_PendingUpdatesDetected);
        updater.DownloadStarted -= new DownloadStartedEventHandler(updater_DownloadStarted);
        updater.DownloadProgress -= new DownloadProgressEventHandler(updater_DownloadProgress);
        updater.DownloadCompleted -= new DownloadCompletedEventHandler(updater_DownloadCompleted);
        updater.DownloadError -= new DownloadErrorEventHandler(updater_DownloadError);
        updater.ActivationInitializing -= new ActivationInitializingEventHandler(updater_ActivationInitializing);
        updater.ActivationStarted -= new ActivationStartedEventHandler(updater_ActivationStarted);
        updater.ActivationInitializationAborted -= new ActivationInitializationAbortedEventHandler(updater_ActivationInitializationAborted);
        updater.ActivationError -= new ActivationErrorEventHandler(updater_ActivationError);
        updater.ActivationCompleted -= new ActivationCompletedEventHandler(updater_ActivationCompleted);
      }
    }

    #region "Event Handlers"

    private void updater_ActivationCompleted(object sender, ActivationCompleteEventArgs e)
    {
    }

    private void updater_ActivationError(object sender, ManifestErrorEventArgs e)
    {
      Program.Diagnostic.SetCulture();
      MessageBox.Show(e.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private void updater_ActivationInitializationAborted(object sender, ManifestEventArgs e)
    {
      Program.Diagnostic.SetCulture();
      MessageBox.Show(Resources.frmUpdate_msgRestartRequired, Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Information);
      // Ends the whole process with exit code 0 once the user has acknowledged the restart
      // message.
      Environment.Exit(0);
    }

    private void updater_ActivationInitializing(object sender, ManifestEventArgs e)
    {
    }

    private void updater_ActivationStarted(object sender, ManifestEventArgs e)
    {
    }

    private void updater_DownloadCompleted(object sender, ManifestEventArgs e)
    {
      bDownloadCompleted = true;
      autoUpdateDownloadError = false;
      autoUpdateDownloadCancelled = false;
      Program.Diagnostic.SetCulture();
      // Passing 0 as the percentage resets the bar, the percentage label and the time-left label.
      updater_DisplayDownloadProgress(0, Resources.frmUpdate_msgDownloadCompleted,"", String.Empty);

      manifestsToBeActivated.Add(e.Manifest);

      // With three manifests, the first two completions only add to the list, and the third one
      // triggers activation.
      if (manifestsToBeActivated.Count == applicableManifests)
      {
        if (Application.OpenForms.OfType<frmUpdate>().Any())
        {
          // Invoke blocks this event thread until ActivateCall has finished on the form's thread;
          // with no frmUpdate open, no activation happens.
          Application.OpenForms.OfType<frmUpdate>().Last().Invoke(new ActivateCallHandler(this.ActivateCall));
        }
      }
    }

    private void updater_DownloadError(object sender, ManifestErrorEventArgs e)
    {
      Program.Diagnostic.SetCulture();
      autoUpdateDownloadError = true;

      if (stateTimer != null)
      {
        // An infinite due time and period stop the elapsed-time timer.
        stateTimer.Change(Timeout.Infinite, Timeout.Infinite);
      }

      updater_DisplayDownloadProgress(0, Resources.frmUpdate_msgDownloadError, String.Empty, e.Exception.Message);
      if (Application.OpenForms.OfType<frmUpdate>().Any())
      {
        Application.OpenForms.OfType<frmUpdate>().Last().EnableControlsThreadSafe();
      }
    }

    private void updater_DownloadProgress(object sender, DownloadProgressEventArgs e)
    {
      Program.Diagnostic.SetCulture();
      if (!autoUpdateDownloadCancelled)
      {
        // Example: 512 of 2048 bytes gives 512*100/2048 = 25; while the total is unknown (zero or
        // less), 0 is used to avoid dividing by zero.
        int percentDone = e.BytesTotal > 0 ? (int)(e.BytesTransferred * 100 / e.BytesTotal) : 0;
        string sMsgProgress = Resources.frmUpdate_msgDownloadProgress;
        string sMsgDetail;
        double msgDetailByte1 = (double)e.BytesTransferred / 1024.0;
        double msgDetailByte2 = (double)e.BytesTotal / 1024.0;
        if (e.BytesTotal <= 0)
        {
          sMsgDetail = Resources.frmUpdate_msgInitializing;
        }
        else
        {
          // Example: 512 and 2048 bytes display as "0.500 kB / 2.000 kB".
          sMsgDetail = msgDetailByte1.ToString("F3") + " kB / " + msgDetailByte2.ToString("F3") + " kB";
        }

        this.updater_DisplayDownloadProgress(percentDone, sMsgProgress, sMsgDetail, string.Empty);
       
      }
      else
      {
        // After a cancel, later progress events only show the cancel message, with the bar at 0.
        this.updater_DisplayDownloadProgress(0,Resources.frmUpdate_msgUpdateCanceled, String.Empty, string.Empty);
      }
    }

    private void updater_DownloadStarted(object sender, DownloadStartedEventArgs e)
    {
      Program.Diagnostic.SetCulture();
      bDownloadCompleted = false;
      autoUpdateDownloadError = false;
      autoUpdateDownloadCancelled = false;
      updater_DisplayDownloadProgress(0, Resources.frmUpdate_msgDownloadStarted, "", String.Empty);

      AutoResetEvent autoEvent = new AutoResetEvent(false);

      // Initial Timing
      this.InitializeExpiredTime();  

      // Create a timer that starts immediately, the callback 
      // executed every 1000ms.
      timerDelegate = new TimerCallback(SetElapsedTime);
      // A due time of 0 fires SetElapsedTime at once and then every 1000 ms on a thread-pool
      // thread.
      stateTimer = new System.Threading.Timer(timerDelegate, autoEvent, 0, 1000);
    }

    private void updater_PendingUpdatesDetected(object sender, PendingUpdatesDetectedEventArgs e)
    {
      // Pending updates from an earlier run are cancelled rather than resumed.
      updater.CancelPendingUpdates();
    }
    #endregion

    #region "Auxiliary Methods"

    /// <summary>
    /// Shows the download state on the update form.
    /// </summary>
    /// <param name="percentDone">Download progress in percent.</param>
    /// <param name="sFeedbackMsg1">Main feedback message.</param>
    /// <param name="sFeedbackMsg2">Detail feedback message.</param>
    /// <param name="sResultBox">Text for the result box.</param>
    private void updater_DisplayDownloadProgress(double percentDone, string sFeedbackMsg1, string sFeedbackMsg2, string sResultBox)
    {
      Program.Diagnostic.SetCulture();

      if (Application.OpenForms.OfType<frmUpdate>().Any())
      {
        System.Windows.Forms.Control pCollapsibleUpdateSettPanel = Application.OpenForms.OfType<frmUpdate>().Last().collapsibleUpdateSettPanel;
        System.Windows.Forms.Control pFeedBackMsg2 = Application.OpenForms.OfType<frmUpdate>().Last().lbl_FeedBackMsg2;
        System.Windows.Forms.Control pResultBox = Application.OpenForms.OfType<frmUpdate>().Last().txt_Result;
        System.Windows.Forms.Control pTimeLeftValue = Application.OpenForms.OfType<frmUpdate>().Last().lbl_TimeLeftValue;
        System.Windows.Forms.Control pProgressBar = Application.OpenForms.OfType<frmUpdate>().Last().newProgressBar1;
        System.Windows.Forms.Control pLabelPercentage = Application.OpenForms.OfType<frmUpdate>().Last().lbl_PercentDone;

        // A null message leaves its control untouched, while an empty string clears it; the
        // callers in this class pass empty strings.
        if (sFeedbackMsg1 != null)
          Application.OpenForms.OfType<frmUpdate>().Last().UpdateUIItemThreadSafe<string>(pCollapsibleUpdateSettPanel, sFeedbackMsg1);
        if (sFeedbackMsg2 != null)
          Application.OpenForms.OfType<frmUpdate>().Last().UpdateUIItemThreadSafe<string>(pFeedBackMsg2, sFeedbackMsg2);
        if (sResultBox != null)
          Application.OpenForms.OfType<frmUpdate>().Last().UpdateUIItemThreadSafe<string>(pResultBox, sResultBox);
        if (percentDone == 0)
          Application.OpenForms.OfType<frmUpdate>().Last().UpdateUIItemThreadSafe<string>(pTimeLeftValue, "00h:00m:00s");
        if (percentDone >= 0 && percentDone <= 100)
        {
          Application.OpenForms.OfType<frmUpdate>().Last().UpdateUIItemThreadSafe<int>(pProgressBar, (int)percentDone);
          Application.OpenForms.OfType<frmUpdate>().Last().UpdateUIItemThreadSafe<string>(pLabelPercentage, percentDone.ToString() + " %");
        }
        // Remaining time is projected from elapsed time at the current rate. Example: 30 s elapsed
        // at 25 % gives 30*75/25 = 90, shown as 00h:01m:30s.
        if (percentDone >= 1 && percentDone <= 100)
        {
          double dPercentIncrement = percentDone - dOldPercent;
          double mili_sec = (dExpiredTime) * (100 - percentDone) / percentDone;
          dOldPercent = percentDone;

          // Percentages arrive here as whole numbers, so any change of at least one point
          // refreshes the estimate, and a repeated percentage keeps the previous one.
          if ((dPercentIncrement >= 0.2) || (dPercentIncrement <= -0.2))
          {
            Application.OpenForms.OfType<frmUpdate>().Last().UpdateUIItemThreadSafe<string>(pTimeLeftValue, this.GetTimeString(mili_sec));
          }
        }
      }
    }

    private void InitializeAutoUpdater()
    {
      // The handler calls Dispose so that updater events are detached when the process ends.
      AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);

      // All updater event handlers are attached to the instance returned here.
      updater = ApplicationUpdaterManager.GetUpdater();
      updater.PendingUpdatesDetected += new PendingUpdatesDetectedEventHandler(this.updater_PendingUpdatesDetected);
      updater.DownloadStarted += new DownloadStartedEventHandler(this.updater_DownloadStarted);
      updater.DownloadProgress += new DownloadProgressEventHandler(this.updater_DownloadProgress);
      updater.DownloadCompleted += new DownloadCompletedEventHandler(this.updater_DownloadCompleted);
      updater.DownloadError += new DownloadErrorEventHandler(this.updater_DownloadError);
      updater.ActivationInitializing += new ActivationInitializingEventHandler(this.updater_ActivationInitializing);
      updater.ActivationStarted += new ActivationStartedEventHandler(this.updater_ActivationStarted);
      updater.ActivationInitializationAborted += new ActivationInitializationAbortedEventHandler(this.updater_ActivationInitializationAborted);
      updater.ActivationError += new ActivationErrorEventHandler(this.updater_ActivationError);
      updater.ActivationCompleted += new ActivationCompletedEventHandler(this.updater_ActivationCompleted);
    }

    private void CurrentDomain_ProcessExit(object sender, EventArgs e)
    {
      Dispose();
    }

    /// <summary>
    /// Checks whether the manifest describes a newer version than the installed one.
    /// </summary>
    /// <param name="manifestDescription"></param>
    private bool newerVersionPresent(string manifestDescription)
    {
      string installedAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

      // Takes the first four-part dotted number found in each string; if either string has none,
      // the method returns false.
      Regex regex = new Regex(@"(\d+)\.(\d+)\.(\d+)\.(\d+)");
      Match m_manifestDescription = regex.Match(manifestDescription);
      Match m_oldAssemblyVersion = regex.Match(installedAssemblyVersion);

      if (m_manifestDescription.Success && m_oldAssemblyVersion.Success)
      {
        System.Version version_manifestDescription = new System.Version(m_manifestDescription.ToString());
        System.Version version_oldAssemblyVersion = new System.Version(m_oldAssemblyVersion.ToString());
        int compareResult = version_manifestDescription.CompareTo(version_oldAssemblyVersion);

        if (compareResult > 0)
        {
          return true; //newer version is available
        }
        else
        {
          //older version or same version is available
          return false;
        }
      }
      return false;
    }

    private void ResetTimer()
    {
      // Restarts the one-second timer immediately and zeroes the elapsed time.
      stateTimer.Change(0, 1000);
      this.InitializeExpiredTime();
    }

    private void SetElapsedTime(Object stateInfo)
    {
      double dDeltaTime;
      // TickCount is in milliseconds; dividing by 1000 gives seconds, so each tick adds about one
      // second to dExpiredTime.
      double dWorkTime = (Environment.TickCount / 1000.0);

      dDeltaTime = dWorkTime - dOldTime;

      dExpiredTime += dDeltaTime;
      dOldTime = dWorkTime;

      if (Application.OpenForms.OfType<frmUpdate>().Any())
      {
        // Runs on the timer thread; the form's DisplayElapsedTime receives the formatted string.
        Application.OpenForms.OfType<frmUpdate>().Last().DisplayElapsedTime(this.GetTimeString(dExpiredTime));
      }
    }

    private void InitializeExpiredTime()
    {
      dOldTime = (Environment.TickCount / 1000.0);
      dExpiredTime = 0;
    }

    private string GetTimeString(double dTotalTime)
    {
      // Example: 3725 s gives hour 1, min floor(125/60) = 2 and sec 125 % 60 = 5, which formats as
      // "01h:02m:05s".
      int hour = (int)Math.Floor(dTotalTime / 60 / 60);
      int min = (int)Math.Floor((dTotalTime - hour * 60 * 60) / 60);
      int sec = (int)Math.Floor(((dTotalTime - hour * 60 * 60) % 60));

      return (hour.ToString("D2") + "h:" + min.ToString("D2") + "m:" + sec.ToString("D2") + "s");
    }

    private void ActivateCall()
    {
      ApplicationUpdaterManager updater = ApplicationUpdaterManager.GetUpdater();
      // Every manifest whose download completed is activated in one call, and the list is then
      // cleared for the next round.
      updater.Activate((Manifest[])manifestsToBeActivated.ToArray(typeof(Manifest)));
      manifestsToBeActivated.Clear();
    }
    #endregion
  }
}
