namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using LANLAVAN.BRAMENO.Fdt.DefaultContext;
    using LANLAVAN.BRAMENO.Fdt.DefaultHost;
    using LANLAVAN.BRAMENO.Fdt.EventArguments;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// The FDT container: it makes its host and the context for the container runtime, starts and
    /// stops the runtime, offers the runtime's DTM catalog and keeps the one open project.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtContainer : IFdtContainer, IDisposable
    {
        /// <summary>
        /// The command-line value that names the plant file of the runtime.
        /// </summary>
        public const string PlantCommandLineKey = "plant";

        private readonly FdtContainerHost host;

        private FdtContainerContext context;

        private bool started;

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtContainer"/> class with its host and the runtime; call
        /// <see cref="Start"/> once the host's names, user interface and command-line values are set.
        /// </summary>
        public FdtContainer()
        {
            this.host = new FdtContainerHost(this);
            this.RuntimeFrame = new RuntimeFrame();
        }

        /// <summary>
        /// Raised after the context is attached, before the runtime starts.
        /// </summary>
        public event EventHandler FrameStarting;

        /// <summary>
        /// Raised after the runtime stopped.
        /// </summary>
        public event EventHandler FrameStopped;

        /// <summary>
        /// Raised when a scan found a device.
        /// </summary>
        public event EventHandler<DeviceFoundEventArgs> DeviceFound;

        /// <summary>
        /// Gets the active DTM catalog; null until the runtime started.
        /// </summary>
        public IDtmCatalog ActiveDtmCatalog { get; private set; }

        /// <summary>
        /// Gets the open project, or null.
        /// </summary>
        public IFdtProject ActiveProject { get; private set; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        /// <summary>
        /// Gets the container runtime.
        /// </summary>
        public RuntimeFrame RuntimeFrame { get; private set; }

        /// <summary>
        /// Makes and attaches the context, starts the runtime with it and wraps its DTM catalog.
        /// </summary>
        public void Start()
        {
            if (this.started)
            {
                return;
            }

            this.context = (FdtContainerContext)this.host.ContextFactory.CreateFdtContainerContext();
            this.context.Attach(this);
            this.RuntimeFrame.PlantFile = this.host.GetCommandLineValue(PlantCommandLineKey);

            this.started = true;
            this.OnFrameStarting(EventArgs.Empty);

            this.RuntimeFrame.Start(this.context);
            this.ActiveDtmCatalog = this.host.WrapperFactory.CreateDtmCatalogWrapper(this, this.RuntimeFrame.DTMCatalog);
        }

        /// <summary>
        /// Closes the open project and creates a new one.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <returns>The new project, now the open one; null when the user keeps the open one.</returns>
        public IFdtProject CreateProject(string projectName)
        {
            if (!this.CloseProject())
            {
                return null;
            }

            this.ActiveProject = this.host.WrapperFactory.CreateFdtProject(this, this.RuntimeFrame.CreateProject(projectName));
            return this.ActiveProject;
        }

        /// <summary>
        /// Closes the open project and opens a stored one.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <param name="dataAccessMode">The access mode.</param>
        /// <returns>The project, now the open one; null when the user keeps the open one.</returns>
        public IFdtProject OpenProject(string projectName, DataAccessModeEnum dataAccessMode)
        {
            if (!this.CloseProject())
            {
                return null;
            }

            this.ActiveProject = this.host.WrapperFactory.CreateFdtProject(this, this.RuntimeFrame.OpenProject(projectName, dataAccessMode));
            return this.ActiveProject;
        }

        /// <summary>
        /// Closes the open project, asking whether to save unsaved changes; nothing when no project is open.
        /// </summary>
        /// <returns>False when the user cancelled and the project stays open.</returns>
        public bool CloseProject()
        {
            var project = this.ActiveProject;
            if (project != null)
            {
                project.Close();
                if (!project.IsClosed)
                {
                    return false;
                }

                this.ActiveProject = null;
                project.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Deletes a stored project; the open project is closed first when it is the one.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <returns>False when the user keeps the project open and it is not deleted.</returns>
        public bool DeleteProject(string projectName)
        {
            if (this.ActiveProject != null && string.Equals(this.ActiveProject.ProjectName, projectName, StringComparison.OrdinalIgnoreCase) && !this.CloseProject())
            {
                return false;
            }

            this.RuntimeFrame.DeleteProject(projectName);

            // The storage adapter loads the project's data to delete it; it must not stay loaded.
            this.host.FdtProjectManager.CloseProjectData(projectName, false);
            return true;
        }

        /// <summary>
        /// Finds the node of a DTM in the open project.
        /// </summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <returns>The node, or null when no project is open or it holds no such DTM.</returns>
        public IFdtNetworkTopologyNodeDtm FindDtmNetworkTopologyNodeByDtmId(string dtmId)
        {
            return this.ActiveProject == null ? null : this.ActiveProject.FindDtmNetworkTopologyNodeByDtmId(dtmId);
        }

        /// <summary>
        /// Tells that a scan found a device.
        /// </summary>
        /// <param name="scanResultItem">The found device.</param>
        public void OnDeviceFound(IScanResultItem scanResultItem)
        {
            var handler = this.DeviceFound;
            if (handler != null)
            {
                handler(this, new DeviceFoundEventArgs(scanResultItem));
            }
        }

        /// <summary>
        /// Closes the open project, stops the runtime, raises <see cref="FrameStopped"/> and saves the
        /// container configuration; nothing when not started.
        /// </summary>
        public void Stop()
        {
            if (!this.started)
            {
                return;
            }

            try
            {
                this.CloseProject();
            }
            finally
            {
                this.started = false;
                this.ActiveDtmCatalog = null;
                this.RuntimeFrame.Stop();
                this.OnFrameStopped(EventArgs.Empty);
                this.host.RuntimeFrameConfiguration.Close(true);
            }
        }

        /// <summary>
        /// Stops the container and releases the runtime, the context and the host.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
            try
            {
                this.Stop();
            }
            finally
            {
                this.RuntimeFrame.Dispose();
                if (this.context != null)
                {
                    this.context.Detach();
                }

                this.host.Dispose();
            }
        }

        /// <summary>
        /// Raises <see cref="FrameStarting"/>.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected virtual void OnFrameStarting(EventArgs e)
        {
            var handler = this.FrameStarting;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raises <see cref="FrameStopped"/>.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected virtual void OnFrameStopped(EventArgs e)
        {
            var handler = this.FrameStopped;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
