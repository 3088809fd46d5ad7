// Stand-in for the Updater Application Block 2.0 (not served by any package registry):
// the types the project's activation processors and update screens use, written from their calls.
// The update server can't be had: ApplicationUpdaterManager reads a plain manifest from the address
// it is given (http, https or file), downloads the files it lists to a temporary folder and
// activates them by running the activation processors it names, raising the events in order.
// The manifest it reads:
//   <manifest manifestId="..." mandatory="true|false">
//     <description>text with the version, e.g. SidekickPC 1.2.3.4</description>
//     <application applicationId="..." />
//     <files base="address the sources are relative to (default: the manifest's own)">
//       <file source="relative path" /> ...
//     </files>
//     <activation><tasks><task type="assembly-qualified IActivationProcessor" any="attributes" /></tasks></activation>
//   </manifest>
// A document may also hold several <manifest> elements under one root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using Microsoft.ApplicationBlocks.Updater.Activator;
using Microsoft.ApplicationBlocks.Updater.Configuration;

namespace Microsoft.ApplicationBlocks.Updater
{
    /// <summary>The state an update task has reached.</summary>
    public enum UpdaterTaskState
    {
        None,
        Downloading,
        Downloaded,
        DownloadError,
        Activating,
        Activated,
        ActivationError,
        Cancelled
    }

    /// <summary>The application an update manifest is for.</summary>
    public class ApplicationManifest
    {
        public string ApplicationId { get; set; }
    }

    /// <summary>An update manifest: what is updated and for which application.</summary>
    public class Manifest
    {
        public Manifest()
        {
            Application = new ApplicationManifest();
            Files = new List<Uri>();
            ActivationTasks = new List<XmlElement>();
        }

        public ApplicationManifest Application { get; set; }

        public string ManifestId { get; set; }

        public string Description { get; set; }

        /// <summary>Whether the update may not be declined.</summary>
        public bool Mandatory { get; set; }

        /// <summary>Whether the update is to be applied; the caller decides.</summary>
        public bool Apply { get; set; }

        /// <summary>The addresses of the files the update brings.</summary>
        public List<Uri> Files { get; private set; }

        /// <summary>The activation processors to run, one task element each.</summary>
        public List<XmlElement> ActivationTasks { get; private set; }

        /// <summary>Where the files were downloaded to.</summary>
        public string DownloadFolder { get; set; }

        internal static Manifest Parse(XmlElement element, Uri manifestUri)
        {
            Manifest manifest = new Manifest();
            manifest.ManifestId = element.GetAttribute("manifestId");
            manifest.Mandatory = string.Equals(element.GetAttribute("mandatory"), "true", StringComparison.OrdinalIgnoreCase);
            XmlElement description = Child(element, "description");
            manifest.Description = description == null ? string.Empty : description.InnerText.Trim();
            XmlElement application = Child(element, "application");
            if (application != null)
            {
                manifest.Application.ApplicationId = application.GetAttribute("applicationId");
            }
            XmlElement files = Child(element, "files");
            if (files != null)
            {
                Uri baseUri = files.HasAttribute("base") ? new Uri(manifestUri, files.GetAttribute("base")) : manifestUri;
                foreach (XmlElement file in Children(files, "file"))
                {
                    manifest.Files.Add(new Uri(baseUri, file.GetAttribute("source")));
                }
            }
            XmlElement activation = Child(element, "activation");
            XmlElement tasks = activation == null ? null : Child(activation, "tasks");
            if (tasks != null)
            {
                manifest.ActivationTasks.AddRange(Children(tasks, "task"));
            }
            return manifest;
        }

        private static XmlElement Child(XmlElement parent, string name)
        {
            List<XmlElement> found = Children(parent, name);
            return found.Count > 0 ? found[0] : null;
        }

        private static List<XmlElement> Children(XmlElement parent, string name)
        {
            List<XmlElement> found = new List<XmlElement>();
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == name)
                {
                    found.Add((XmlElement)node);
                }
            }
            return found;
        }
    }

    /// <summary>One update, carried through download and activation.</summary>
    public class UpdaterTask
    {
        public UpdaterTask(Manifest manifest)
        {
            Manifest = manifest;
        }

        public Manifest Manifest { get; private set; }

        public UpdaterTaskState State { get; set; }
    }
}

