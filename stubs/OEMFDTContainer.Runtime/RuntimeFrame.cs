// Stand-in for the FDT container runtime itself, the host program that loads DTMs: started with the
// frame's context, it offers the DTM catalog and creates, opens and deletes projects through the
// context's storage adapter. Installed DTMs and devices come from a plant file.
namespace OEMFDTContainer.Runtime
{
    using System;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// The container runtime.
    /// </summary>
    public class RuntimeFrame : IDisposable
    {
        /// <summary>Gets the events of the runtime.</summary>
        public RuntimeFrameEvents Events { get; } = new RuntimeFrameEvents();

        /// <summary>Gets or sets the plant file (installed DTMs, buses and devices); null for the default one.</summary>
        public string PlantFile { get; set; }

        /// <summary>Gets the context the runtime was started with, or null.</summary>
        public IContext Context { get; private set; }

        /// <summary>Gets the DTM catalog; valid while started.</summary>
        public IDTMCatalog DTMCatalog { get; private set; }

        /// <summary>Starts the runtime with the frame's context.</summary>
        public void Start(IContext context)
        {
            this.Context = context;
            throw new NotImplementedException();
        }

        /// <summary>Stops the runtime.</summary>
        public void Stop()
        {
            this.Context = null;
        }

        /// <summary>Creates a project through the context's storage adapter.</summary>
        public IFrameProject CreateProject(string projectName)
        {
            throw new NotImplementedException();
        }

        /// <summary>Opens a stored project through the context's storage adapter.</summary>
        public IFrameProject OpenProject(string projectName, DataAccessModeEnum dataAccessMode)
        {
            throw new NotImplementedException();
        }

        /// <summary>Deletes a stored project through the context's storage adapter.</summary>
        public void DeleteProject(string projectName)
        {
            throw new NotImplementedException();
        }

        /// <summary>Stops the runtime and raises <see cref="RuntimeFrameEvents.Disposed"/>.</summary>
        public void Dispose()
        {
            this.Stop();
            this.Events.OnDisposed(this);
        }
    }

    /// <summary>
    /// The events of the runtime.
    /// </summary>
    public class RuntimeFrameEvents
    {
        /// <summary>Raised on the runtime's progress.</summary>
        public event ProgressEventHandler Progress;

        /// <summary>Raised when the runtime is disposed.</summary>
        public event Action<object> Disposed;

        internal void OnProgress(object sender, ProgressEventArgs args)
        {
            this.Progress?.Invoke(sender, args);
        }

        internal void OnDisposed(object sender)
        {
            this.Disposed?.Invoke(sender);
        }
    }
}
