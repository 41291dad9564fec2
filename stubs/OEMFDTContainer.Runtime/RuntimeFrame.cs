// Stand-in for the FDT container runtime itself, the host program that loads DTMs: started with the
// frame's context, it offers the DTM catalog and creates, opens and deletes projects through the
// context's storage adapter. Installed DTMs and devices come from a plant file.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using OEMFDTContainer.Runtime.Callbacks;
    using OEMFDTContainer.Runtime.DTMCatalogData;
    using OEMFDTContainer.Runtime.Exceptions;

    /// <summary>
    /// The container runtime.
    /// </summary>
    public class RuntimeFrame : IDisposable
    {
        private readonly List<RuntimeFrameProject> openProjects = new List<RuntimeFrameProject>();

        private RuntimeDtmCatalog catalog;

        /// <summary>Gets the events of the runtime.</summary>
        public RuntimeFrameEvents Events { get; } = new RuntimeFrameEvents();

        /// <summary>Gets or sets the plant file (installed DTMs, buses and devices); null for the default one.</summary>
        public string PlantFile { get; set; }

        /// <summary>Gets the context the runtime was started with, or null.</summary>
        public IContext Context { get; private set; }

        /// <summary>Gets the DTM catalog; valid while started.</summary>
        public IDTMCatalog DTMCatalog
        {
            get { return this.catalog; }
        }

        /// <summary>
        /// Gets the interface hardware on the machine: the plant's buses behind channels of communication DTM
        /// types, as pairs of bus name and DTM type name; valid while started.
        /// </summary>
        public IList<KeyValuePair<string, string>> CommunicationBuses
        {
            get
            {
                return this.Plant.Buses
                    .Select(bus => new { Bus = bus, DtmType = this.Plant.DtmTypes.FirstOrDefault(dtmType => dtmType.Id == bus.DtmTypeId) })
                    .Where(pair => pair.DtmType != null && pair.DtmType.Category == global::Fdt.Dtm.DtmCategory.Comm)
                    .Select(pair => new KeyValuePair<string, string>(pair.Bus.Name, pair.DtmType.Name))
                    .ToList();
            }
        }

        /// <summary>Gets the plant file as last read.</summary>
        internal PlantFile Plant { get; private set; }

        /// <summary>Gets the runtime configuration the context handed in at start.</summary>
        internal XDocument Configuration { get; private set; }

        /// <summary>Starts the runtime with the frame's context: reads the plant file and the stored catalog.</summary>
        public void Start(IContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (this.Context != null)
            {
                throw new RuntimeFrameException("The runtime is already started.");
            }

            this.Context = context;
            this.Configuration = XDocument.Parse(context.RuntimeFrameConfiguration);
            this.Events.OnProgress(this, new ProgressEventArgs { Show = true, Message = "Starting", Progress = 0 });
            this.LoadPlant();
            this.catalog = new RuntimeDtmCatalog(this);
            this.Log(LogEventTypeEnum.OverviewDebug, "Runtime started with plant file " + (this.PlantFile ?? Runtime.PlantFile.DefaultPath));
            this.Events.OnProgress(this, new ProgressEventArgs { Show = false, Message = "Started", Progress = 100 });
        }

        /// <summary>Stops the runtime: closes its open projects and its catalog.</summary>
        public void Stop()
        {
            foreach (RuntimeFrameProject project in this.openProjects.ToList())
            {
                project.DisposeRequest(true);
            }

            if (this.catalog != null)
            {
                this.catalog.Dispose();
                this.catalog = null;
            }

            this.Context = null;
        }

        /// <summary>Creates a project through the context's storage adapter.</summary>
        public IFrameProject CreateProject(string projectName)
        {
            this.CheckStarted();
            if (this.openProjects.Any(open => open.ProjectName == projectName))
            {
                throw new RuntimeFrameException("The project " + projectName + " is open.");
            }

            UserInformation userInformation = CreateUserInformation();
            IProjectRecord2 record = this.Context.Environment.Database.CreateNewProjectRecord(projectName, userInformation);
            RuntimeFrameProject project = new RuntimeFrameProject(this, record, DataAccessModeEnum.ReadWrite, userInformation);
            this.openProjects.Add(project);
            return project;
        }

        /// <summary>Opens a stored project through the context's storage adapter.</summary>
        public IFrameProject OpenProject(string projectName, DataAccessModeEnum dataAccessMode)
        {
            this.CheckStarted();
            RuntimeFrameProject open = this.openProjects.FirstOrDefault(project => project.ProjectName == projectName);
            if (open != null)
            {
                return open;
            }

            UserInformation userInformation = CreateUserInformation();
            UserInformation[] competitiveUsers;
            IProjectRecord2 record = this.Context.Environment.Database.GetProjectRecord(projectName, userInformation, dataAccessMode, out competitiveUsers);
            if (record == null)
            {
                throw new RuntimeFrameException("The project " + projectName + " does not exist.");
            }

            RuntimeFrameProject opened = new RuntimeFrameProject(this, record, dataAccessMode, userInformation);
            opened.Load();
            this.openProjects.Add(opened);
            return opened;
        }

        /// <summary>Deletes a stored project, which must not be open, through the context's storage adapter.</summary>
        public void DeleteProject(string projectName)
        {
            this.CheckStarted();
            if (this.openProjects.Any(project => project.ProjectName == projectName))
            {
                throw new RuntimeFrameException("The project " + projectName + " is open.");
            }

            // The adapter deletes the project whose record it has handed out.
            UserInformation[] competitiveUsers;
            this.Context.Environment.Database.GetProjectRecord(projectName, CreateUserInformation(), DataAccessModeEnum.ReadWrite, out competitiveUsers);
            this.Context.Environment.Database.DeleteProjectRecord(projectName);
        }

        /// <summary>Stops the runtime and raises <see cref="RuntimeFrameEvents.Disposed"/>.</summary>
        public void Dispose()
        {
            this.Stop();
            this.Events.OnDisposed(this);
        }

        /// <summary>Reads the plant file again.</summary>
        internal PlantFile LoadPlant()
        {
            return this.Plant = Runtime.PlantFile.Load(this.PlantFile);
        }

        /// <summary>Returns an installed DTM type: from the catalog, else from the plant file; null if none.</summary>
        internal PlantDtmType FindDtmType(Guid id)
        {
            return this.catalog.DtmTypes.FirstOrDefault(dtmType => dtmType.Id == id) ?? this.Plant.DtmTypes.FirstOrDefault(dtmType => dtmType.Id == id);
        }

        /// <summary>Returns the type information of a DTM type, from its catalog row.</summary>
        internal TypeInfoProvider CreateTypeInfoProvider(PlantDtmType dtmType)
        {
            DeviceTypeInfoEntry entry = this.catalog.FindDeviceType(dtmType.Id) ?? RuntimeDtmCatalog.BuildEntries(new[] { dtmType })[0];
            return TypeInfoProvider.Create(entry);
        }

        /// <summary>Passes a log event to the context's log listener.</summary>
        internal void Log(LogEventTypeEnum type, string message)
        {
            IContext context = this.Context;
            if (context != null && context.LogEventListener != null)
            {
                context.LogEventListener.LogEvent(new LogEvent { Type = type, Source = "RuntimeFrame", Message = message });
            }
        }

        /// <summary>Forgets a project that was released.</summary>
        internal void ProjectClosed(RuntimeFrameProject project)
        {
            this.openProjects.Remove(project);
        }

        private static UserInformation CreateUserInformation()
        {
            return new UserInformation
            {
                UserName = Environment.UserName,
                MachineInfo = Environment.MachineName,
                Culture = CultureInfo.CurrentUICulture,
                CultureLCID = CultureInfo.CurrentUICulture.LCID,
                UserRole = UserRoleEnum.Maintainer,
                OperationPhase = OperationPhaseEnum.Start_Up,
            };
        }

        private void CheckStarted()
        {
            if (this.Context == null)
            {
                throw new RuntimeFrameException("The runtime is not started.");
            }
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