namespace Microsoft.ApplicationBlocks.Updater.Configuration
{
    /// <summary>The configuration of one activation processor, with the attributes it was given.</summary>
    public class ActivationProcessorProviderData
    {
        public XmlAttribute[] AnyAttributes { get; set; }
    }
}

namespace Microsoft.ApplicationBlocks.Updater.Activator
{
    using Microsoft.ApplicationBlocks.Updater.Configuration;

    public class ActivationTaskProgressEventArgs : EventArgs
    {
        public ActivationTaskProgressEventArgs(UpdaterTask task)
        {
            Task = task;
        }

        public UpdaterTask Task { get; private set; }
    }

    public delegate void ActivationTaskProgressEventHandler(object sender, ActivationTaskProgressEventArgs e);

    /// <summary>Thrown by a processor to pause the activation of a task; it is resumed later.</summary>
    public class ActivationPausedException : Exception
    {
        public ActivationPausedException() : base("The activation was paused.")
        {
        }
    }

    /// <summary>One step of an update's activation.</summary>
    public interface IActivationProcessor
    {
        event ActivationTaskProgressEventHandler ActivationProgress;

        void Init(ActivationProcessorProviderData config, UpdaterTask task);

        void PrepareExecution();

        void Execute();

        void OnError();
    }
}

namespace Microsoft.ApplicationBlocks.Updater
{
    public class ManifestEventArgs : EventArgs
    {
        public ManifestEventArgs(Manifest manifest)
        {
            Manifest = manifest;
        }

        public Manifest Manifest { get; private set; }
    }

    public class ManifestErrorEventArgs : ManifestEventArgs
    {
        public ManifestErrorEventArgs(Manifest manifest, Exception exception) : base(manifest)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class DownloadStartedEventArgs : ManifestEventArgs
    {
        public DownloadStartedEventArgs(Manifest manifest) : base(manifest)
        {
        }
    }

    public class DownloadProgressEventArgs : ManifestEventArgs
    {
        public DownloadProgressEventArgs(Manifest manifest, long bytesTotal, long bytesTransferred) : base(manifest)
        {
            BytesTotal = bytesTotal;
            BytesTransferred = bytesTransferred;
        }

        /// <summary>The size of all the manifest's files, or 0 while it is not known.</summary>
        public long BytesTotal { get; private set; }

        public long BytesTransferred { get; private set; }
    }

    public class ActivationCompleteEventArgs : ManifestEventArgs
    {
        public ActivationCompleteEventArgs(Manifest manifest) : base(manifest)
        {
        }
    }

    public class PendingUpdatesDetectedEventArgs : EventArgs
    {
        public PendingUpdatesDetectedEventArgs(Manifest[] manifests)
        {
            Manifests = manifests;
        }

        public Manifest[] Manifests { get; private set; }
    }

    public delegate void PendingUpdatesDetectedEventHandler(object sender, PendingUpdatesDetectedEventArgs e);
    public delegate void DownloadStartedEventHandler(object sender, DownloadStartedEventArgs e);
    public delegate void DownloadProgressEventHandler(object sender, DownloadProgressEventArgs e);
    public delegate void DownloadCompletedEventHandler(object sender, ManifestEventArgs e);
    public delegate void DownloadErrorEventHandler(object sender, ManifestErrorEventArgs e);
    public delegate void ActivationInitializingEventHandler(object sender, ManifestEventArgs e);
    public delegate void ActivationStartedEventHandler(object sender, ManifestEventArgs e);
    public delegate void ActivationInitializationAbortedEventHandler(object sender, ManifestEventArgs e);
    public delegate void ActivationErrorEventHandler(object sender, ManifestErrorEventArgs e);
    public delegate void ActivationCompletedEventHandler(object sender, ActivationCompleteEventArgs e);

    /// <summary>
    /// Checks for, downloads and activates updates. One manager serves the whole process. Downloads
    /// run on a background thread and raise their events there; activation runs on the caller's.
    /// </summary>
    public class ApplicationUpdaterManager
    {
        private static readonly ApplicationUpdaterManager instance = new ApplicationUpdaterManager();

