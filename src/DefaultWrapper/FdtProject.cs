using System;
using System.Globalization;
using System.Reflection;
using System.Threading;

using LANLAVAN.BRAMENO.Fdt.Progress;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.UI;

using log4net;

using OEMFDTContainer.Runtime;


namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// Wrapper class for an FDT <see cref="IFdtProject"/>.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtProject : IFdtProject
    {
        #region Static Fields

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Instance Fields

        /// <summary>
        /// Serializes Close calls so the runtime project is asked to dispose only once, even when
        /// Close and Dispose run at the same time.
        /// </summary>
        private readonly object closingLock = new object();
        private readonly IFdtContainer fdtContainer;
        private readonly IFdtContainerHost host;
        /// <summary>
        /// Backing field only. Change it through the Dirty setter so that DirtyChanged is raised.
        /// </summary>
        private bool dirty;
        private bool disposed;
        private IFdtNetworkTopology networkTopology;
        /// <summary>
        /// Set only after DisposeRequest succeeds. Later Close calls, and the retry loop, check it
        /// to stop.
        /// </summary>
        private bool runtimeFrameProjectClosed = false;
        private FdtContainerProgressEventReceiver progressEventReceiver;
        private FdtProjectDataSet projectDataSet;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtProject"/> class.
        /// </summary>
        /// <param name="host">
        /// The C4 Handler Host.
        /// </param>
        /// <param name="fdtContainer">
        /// The C4 Handler FDT Container.
        /// </param>
        /// <param name="runtimeFrameProject">
        /// The OEM FDT Container IFrameProject.
        /// </param>
        public FdtProject(IFdtContainerHost host, IFdtContainer fdtContainer, IFrameProject runtimeFrameProject)
        {
            this.host = host;
            this.fdtContainer = fdtContainer;
            this.RuntimeFrameProject = runtimeFrameProject;

            // Without a runtime project, no name, id, progress receiver or runtime event handlers
            // are set up. Close then does nothing, and every member that reads RuntimeFrameProject
            // throws NullReferenceException.
            if (runtimeFrameProject != null)
            {
                this.ProjectName = runtimeFrameProject.ProjectName;
                this.ProjectId = runtimeFrameProject.ProjectID;

                var startingProgress = new TranslatableString("StartingProgress", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);

                this.progressEventReceiver = new FdtContainerProgressEventReceiver(this.Host.ProgressHandler, this, startingProgress, 100);

                this.RuntimeFrameProject.Events.DataChanged += this.EventsDataChanged;
                this.RuntimeFrameProject.Events.Progress += this.EventsProgress;
                this.RuntimeFrameProject.Events.LockChanged += this.EventsLockChanged;
            }

            // ProjectName is still null here when no runtime project was given.
            this.ProjectDataSet = this.Host.FdtProjectManager.GetProjectData(this.ProjectName);

            // Starts as dirty if the loaded data set already holds pending changes. Going through
            // the setter raises DirtyChanged when the value becomes true.
            this.Dirty = this.ProjectDataSet.HasChanges();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="FdtProject"/> class.
        /// </summary>
        ~FdtProject()
        {
            this.Dispose(false);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when <see cref="Dirty"/> changed.
        /// </summary>
        public event EventHandler DirtyChanged;

        /// <summary>
        /// Occurs when the project has been closed.
        /// </summary>
        public event EventHandler ProjectClosed;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the current <see cref="DataAccessModeEnum"/>.
        /// </summary>
        public DataAccessModeEnum DataAccessMode
        {
            get
            {
                return this.RuntimeFrameProject.DataAccessMode;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the project is dirty.
        /// </summary>
        public bool Dirty
        {
            get
            {
                // Reading Dirty can itself switch it to true and raise DirtyChanged when the data
                // set has pending changes. Nothing here ever sets it back to false; only Save
                // does.
                if (this.ProjectDataSet.HasChanges() && !this.dirty)
                {
                    this.Dirty = true;
                }

                return this.dirty;
            }

            private set
            {
                if (this.dirty != value)
                {
                    this.dirty = value;

                    this.OnDirtyChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the project has been closed.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return this.runtimeFrameProjectClosed;
            }
        }

        /// <summary>
        /// Gets the <see cref="IFdtContainer"/> of the C4 Handler.
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get
            {
                return this.fdtContainer;
            }
        }

        /// <summary>
        /// Gets the <see cref="IFdtContainerHost"/> of the C4 Handler.
        /// </summary>
        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Gets the <see cref="IFdtNetworkTopology"/>.
        /// </summary>
        public IFdtNetworkTopology NetworkTopology
        {
            get
            {
                // Created on first access and cached. Dispose disposes it only if it was created,
                // then clears the field.
                return this.networkTopology
                       ?? (this.networkTopology = this.Host.WrapperFactory.CreateFdtNetworkTopology(this, this.RuntimeFrameProject.Topology));
            }
        }

        /// <summary>
        /// Gets the object representing a context for asynchronous operation progress.
        /// </summary>
        public object ProgressContext
        {
            get
            {
                // The project itself is the progress context.
                return this;
            }
        }

        /// <summary>
        /// Gets a localizable string for asynchronous operation titles.
        /// </summary>
        public ITranslatableString ProgressTitle
        {
            get
            {
                // A new string is built on every read, so it always shows the current ProjectName.
                return new TranslatableString("ProjectPrgressTitleTemplate_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName, this.ProjectName);
            }
        }

        /// <summary>
        /// Gets the <see cref="FdtProjectDataSet"/> reflecting the current project.
        /// </summary>
        public FdtProjectDataSet ProjectDataSet
        {
            get
            {
                return this.projectDataSet;
            }

            private set
            {
                // Handlers are detached from the old data set before it is replaced, so that set
                // can no longer mark this project dirty. Assigning null, as Dispose does, only
                // detaches them.
                if (this.projectDataSet != null)
                {
                    this.projectDataSet.Project.TableNewRow -= this.ProjectTableNewRow;
                    this.projectDataSet.Project.TableCleared -= this.ProjectTableCleared;
                    this.projectDataSet.Project.RowChanged -= this.ProjectRowChanged;
                    this.projectDataSet.Project.RowDeleted -= this.ProjectRowDeleted;

                    this.projectDataSet.Dtm.TableNewRow -= this.DtmTableNewRow;
                    this.projectDataSet.Dtm.TableCleared -= this.DtmTableCleared;
                    this.projectDataSet.Dtm.RowChanged -= this.DtmRowChanged;
                    this.projectDataSet.Dtm.RowDeleted -= this.DtmRowDeleted;

                    this.projectDataSet.Topology.TableNewRow -= this.TopologyTableNewRow;
                    this.projectDataSet.Topology.TableCleared -= this.TopologyTableCleared;
                    this.projectDataSet.Topology.RowChanged -= this.TopologyRowChanged;
                    this.projectDataSet.Topology.RowDeleted -= this.TopologyRowDeleted;

                    this.projectDataSet.DtmInstanceData.TableNewRow -= this.DtmInstanceDataTableNewRow;
                    this.projectDataSet.DtmInstanceData.TableCleared -= this.DtmInstanceDataTableCleared;
                    this.projectDataSet.DtmInstanceData.RowChanged -= this.DtmInstanceDataRowChanged;
                    this.projectDataSet.DtmInstanceData.RowDeleted -= this.DtmInstanceDataRowDeleted;

                    this.projectDataSet.DtmInstanceDataRecord.TableNewRow -= this.DtmInstanceDataRecordTableNewRow;
                    this.projectDataSet.DtmInstanceDataRecord.TableCleared -= this.DtmInstanceDataRecordTableCleared;
                    this.projectDataSet.DtmInstanceDataRecord.RowChanged -= this.DtmInstanceDataRecordRowChanged;
                    this.projectDataSet.DtmInstanceDataRecord.RowDeleted -= this.DtmInstanceDataRecordRowDeleted;
                }

                this.projectDataSet = value;

                if (value != null)
                {
                    this.projectDataSet.Project.TableNewRow += this.ProjectTableNewRow;
                    this.projectDataSet.Project.TableCleared += this.ProjectTableCleared;
                    this.projectDataSet.Project.RowChanged += this.ProjectRowChanged;
                    this.projectDataSet.Project.RowDeleted += this.ProjectRowDeleted;

                    this.projectDataSet.Dtm.TableNewRow += this.DtmTableNewRow;
                    this.projectDataSet.Dtm.TableCleared += this.DtmTableCleared;
                    this.projectDataSet.Dtm.RowChanged += this.DtmRowChanged;
                    this.projectDataSet.Dtm.RowDeleted += this.DtmRowDeleted;

                    this.projectDataSet.Topology.TableNewRow += this.TopologyTableNewRow;
                    this.projectDataSet.Topology.TableCleared += this.TopologyTableCleared;
                    this.projectDataSet.Topology.RowChanged += this.TopologyRowChanged;
                    this.projectDataSet.Topology.RowDeleted += this.TopologyRowDeleted;

                    this.projectDataSet.DtmInstanceData.TableNewRow += this.DtmInstanceDataTableNewRow;
                    this.projectDataSet.DtmInstanceData.TableCleared += this.DtmInstanceDataTableCleared;
                    this.projectDataSet.DtmInstanceData.RowChanged += this.DtmInstanceDataRowChanged;
                    this.projectDataSet.DtmInstanceData.RowDeleted += this.DtmInstanceDataRowDeleted;

                    this.projectDataSet.DtmInstanceDataRecord.TableNewRow += this.DtmInstanceDataRecordTableNewRow;
                    this.projectDataSet.DtmInstanceDataRecord.TableCleared += this.DtmInstanceDataRecordTableCleared;
                    this.projectDataSet.DtmInstanceDataRecord.RowChanged += this.DtmInstanceDataRecordRowChanged;
                    this.projectDataSet.DtmInstanceDataRecord.RowDeleted += this.DtmInstanceDataRecordRowDeleted;
                }
            }
        }

        /// <summary>
        /// Gets the Id of the FDT project.
        /// </summary>
        public string ProjectId { get; private set; }

        /// <summary>
        /// Gets the name of the FDT project.
        /// </summary>
        public string ProjectName { get; private set; }

        /// <summary>
        /// Gets the OEM FDT Container <see cref="IFrameProject"/>.
        /// </summary>
        public IFrameProject RuntimeFrameProject { get; private set; }

        /// <summary>
        /// Gets the <see cref="IUserInformation"/> reflecting who locked the project.
        /// </summary>
        public IUserInformation UserInfo
        {
            get
            {
                // A new wrapper is created on every read.
                return this.Host.WrapperFactory.CreateUserInformation(this.RuntimeFrameProject.UserInfo);
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Issues a change culture request to all Dtms containing the specified culture.
        /// </summary>
        /// <param name="culture">
        /// The culture.
        /// </param>
        public void ChangeCulture(CultureInfo culture)
        {
            // Ignored when there is no runtime project.
            if (this.RuntimeFrameProject != null)
            {
                this.RuntimeFrameProject.ChangeCulture(culture);
            }
        }

        /// <summary>
        /// Closes the <see cref="IFdtProject"/> and asks the user if he wants to save the project if there are unsaved changes.
        /// </summary>
        public void Close()
        {
            this.Close(false, true, false);
        }
        
        /// <summary>
        /// Closes the <see cref="IFdtProject"/> and asks the user if he wants to save the project if there are unsaved changes.
        /// </summary>
        /// <param name="silent">
        /// Do not ask the user to save the project wether there are changes.
        /// </param>
        /// <param name="save">
        /// The save value to use in silent mode.
        /// </param>
        public void Close(bool silent, bool save)
        {
            this.Close(silent, save, false);
        }

        /// <summary>
        /// Closes the <see cref="IFdtProject"/> and asks the user if he wants to save the project if there are unsaved changes.
        /// </summary>
        /// <param name="silent">
        /// Do not ask the user to save the project wether there are changes.
        /// </param>
        /// <param name="save">
        /// The save value to use in silent mode.
        /// </param>
        /// <param name="force">
        /// Some conditions that would stop the process are not checked. 
        /// This is used to close orphaned projects.
        /// </param>
        public void Close(bool silent, bool save, bool force)
        {
            lock (this.closingLock)
            {
                // Repeat calls, and calls on a project without a runtime project, return at once.
                // In the second case CloseProjectData is never called.
                if (this.runtimeFrameProjectClosed || this.RuntimeFrameProject == null)
                {
                    return;
                }

                // The user is asked before anything is shut down, so that Cancel leaves the
                // project open. The save value is used only in silent mode.
                var saveData = silent && save;

                if (!silent && this.Dirty)
                {
                    var message = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DoYouWantToSaveTheProject_, this.ProjectName);

                    var response = this.Host.UserInterface.DisplayMessage(message, Properties.Resources.ProjectCloseTitle, MessageButton.YesNoCancel, MessageType.Question);

                    if (response == ResultMessage.Cancel)
                    {
                        return;
                    }

                    saveData = response == ResultMessage.Yes;
                }

                // Runs once before the retry loop, not once per attempt.
                this.NetworkTopology.PrepareForShutdown(force);

                // At most 3 disposal attempts, with 500 ms between them. If the third attempt
                // fails, the exception is rethrown after 1000 ms of waiting in total.
                var retries = 0;

                while (!this.runtimeFrameProjectClosed)
                {
                    try
                    {
                        this.RuntimeFrameProject.DisposeRequest(force);

                        this.runtimeFrameProjectClosed = true;
                    }
                    catch (OEMFDTContainer.Runtime.Exceptions.RuntimeFrameException)
                    {
                        retries++;

                        if (retries >= 3)
                        {
                            throw;
                        }

                        Thread.Sleep(500);
                    }
                }

                try
                {
                    // Only the project data set is saved or discarded here. By this point the
                    // runtime project has already been disposed.
                    if (this.Dirty)
                    {
                        this.Host.FdtProjectManager.CloseProjectData(this.ProjectName, saveData);
                    }
                    else
                    {
                        // Nothing is unsaved, so the data is closed without saving.
                        this.Host.FdtProjectManager.CloseProjectData(this.ProjectName, false);
                    }
                }
                finally
                {
                    // Runs even if CloseProjectData throws, so the runtime events are always
                    // detached and ProjectClosed is raised once the runtime project is gone.
                    this.RuntimeFrameProject.Events.DataChanged -= this.EventsDataChanged;
                    this.RuntimeFrameProject.Events.Progress -= this.EventsProgress;
                    this.RuntimeFrameProject.Events.LockChanged -= this.EventsLockChanged;

                    this.OnProjectClosed(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Checks if all Dtms of this project support the culture.
        /// </summary>
        /// <param name="cultureInfo">The culture to check.</param>
        /// <returns>Returns <b>true</b> if all Dtms support the culture, otherwise <b>false</b>.</returns>
        public bool DoAllDtmsSupportCulture(CultureInfo cultureInfo)
        {
            // Stops at the first DTM that does not support the culture. An empty topology gives
            // true.
            foreach (var dtm in this.NetworkTopology.Dtms)
            {
                if (!dtm.DoesDtmSupportCulture(cultureInfo))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs Close, so Close must not call Dispose.
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Seraches a <see cref="IFdtNetworkTopologyNodeDtm"/> based on the dtm id.
        /// </summary>
        /// <param name="dtmId">
        /// The id of the dtm to search.
        /// </param>
        /// <returns>
        /// Returns a <see cref="IFdtNetworkTopologyNodeDtm"/>.
        /// </returns>
        public IFdtNetworkTopologyNodeDtm FindDtmNetworkTopologyNodeByDtmId(string dtmId)
        {
            return this.NetworkTopology.FindDtmNetworkTopologyNodeByDtmId(dtmId);
        }

        /// <summary>
        /// Save the project.
        /// </summary>
        public void Save()
        {
            // The runtime project is saved first, then the data set. If either step throws, Dirty
            // stays true.
            this.RuntimeFrameProject.SaveProject(true);

            this.Host.FdtProjectManager.SaveProjectData(this.ProjectName);

            this.Dirty = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the <see cref="DirtyChanged"/> event.
        /// </summary>
        /// <param name="eventArgs">An <see cref="EventArgs"/> that contains event data.</param>
        protected void OnDirtyChanged(EventArgs eventArgs)
        {
            var handler = this.DirtyChanged;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }


        /// <summary>
        /// Raises the <see cref="ProjectClosed"/> event.
        /// </summary>
        /// <param name="eventArgs">An <see cref="EventArgs"/> that contains event data.</param>
        protected void OnProjectClosed(EventArgs eventArgs)
        {
            var handler = this.ProjectClosed;

            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Silent, without saving, and forced: disposing drops unsaved changes without
                    // asking the user. It does nothing if the project is already closed.
                    this.Close(true, false, true);

                    if (this.networkTopology != null)
                    {
                        this.NetworkTopology.Dispose();

                        this.networkTopology = null;
                    }

                    if (this.progressEventReceiver != null)
                    {
                        this.progressEventReceiver.Dispose();

                        this.progressEventReceiver = null;
                    }

                    // Detaches all table handlers through the setter.
                    this.ProjectDataSet = null;
                }
            }

            // Set on both paths. The finalizer path releases nothing, it only marks the instance
            // as disposed.
            this.disposed = true;
        }

        /// <summary>
        /// Every one of these table handlers only sets Dirty. Any new, changed, deleted or cleared
        /// row in the five watched tables marks the project unsaved.
        /// </summary>
        private void DtmInstanceDataRecordRowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmInstanceDataRecordRowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmInstanceDataRecordTableCleared(object sender, System.Data.DataTableClearEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmInstanceDataRecordTableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmInstanceDataRowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmInstanceDataRowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmInstanceDataTableCleared(object sender, System.Data.DataTableClearEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmInstanceDataTableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmRowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmRowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmTableCleared(object sender, System.Data.DataTableClearEventArgs e)
        {
            this.Dirty = true;
        }

        private void DtmTableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            this.Dirty = true;
        }

        /// <summary>
        /// Data changes reported by the runtime project mark it dirty as well.
        /// </summary>
        private void EventsDataChanged(object sender)
        {
            this.Dirty = true;
        }

        /// <summary>
        /// Subscribed and detached together with the other runtime events; it takes no action.
        /// </summary>
        private void EventsLockChanged(object sender, bool locked, OEMFDTContainer.Runtime.UserInformation lockedByUser)
        {
        }

        private void EventsProgress(object sender, ProgressEventArgs args)
        {
            // Subscribed only in the same constructor branch that creates the receiver, so the
            // receiver exists whenever this runs.
            this.progressEventReceiver.HandleProgressEvent(sender, args);

            if (!Logger.IsDebugEnabled)
            {
                return;
            }

            if (Logger.IsDebugEnabled)
            {
                var msg = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ProgressLogginFormatPercentage_Text_Show_, args.Progress, args.Message, args.Show);

                Logger.Debug(msg);
            }
        }

        private void ProjectRowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void ProjectRowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void ProjectTableCleared(object sender, System.Data.DataTableClearEventArgs e)
        {
            this.Dirty = true;
        }

        private void ProjectTableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            this.Dirty = true;
        }

        private void TopologyRowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void TopologyRowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.Dirty = true;
        }

        private void TopologyTableCleared(object sender, System.Data.DataTableClearEventArgs e)
        {
            this.Dirty = true;
        }

        private void TopologyTableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            this.Dirty = true;
        }

        #endregion
    }
}
