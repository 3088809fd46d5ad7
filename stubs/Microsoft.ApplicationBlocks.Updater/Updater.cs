// Stand-in for the Updater Application Block 2.0 (not served by any package registry):
// the types the project's activation processors and update screens use, written from their calls.
using System;
using System.Xml;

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
        }

        public ApplicationManifest Application { get; set; }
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