        // The tasks of downloaded updates that are not yet activated.
        private readonly List<UpdaterTask> pending = new List<UpdaterTask>();
        private readonly object sync = new object();

        public event PendingUpdatesDetectedEventHandler PendingUpdatesDetected;
        public event DownloadStartedEventHandler DownloadStarted;
        public event DownloadProgressEventHandler DownloadProgress;
        public event DownloadCompletedEventHandler DownloadCompleted;
        public event DownloadErrorEventHandler DownloadError;
        public event ActivationInitializingEventHandler ActivationInitializing;
        public event ActivationStartedEventHandler ActivationStarted;
        public event ActivationInitializationAbortedEventHandler ActivationInitializationAborted;
        public event ActivationErrorEventHandler ActivationError;
        public event ActivationCompletedEventHandler ActivationCompleted;

        private ApplicationUpdaterManager()
        {
        }

        public static ApplicationUpdaterManager GetUpdater()
        {
            return instance;
        }

        /// <summary>
        /// Reads the manifests at the address. Updates downloaded earlier and never activated are
        /// reported first through PendingUpdatesDetected. An unreadable manifest throws XmlException.
        /// </summary>
        public Manifest[] CheckForUpdates(Uri manifestLocation)
        {
            Manifest[] waiting;
            lock (sync)
            {
                waiting = pending.ConvertAll(task => task.Manifest).ToArray();
            }
            if (waiting.Length > 0 && PendingUpdatesDetected != null)
            {
                PendingUpdatesDetected(this, new PendingUpdatesDetectedEventArgs(waiting));
            }

            XmlDocument document = new XmlDocument();
            using (WebClient client = new WebClient())
            using (Stream stream = client.OpenRead(manifestLocation))
            {
                document.Load(stream);
            }
            List<Manifest> manifests = new List<Manifest>();
            if (document.DocumentElement.LocalName == "manifest")
            {
                manifests.Add(Manifest.Parse(document.DocumentElement, manifestLocation));
            }
            else
            {
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                {
                    if (node is XmlElement && node.LocalName == "manifest")
                    {
                        manifests.Add(Manifest.Parse((XmlElement)node, manifestLocation));
                    }
                }
            }
            return manifests.ToArray();
        }

        /// <summary>Drops the updates that were downloaded and not activated.</summary>
        public void CancelPendingUpdates()
        {
            lock (sync)
            {
                foreach (UpdaterTask task in pending)
                {
                    task.State = UpdaterTaskState.Cancelled;
                }
                pending.Clear();
            }
        }

        /// <summary>Downloads the manifests' files, one manifest after the other, on a background thread.</summary>
        public void BeginDownload(Manifest[] manifests)
        {
            List<UpdaterTask> tasks = new List<UpdaterTask>();
            foreach (Manifest manifest in manifests)
            {
                tasks.Add(new UpdaterTask(manifest) { State = UpdaterTaskState.Downloading });
            }
            lock (sync)
            {
                pending.AddRange(tasks);
            }
            Thread thread = new Thread(() => tasks.ForEach(Download));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>Stops the download of the manifest; no further download events come for it.</summary>
        public void CancelDownload(Manifest manifest)
        {
            lock (sync)
            {
                UpdaterTask task = pending.Find(t => t.Manifest == manifest);
                if (task != null)
                {
                    task.State = UpdaterTaskState.Cancelled;
                    pending.Remove(task);
                }
            }
        }

        private void Download(UpdaterTask task)
        {
            Manifest manifest = task.Manifest;
            if (task.State == UpdaterTaskState.Cancelled)
            {
                return;
            }
            try
            {
                if (DownloadStarted != null)
                {
                    DownloadStarted(this, new DownloadStartedEventArgs(manifest));
                }
                string id = string.IsNullOrEmpty(manifest.ManifestId) ? Guid.NewGuid().ToString() : manifest.ManifestId;
                manifest.DownloadFolder = Path.Combine(Path.Combine(Path.GetTempPath(), "Updater"), id);
                Directory.CreateDirectory(manifest.DownloadFolder);

                // The sizes are asked for first, so that progress can be told against the total.
                long total = 0;
                foreach (Uri file in manifest.Files)
                {
                    using (WebResponse response = WebRequest.Create(file).GetResponse())
                    {
                        total = response.ContentLength < 0 || total < 0 ? -1 : total + response.ContentLength;
                    }
                }
                total = Math.Max(total, 0);

                long transferred = 0;
                byte[] buffer = new byte[8192];
                foreach (Uri file in manifest.Files)
                {
                    string target = Path.Combine(manifest.DownloadFolder, Uri.UnescapeDataString(file.Segments[file.Segments.Length - 1]));
                    using (WebResponse response = WebRequest.Create(file).GetResponse())
                    using (Stream source = response.GetResponseStream())
                    using (Stream destination = File.Create(target))
                    {
                        int read;
                        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            if (task.State == UpdaterTaskState.Cancelled)
                            {
                                return;
                            }
                            destination.Write(buffer, 0, read);
                            transferred += read;
                            if (DownloadProgress != null)
                            {
                                DownloadProgress(this, new DownloadProgressEventArgs(manifest, total, transferred));
                            }
                        }
                    }
                }
                task.State = UpdaterTaskState.Downloaded;
                if (DownloadCompleted != null)
                {
                    DownloadCompleted(this, new ManifestEventArgs(manifest));
                }
            }
            catch (Exception e)
            {
                task.State = UpdaterTaskState.DownloadError;
                lock (sync)
                {
                    pending.Remove(task);
                }
                if (DownloadError != null)
                {
                    DownloadError(this, new ManifestErrorEventArgs(manifest, e));
                }
            }
        }

        /// <summary>
        /// Activates the downloaded manifests: every activation processor the manifest names is
        /// prepared, then executed. A processor that pauses the activation aborts it, and the update
        /// stays pending.
        /// </summary>
        public void Activate(Manifest[] manifests)
        {
            foreach (Manifest manifest in manifests)
            {
                UpdaterTask task;
                lock (sync)
                {
                    task = pending.Find(t => t.Manifest == manifest) ?? new UpdaterTask(manifest);
                }
                task.State = UpdaterTaskState.Activating;
                if (ActivationInitializing != null)
                {
                    ActivationInitializing(this, new ManifestEventArgs(manifest));
                }
                List<IActivationProcessor> processors = new List<IActivationProcessor>();
                try
                {
                    foreach (XmlElement element in manifest.ActivationTasks)
                    {
                        IActivationProcessor processor = (IActivationProcessor)System.Activator.CreateInstance(Type.GetType(element.GetAttribute("type"), true));
                        XmlAttribute[] attributes = new XmlAttribute[element.Attributes.Count];
                        element.Attributes.CopyTo(attributes, 0);
                        processor.Init(new ActivationProcessorProviderData { AnyAttributes = attributes }, task);
                        processors.Add(processor);
                    }
                    foreach (IActivationProcessor processor in processors)
                    {
                        processor.PrepareExecution();
                    }
                }
                catch (ActivationPausedException)
                {
                    task.State = UpdaterTaskState.Downloaded;
                    if (ActivationInitializationAborted != null)
                    {
                        ActivationInitializationAborted(this, new ManifestEventArgs(manifest));
                    }
                    continue;
                }
                catch (Exception e)
                {
                    Fail(task, processors, e);
                    continue;
                }

                if (ActivationStarted != null)
                {
                    ActivationStarted(this, new ManifestEventArgs(manifest));
                }
                try
                {
                    foreach (IActivationProcessor processor in processors)
                    {
                        processor.Execute();
                    }
                }
                catch (Exception e)
                {
                    Fail(task, processors, e);
                    continue;
                }
                task.State = UpdaterTaskState.Activated;
                lock (sync)
                {
                    pending.Remove(task);
                }
                if (ActivationCompleted != null)
                {
                    ActivationCompleted(this, new ActivationCompleteEventArgs(manifest));
                }
            }
        }

        private void Fail(UpdaterTask task, List<IActivationProcessor> processors, Exception e)
        {
            task.State = UpdaterTaskState.ActivationError;
            lock (sync)
            {
                pending.Remove(task);
            }
            foreach (IActivationProcessor processor in processors)
            {
                processor.OnError();
            }
            if (ActivationError != null)
            {
                ActivationError(this, new ManifestErrorEventArgs(task.Manifest, e));
            }
        }
    }
}
