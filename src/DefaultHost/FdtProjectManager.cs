namespace LANLAVAN.BRAMENO.Fdt.DefaultHost
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using LANLAVAN.BRAMENO;
    using LANLAVAN.BRAMENO.Configuration;
    using LANLAVAN.BRAMENO.DefaultWrapper;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Helpers;
    using LANLAVAN.BRAMENO.UI;
    using LANLAVAN.BRAMENO.Xml;
    using Fdt.Common;
    using Fdt.Datatypes;
    using Ionic.Zip;
    using log4net;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Callbacks;
    using global::Fdt.InteractionManager;

    /// <summary>
    /// This FDT project manager uses an in-memory dataset for the project data.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtProjectManager : IFdtProjectManager
    {
        #region Fields

        /// <summary>
        /// Logging object.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> 
        /// Contains the project file extension.
        /// </summary>
        private const string ProjectFileExtension = "prj";

        /// <summary> 
        /// Contains the relative FDT path.
        /// </summary>
        private const string RelativeFdtPath = "FDT";

        /// <summary> 
        /// Contains the relative project path.
        /// </summary>
        private const string RelativeProjectPath = "Projects";

        /// <summary>
        /// Local var to hold property value.
        /// </summary>
        private readonly IFdtContainerHost host;

        /// <summary>
        /// The directory containing project files.
        /// </summary>
        private DirectoryInfo projectDirectoryInfo;

        /// <summary>
        /// The object storing the unsaved project data.
        /// </summary>
        private readonly Dictionary<string, FdtProjectDataSet> fdtProjectDataRepository = new Dictionary<string, FdtProjectDataSet>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FdtProjectManager class.
        /// </summary>
        /// <param name="host">Host the project manager instance should use.</param>
        public FdtProjectManager(IFdtContainerHost host)
        {
            this.host = host;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a list of all projects that available in the project directory.
        /// </summary>
        /// <value>The available project names.</value>
        public ReadOnlyCollection<string> AvailableProjects
        {
            get
            {
                this.EnsureProjectLocationIsSet();

                Collection<string> availableProjects = new Collection<string>();
                foreach (FileInfo projectFile in this.ProjectDirectoryInfo.EnumerateFiles(string.Format(CultureInfo.InvariantCulture, "*.{0}", FdtProjectManager.ProjectFileExtension)))
                {
                    string projectName = projectFile.Name;
                    // The enumeration pattern "*.prj" can also match longer extensions that begin
                    // with "prj". Only names that really end in ".prj" have their extension
                    // removed.
                    if (projectName.EndsWith(".prj", StringComparison.OrdinalIgnoreCase))
                    {
                        projectName = projectName.Remove(projectName.Length - ".prj".Length);
                    }

                    availableProjects.Add(projectName);
                }

                return new ReadOnlyCollection<string>(availableProjects);
            }
        }

        /// <summary>
        /// Gets the host.
        /// </summary>
        /// <value>The host the project manager instance uses.</value>
        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        /// <summary>
        /// Gets or sets the project directory info.
        /// </summary>
        /// <value>The object for the project directory.</value>
        public DirectoryInfo ProjectDirectoryInfo
        {
            get
            {
                this.EnsureProjectLocationIsSet();
                return this.projectDirectoryInfo;
            }

            set
            {
                this.projectDirectoryInfo = value;
                if (FdtProjectManager.Logger.IsDebugEnabled && this.projectDirectoryInfo != null)
                {
                    string currentMessage = string.Format(CultureInfo.CurrentUICulture, LANLAVAN.BRAMENO.Fdt.Properties.Resources.SettingProjectLocationTo_, this.projectDirectoryInfo.FullName);
                    FdtProjectManager.Logger.Debug(currentMessage);
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Closes the project data. If it has unsaved changes and saveIfDirty is true, the data is saved to the file.
        /// </summary>
        /// <param name="projectName">Name of project to close.</param>
        /// <param name="saveIfDirty">If there are unsaved changes to the dataset and saveIfDirty is true, the dataset is saved to disk.</param>
        public void CloseProjectData(string projectName, bool saveIfDirty)
        {
            // CloseProjectData, SaveProjectData and LoadProjectData all take the repository lock,
            // and the lock is re-entrant on the same thread, so the nested calls do not deadlock.
            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet projectData = this.GetProjectData(projectName);
                if (projectData != null)
                {
                    if (saveIfDirty && projectData.HasChanges())
                    {
                        this.SaveProjectData(projectName);
                    }

                    // The project is removed from the repository whether or not it was saved. When
                    // saveIfDirty is false, unsaved changes are discarded.
                    this.fdtProjectDataRepository.Remove(projectName);
                }
            }
        }

        /// <summary>
        /// Creates the project data or overwrite it, if it already exists..
        /// </summary>
        /// <param name="projectName">Name of project to open.</param>
        /// <param name="userInformation">The user information.</param>
        /// <returns>The newly created project data.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public FdtProjectDataSet CreateProjectData(string projectName, OEMFDTContainer.Runtime.UserInformation userInformation)
        {
            FdtProjectDataSet projectData;
            lock (this.fdtProjectDataRepository)
            {
                projectData = new FdtProjectDataSet();

                FdtProjectDataSet.ProjectRow projectRow = projectData.Project.NewProjectRow();
                projectRow.ProjectId = Guid.NewGuid().ToString();
                projectRow.Name = projectName;
                projectData.Project.AddProjectRow(projectRow);

                // Dictionary.Add throws when the name is already open, so an open project is not
                // overwritten even though the summary says so.
                this.fdtProjectDataRepository.Add(projectName, projectData);
            }

            return projectData;
        }

        /// <summary>
        /// Deletes the physical device identification.
        /// </summary>
        /// <param name="physicalDeviceIdentification">The physical device identification.</param>
        public void DeletePhysicalDeviceIdentification(IPhysicalDeviceIdentification physicalDeviceIdentification)
        {
            if (physicalDeviceIdentification == null)
            {
                throw new ArgumentNullException("physicalDeviceIdentification");
            }

            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet projectData = this.GetProjectData(physicalDeviceIdentification.NetworkTopologyNodeDtm.FdtProject.ProjectName);
                // This assumes the project is loaded. GetProjectData returns null otherwise.
                FdtProjectDataSet.PhysicalDeviceIdentificationRow physicalDeviceIdentificationRow = projectData.PhysicalDeviceIdentification.FindById(physicalDeviceIdentification.Id);
                if (physicalDeviceIdentificationRow != null)
                {
                    physicalDeviceIdentificationRow.Delete();
                }
            }
        }

        /// <summary>
        /// Deletes the project.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        public void DeleteProject(string projectName)
        {
            FileInfo projectFileInfo = this.GetProjectFileInfo(projectName);
            projectFileInfo.Delete();
        }

        /// <summary>
        /// Determines the <see cref="IDTMTable2"/> interface of the given project.
        /// </summary>
        /// <param name="projectName">Name of project to open.</param>
        /// <returns>The requested Fdt record.</returns>
        public IDTMTable2 GetDtmTable(string projectName)
        {
            FdtProjectDataSet projectData = this.GetProjectData(projectName);
            if (projectData != null)
            {
                // The DTM table record is created once and cached on the table, so later calls
                // return the same instance.
                return projectData.Dtm.FdtRecord ?? (projectData.Dtm.FdtRecord = this.Host.ContextFactory.CreateDtmTable(projectData.Dtm));
            }

            return null;
        }

        /// <summary>
        /// Gets the historical physical device identifications for the specified Dtm, containing all identifications from the specified date and the specified number of identifications before.
        /// </summary>
        /// <param name="fdtNetworkTopologyNodeDtm">The Dtm for which to retrieve the physical device identifications</param>
        /// <param name="relevantDate">The relevant date. This identification itself will always be included.</param>
        /// <param name="numberOfSets">The number of Sets to return.</param>
        /// <returns>A collection of the historical device identifications, at most numberOfSets long.</returns>
        public ReadOnlyCollection<IPhysicalDeviceIdentification> GetHistoricalPhysicalDeviceIdentifications(IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm, DateTime relevantDate, int numberOfSets)
        {
            if (fdtNetworkTopologyNodeDtm == null)
            {
                throw new ArgumentNullException("fdtNetworkTopologyNodeDtm");
            }

            int count = 0;
            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet projectData = this.GetProjectData(fdtNetworkTopologyNodeDtm.FdtProject.ProjectName);

                // GetDtmRow returns null when the project is not loaded or the DTM is unknown, and
                // dtmRow.Id is then dereferenced without a check.
                FdtProjectDataSet.DtmRow dtmRow = this.GetDtmRow(fdtNetworkTopologyNodeDtm);
                // This matches only rows of this DTM dated on or before relevantDate, sorted
                // newest first, so the loop below keeps the numberOfSets most recent entries.
                // Example: with numberOfSets 3 and five matching rows, the three newest are
                // returned. With zero or a negative value, nothing is returned.
                string selection = string.Format(CultureInfo.InvariantCulture, "DtmId = {0} AND Date <= #{1:s}#", dtmRow.Id, relevantDate.ToStringForSelect());
                FdtProjectDataSet.PhysicalDeviceIdentificationRow[] physicalDeviceIdentificationRows = projectData.PhysicalDeviceIdentification.Select(selection, "Date DESC") as FdtProjectDataSet.PhysicalDeviceIdentificationRow[];

                Collection<IPhysicalDeviceIdentification> physicalDeviceIdentifications = new Collection<IPhysicalDeviceIdentification>();
                if (physicalDeviceIdentificationRows != null)
                {
                    foreach (FdtProjectDataSet.PhysicalDeviceIdentificationRow physicalDeviceIdentificationRow in physicalDeviceIdentificationRows)
                    {
                        if (count >= numberOfSets)
                        {
                            break;
                        }

                        PhysicalDeviceIdentification physicalDeviceIdentification = new PhysicalDeviceIdentification(this.Host, physicalDeviceIdentificationRow.Date, physicalDeviceIdentificationRow.Id, fdtNetworkTopologyNodeDtm);
                        foreach (FdtProjectDataSet.DeviceIdentificationItemRow deviceIdentificationItemRow in physicalDeviceIdentificationRow.GetDeviceIdentificationItemRows())
                        {
                            SimpleDeviceIdentificationItem simpleDeviceIdentificationItem = new SimpleDeviceIdentificationItem(this.Host, deviceIdentificationItemRow.Identification, deviceIdentificationItemRow.Name, deviceIdentificationItemRow.Value, deviceIdentificationItemRow.DisplayValue);
                            physicalDeviceIdentification.SetIdentificationItem(simpleDeviceIdentificationItem);
                        }

                        physicalDeviceIdentifications.Add(physicalDeviceIdentification);
                        count++;
                    }
                }

                return new ReadOnlyCollection<IPhysicalDeviceIdentification>(physicalDeviceIdentifications);
            }
        }

        /// <summary>
        /// Gets the project data, if it is already loaded.
        /// </summary>
        /// <param name="projectName">Name of project to get the data for.</param>
        /// <returns>The Project data or null, if it is not loaded</returns>
        public FdtProjectDataSet GetProjectData(string projectName)
        {
            lock (this.fdtProjectDataRepository)
            {
                if (this.ProjectDataIsOpen(projectName))
                {
                    return this.fdtProjectDataRepository[projectName];
                }

                return null;
            }
        }

        /// <summary>
        /// Determines the <see cref="IProjectRecord2"/> interface for the given project data.
        /// </summary>
        /// <param name="projectData">The project data to get the project record for.</param>
        /// <returns>The requested Fdt record.</returns>
        public IProjectRecord2 GetProjectRecord(FdtProjectDataSet projectData)
        {
            if (projectData == null)
            {
                throw new ArgumentNullException("projectData");
            }

            Debug.Assert(projectData.Project.Rows.Count == 1, LANLAVAN.BRAMENO.Fdt.Properties.Resources.ThereShouldBeExactlyOneRowInTheProjectTable);
            // The project record is cached on the only row of the Project table.
            // ReleaseProjectRecord disposes it and clears the cache.
            return projectData.Project[0].FdtRecord ?? (projectData.Project[0].FdtRecord = this.Host.ContextFactory.CreateProjectRecord(projectData.Project[0]));
        }

        /// <summary>
        /// Determines the <see cref="ITopologyTable2"/> interface of the given project.
        /// </summary>
        /// <param name="projectName">Name of project to open.</param>
        /// <returns>The requested Fdt record.</returns>
        public ITopologyTable2 GetTopologyTable(string projectName)
        {
            FdtProjectDataSet projectData = this.GetProjectData(projectName);
            if (projectData != null)
            {
                return projectData.Topology.FdtRecord ?? (projectData.Topology.FdtRecord = this.Host.ContextFactory.CreateTopologyTable(projectData.Topology));
            }

            return null;
        }

        /// <summary>
        /// Loads the Dtm data from the given file and replaces the Dtm data in the configuration with that data,
        /// as well as updating the Dtm meta data from the given Dtm.
        /// Saves the current Dtm configuration to disk.
        /// </summary>
        /// <param name="dtmNode">The Dtm node to load the data for (Odtm and Rtm accepted).</param>
        /// <param name="fileInfo">The file to read the Dtm data from.</param>
        /// <returns>True on success, false on failure.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public bool LoadDtmDataSetFromFile(IFdtNetworkTopologyNodeDtm dtmNode, FileInfo fileInfo)
        {
            if (dtmNode == null)
            {
                return false;
            }

            if (!dtmNode.IsDtmOpen)
            {
                dtmNode.OpenDtm();
            }

            // The project is saved before the DTM instance data is replaced, so any pending
            // changes reach disk ahead of the restore.
            dtmNode.FdtProject.Save();

            string dtmId = dtmNode.DtmId;
            bool result;
            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet.DtmInstanceDataRow dtmInstanceDataRow = this.GetDtmInstanceDataRow(dtmNode);
                if (dtmInstanceDataRow == null)
                {
                    return false;
                }

                result = LoadDtmInstanceDataFromFile(dtmInstanceDataRow, fileInfo);

                if (result)
                {
                    IFdtProject fdtProject = dtmNode.NetworkTopology.FdtProject;
                    IFdtContainer fdtContainer = fdtProject.FdtContainer;
                    string projectName = fdtProject.ProjectName;

                    // The steps from here on must stay in this order: the restored data is saved
                    // first, the GUI is closed and the node taken offline, and only then is the
                    // project closed and disposed. After that, neither fdtProject nor dtmNode may
                    // be used.
                    this.SaveProjectData(projectName);
                    dtmNode.CloseGui();
                    dtmNode.GoOffline(true);
                    fdtProject.Close(true, false, true);
                    fdtProject.Dispose();

                    // The project is reopened from the file just saved so that the restored DTM
                    // data is what the reopened DTM node sees.
                    fdtProject = fdtContainer.OpenProject(projectName, DataAccessModeEnum.ReadWrite);

                    // The node is looked up again by its DTM id because dtmNode belongs to the
                    // project instance that was closed and disposed above.
                    IFdtNetworkTopologyNodeDtm dtmNodeToDownload = fdtProject.FdtContainer.FindDtmNetworkTopologyNodeByDtmId(dtmId);
                    if (dtmNodeToDownload != null)
                    {
                        ResultMessage answer = this.Host.FdtUserInterface.AskForDownloadAfterRestoreDtmData(dtmNodeToDownload);
                        if (answer == ResultMessage.Yes)
                        {
                            this.Host.UserInterface.DisplayMessage(LANLAVAN.BRAMENO.Fdt.Properties.Resources.DtmDatasetHasBeenSuccessfullyRestoredDownloading, LANLAVAN.BRAMENO.Fdt.Properties.Resources.RestoreDtm, MessageButton.OK, MessageType.Informational, DefaultMessageButton.Button1);
                            try
                            {
                                dtmNodeToDownload.Download();
                            }
                            catch (Exception ex)
                            {
                                string message = ExceptionHelper.BuildExceptionMessage(LANLAVAN.BRAMENO.Fdt.Properties.Resources.DataCanNotBeWrittenToDevice, ex);
                                this.Host.UserInterface.DisplayMessage(message, LANLAVAN.BRAMENO.Fdt.Properties.Resources.RestoreDtmData, MessageButton.OK, MessageType.Informational, DefaultMessageButton.Button1);

                                return false;
                            }
                        }
                        else
                        {
                            this.Host.UserInterface.DisplayMessage(LANLAVAN.BRAMENO.Fdt.Properties.Resources.DtmDatasetHasBeenSuccessfullyRestored, LANLAVAN.BRAMENO.Fdt.Properties.Resources.RestoreDtm, MessageButton.OK, MessageType.Informational, DefaultMessageButton.Button1);
                        }
                    }
                }
                else
                {
                    this.Host.UserInterface.DisplayMessage(LANLAVAN.BRAMENO.Fdt.Properties.Resources.RestoringDtmDatasetHasFailed, LANLAVAN.BRAMENO.Fdt.Properties.Resources.RestoreDtm, MessageButton.OK, MessageType.Informational, DefaultMessageButton.Button1);
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the project data.
        /// </summary>
        /// <param name="projectName">Name of project to open.</param>
        /// <param name="userInformation">The user information.</param>
        /// <param name="dataAccessMode">The data access mode.</param>
        /// <returns>The data in a project.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public FdtProjectDataSet LoadProjectData(string projectName, OEMFDTContainer.Runtime.UserInformation userInformation, DataAccessModeEnum dataAccessMode)
        {
            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet projectData = this.GetProjectData(projectName);
                if (projectData == null)
                {
                    projectData = new FdtProjectDataSet();
                    FileInfo projectFileInfo = this.GetProjectFileInfo(projectName);
                    if (projectFileInfo.Exists)
                    {
                        using (ZipFile zipFile = new ZipFile(projectFileInfo.FullName))
                        {
                            if (zipFile.ContainsEntry("Project.xml"))
                            {
                                ZipEntry zipEntry = zipFile["Project.xml"];

                                // The using _seams_ to cause odd behaviour on exception (like ordering exceptions after the next using block end).
                                // So let's omit it.
                                MemoryStream memoryStream = new MemoryStream();
                                try
                                {
                                    zipEntry.Extract(memoryStream);
                                    memoryStream.Seek(0, SeekOrigin.Begin);
                                }
                                catch (Exception)
                                {
                                    memoryStream.Dispose();
                                    throw;
                                }

                                using (StreamReader streamReader = new StreamReader(memoryStream, Encoding.UTF8))
                                {
                                    try
                                    {
                                        // The data is read into the typed schema, which is the one
                                        // SaveProjectData writes inline, so no column type is
                                        // inferred. AcceptChanges then marks the loaded rows as
                                        // unchanged so HasChanges only reports later edits.
                                        projectData.ReadXml(streamReader, XmlReadMode.IgnoreSchema);
                                        projectData.AcceptChanges();
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new FdtException(LANLAVAN.BRAMENO.Fdt.Properties.Resources.LoadingProjectDataFailed, ex);
                                    }

                                    // The project is added to the repository only after a
                                    // successful read. An existing archive without a Project.xml
                                    // entry returns an empty dataset that is not registered.
                                    this.fdtProjectDataRepository.Add(projectName, projectData);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing file is an error, whereas an already loaded project is
                        // returned without touching the disk.
                        throw new FdtException(LANLAVAN.BRAMENO.Fdt.Properties.Resources.ProjectDoesNotExist);
                    }
                }

                return projectData;
            }
        }

        /// <summary>
        /// Tests if project data exists (loaded or not).
        /// </summary>
        /// <param name="projectName">Name of project to test if exists.</param>
        /// <returns>True if project data exists, false otherwise.</returns>
        public bool ProjectDataExists(string projectName)
        {
            if (this.ProjectDataIsOpen(projectName))
            {
                return true;
            }

            return this.GetProjectFileInfo(projectName).Exists;
        }

        /// <summary>
        /// Tests if project data is loaded.
        /// </summary>
        /// <param name="projectName">Name of project to test if loaded.</param>
        /// <returns>True if project is loaded, false otherwise.</returns>
        public bool ProjectDataIsOpen(string projectName)
        {
            lock (this.fdtProjectDataRepository)
            {
                return this.fdtProjectDataRepository.ContainsKey(projectName);
            }
        }

        /// <summary>
        /// Releases the project record.
        /// </summary>
        /// <param name="projectData">The project data to release the project record for.</param>
        public void ReleaseProjectRecord(FdtProjectDataSet projectData)
        {
            if (projectData == null)
            {
                throw new ArgumentNullException("projectData");
            }

            Debug.Assert(projectData.Project.Rows.Count == 1, LANLAVAN.BRAMENO.Fdt.Properties.Resources.ThereShouldBeExactlyOneRowInTheProjectTable);
            if (projectData.Project[0].FdtRecord != null)
            {
                projectData.Project[0].FdtRecord.Dispose();
                projectData.Project[0].FdtRecord = null;
            }
        }

        /// <summary>
        /// Saves the project data to a compressed xml file.
        /// </summary>
        /// <param name="projectName">The project name of the project to save.</param>
        public void SaveProjectData(string projectName)
        {
            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet projectData = this.GetProjectData(projectName);
                if (projectData != null)
                {
                    FileInfo projectFileInfo = this.GetProjectFileInfo(projectName);
                    // The old file is deleted first so that ZipFile builds a new archive holding
                    // only Project.xml instead of adding to the existing archive.
                    projectFileInfo.Delete();

                    using (ZipFile zipFile = new ZipFile(projectFileInfo.FullName))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            // The schema is written with the data, and the memory stream is
                            // rewound so AddEntry reads it from the start. The stream must stay
                            // open until Save, because the entry is read only when the archive is
                            // written.
                            projectData.WriteXml(memoryStream, XmlWriteMode.WriteSchema);
                            memoryStream.Seek(0, SeekOrigin.Begin);

                            zipFile.AddEntry("Project.xml", memoryStream);
                            zipFile.Save();
                        }
                    }

                    // Changes are accepted only after the zip was saved. If the save throws,
                    // HasChanges stays true and a later CloseProjectData(name, true) will try
                    // again.
                    projectData.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Updates the physical device identification set. Call this if any changes are made to physical device identifications.
        /// </summary>
        /// <param name="fdtNetworkTopologyNodeDtm">The Dtm in question.</param>
        /// <param name="currentPhysicalDeviceIdentifications">The current physical device identifications.</param>
        /// <exception cref="ArgumentNullException">The fdtNetworkTopologyNodeDtm argument cannot be null.</exception>
        public void UpdatePhysicalDeviceIdentificationSet(IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm, ReadOnlyCollection<IDeviceIdentificationItem> currentPhysicalDeviceIdentifications)
        {
            if (fdtNetworkTopologyNodeDtm == null)
            {
                throw new ArgumentNullException("fdtNetworkTopologyNodeDtm");
            }

            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet projectData = this.GetProjectData(fdtNetworkTopologyNodeDtm.FdtProject.ProjectName);
                FdtProjectDataSet.DtmRow dtmRow = this.GetDtmRow(fdtNetworkTopologyNodeDtm);
                if (projectData != null && dtmRow != null)
                {
                    // Local time is stored, and GetHistoricalPhysicalDeviceIdentifications
                    // compares its relevantDate against it, so both must use the same clock.
                    DateTime now = DateTime.Now;
                    FdtProjectDataSet.PhysicalDeviceIdentificationRow physicalDeviceIdentificationRow = projectData.PhysicalDeviceIdentification.NewPhysicalDeviceIdentificationRow();
                    physicalDeviceIdentificationRow.Date = now;
                    physicalDeviceIdentificationRow.DtmId = dtmRow.Id;

                    // The parent row is added before its items because the items take its Id as
                    // their PhysicalDeviceIdentificationId.
                    projectData.PhysicalDeviceIdentification.AddPhysicalDeviceIdentificationRow(physicalDeviceIdentificationRow);
                    if (currentPhysicalDeviceIdentifications != null)
                    {
                        foreach (IDeviceIdentificationItem deviceIdentificationItem in currentPhysicalDeviceIdentifications)
                        {
                            FdtProjectDataSet.DeviceIdentificationItemRow deviceIdentificationItemRow = projectData.DeviceIdentificationItem.NewDeviceIdentificationItemRow();
                            deviceIdentificationItemRow.PhysicalDeviceIdentificationId = physicalDeviceIdentificationRow.Id;
                            deviceIdentificationItemRow.Identification = deviceIdentificationItem.Id;
                            deviceIdentificationItemRow.Name = deviceIdentificationItem.Name;
                            deviceIdentificationItemRow.DisplayValue = deviceIdentificationItem.DisplayValue;
                            deviceIdentificationItemRow.Value = deviceIdentificationItem.Value;

                            projectData.DeviceIdentificationItem.AddDeviceIdentificationItemRow(deviceIdentificationItemRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Dtm dataset to the given file.
        /// </summary>
        /// <param name="dtmNode">The Dtm node to write the data for (Odtm and Rtm accepted).</param>
        /// <param name="fileInfo">The file to write the Dtm data into.</param>
        /// <returns>True on success, false on failure.</returns>
        public bool WriteDtmDataSetToFile(IFdtNetworkTopologyNodeDtm dtmNode, FileInfo fileInfo)
        {
            if (dtmNode == null)
            {
                throw new ArgumentNullException("dtmNode");
            }

            // The DTM is told to save first so that the instance data row holds its current state
            // before it is written out.
            dtmNode.SaveDtm();

            FdtProjectDataSet.DtmInstanceDataRow dtmInstanceDataRow;
            lock (this.fdtProjectDataRepository)
            {
                dtmInstanceDataRow = this.GetDtmInstanceDataRow(dtmNode);
                if (dtmInstanceDataRow == null)
                {
                    return false;
                }

                return WriteDtmInstanceDataToFile(dtmNode, dtmInstanceDataRow, fileInfo);
            }
        }
        #endregion

        /// <summary>
        /// Ensures that the project location is set correctly.
        /// </summary>
        protected virtual void EnsureProjectLocationIsSet()
        {
            // The project directory is resolved lazily once, on first use, unless a caller has
            // already set ProjectDirectoryInfo.
            if (this.projectDirectoryInfo == null)
            {
                string[] relativeConfigurationPath = new string[] { RelativeFdtPath, RelativeProjectPath };
                this.projectDirectoryInfo = ConfigurationFileSupport.GetConfigurationPath(this.Host.Manufacturer, this.Host.ApplicationName, "BRAMENO", true, false, relativeConfigurationPath, true);
            }
        }

        /// <summary>
        /// Loads the Dtm instance data from file.
        /// </summary>
        /// <param name="dtmInstanceDataRow">The data row to load the data into.</param>
        /// <param name="fileInfo">The file from which to load the dat.</param>
        /// <returns>True on success, false otherwise.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        private static bool LoadDtmInstanceDataFromFile(FdtProjectDataSet.DtmInstanceDataRow dtmInstanceDataRow, FileInfo fileInfo)
        {
            XmlTextReader xmlTextReader = null;
            try
            {
                FdtProjectDataSet.DtmInstanceDataRecordRow[] dtmInstanceDataRecords = dtmInstanceDataRow.GetDtmInstanceDataRecordRows();
                // Only a data row with exactly one record can be restored. Zero records or more
                // than one make the method return false without touching the file.
                switch (dtmInstanceDataRecords.Length)
                {
                    case 0:
                        Logger.Debug(LANLAVAN.BRAMENO.Fdt.Properties.Resources.CouldNotLoadDtmDataFromFileNoDatasetInstance);

                        return false;

                    case 1:
                        List<byte> data = new List<byte>();

                        // XmlResolver is null so that no external resources named in the file are
                        // resolved while it is read.
                        xmlTextReader = new XmlTextReader(fileInfo.FullName) { WhitespaceHandling = WhitespaceHandling.None, XmlResolver = null };
                        while (xmlTextReader.Read())
                        {
                            // Skips forward to the first node named "DtmDataset", so the vendor,
                            // device type and protocol data written ahead of it in the file are
                            // ignored. If the element is missing, Read runs to the end of the file
                            // and the loop that follows decodes nothing.
                            if (xmlTextReader.Name == "DtmDataset")
                            {
                                break;
                            }
                        }

                        byte[] buffer = new byte[4096];
                        int readBytes;
                        do
                        {
                            // ReadBase64 decodes at most 50 bytes per call into the 4096-byte
                            // buffer and returns 0 once the element content is used up, after
                            // which the reader has moved past the element, so Name no longer
                            // equals "DtmDataset" and the loop ends. Example: a 120-byte dataset
                            // is read as 50, 50, 20 and then 0.
                            readBytes = xmlTextReader.ReadBase64(buffer, 0, 50);
                            for (int i = 0; i < readBytes; i++)
                            {
                                data.Add(buffer[i]);
                            }
                        }
                        while (xmlTextReader.Name == "DtmDataset");

                        // Replaces the stored bytes of the single record. With an empty DtmDataset
                        // element, this stores an empty array and the method still returns true.
                        dtmInstanceDataRecords[0].Data = data.ToArray();

                        break;

                    default:
                        Logger.Debug(LANLAVAN.BRAMENO.Fdt.Properties.Resources.CouldNotLoadDtmDataFromFileSupportForFdt2IsMissing);

                        return false;
                }
            }
            catch (BaseException ex)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(LANLAVAN.BRAMENO.Fdt.Properties.Resources.CouldNotLoadDtmFromFile, ex);
                }

                return false;
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the Dtm instance data to file.
        /// </summary>
        /// <param name="dtmNode">The Dtm node for which to write the data.</param>
        /// <param name="dtmInstanceDataRow">The data row to write.</param>
        /// <param name="fileInfo">The file to which to write the data.</param>
        /// <returns>True on success, false otherwise.</returns>
        private static bool WriteDtmInstanceDataToFile(IFdtNetworkTopologyNodeDtm dtmNode, FdtProjectDataSet.DtmInstanceDataRow dtmInstanceDataRow, FileInfo fileInfo)
        {
            IDtmTypeInfoProvider dtmTypeInfo = dtmNode.DtmTypeInfo;
            try
            {
                FdtProjectDataSet.DtmInstanceDataRecordRow[] dtmInstanceDataRecords = dtmInstanceDataRow.GetDtmInstanceDataRecordRows();
                switch (dtmInstanceDataRecords.Length)
                {
                    case 0:
                        Logger.Debug(LANLAVAN.BRAMENO.Fdt.Properties.Resources.CouldNotSaveDtmDataToFileNoDtmDatasetInstance);

                        return false;

                    case 1:
                        using (XmlWriter xmlWriter = XmlWriter.Create(fileInfo.FullName))
                        {
                            xmlWriter.WriteStartDocument();
                            xmlWriter.WriteStartElement("FcDtmInformation");
                            xmlWriter.WriteAttributeString("Vendor", dtmTypeInfo.Vendor);
                            xmlWriter.WriteAttributeString("DeviceType", dtmTypeInfo.Name);
                            foreach (global::Fdt.BusCategory busCategory in dtmTypeInfo.RequiredProtocols)
                            {
                                xmlWriter.WriteStartElement("RequiredProtocol");
                                xmlWriter.WriteAttributeString("Protocol", busCategory.ProtocolName);
                                xmlWriter.WriteAttributeString("ProtocolId", busCategory.ProtocolId.ToString());
                                xmlWriter.WriteEndElement();
                            }

                            xmlWriter.WriteStartElement("DtmDataset");
                            // The raw record bytes are written as base64 into the DtmDataset
                            // element, which LoadDtmInstanceDataFromFile reads back.
                            xmlWriter.WriteBase64(dtmInstanceDataRecords[0].Data, 0, dtmInstanceDataRecords[0].Data.Length);
                            xmlWriter.WriteEndElement();

                            xmlWriter.WriteEndElement();
                            xmlWriter.WriteEndDocument();
                        }

                        return true;

                    default:
                        Logger.Debug(LANLAVAN.BRAMENO.Fdt.Properties.Resources.CouldNotSaveDtmDataToFileSupportForFdt2IsMissing);

                        return false;
                }
            }
            catch (BaseException ex)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(LANLAVAN.BRAMENO.Fdt.Properties.Resources.CouldNotSaveDtmDataToFile, ex);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the Dtm instance data row.
        /// </summary>
        /// <param name="dtmNode">The Dtm node.</param>
        /// <returns>The data row containing the data for this Dtm</returns>
        private FdtProjectDataSet.DtmInstanceDataRow GetDtmInstanceDataRow(IFdtNetworkTopologyNodeDtm dtmNode)
        {
            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet.DtmRow dtmRow = this.GetDtmRow(dtmNode);
                if (dtmRow != null)
                {
                    if (!dtmRow.IsDtmInstanceDataIdNull())
                    {
                        return dtmRow.DtmInstanceDataRow;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the Dtm row.
        /// </summary>
        /// <param name="dtmNode">The Dtm node.</param>
        /// <returns>The data row containing the data for this Dtm</returns>
        private FdtProjectDataSet.DtmRow GetDtmRow(IFdtNetworkTopologyNodeDtm dtmNode)
        {
            lock (this.fdtProjectDataRepository)
            {
                FdtProjectDataSet projectData = this.GetProjectData(dtmNode.FdtProject.ProjectName);
                if (projectData != null)
                {
                    // Single quotes are doubled so that the id is a valid DataTable filter
                    // literal. A null id is matched as an empty string.
                    string filter = string.Format(CultureInfo.InvariantCulture, "DtmId = '{0}'", (dtmNode.DtmId ?? string.Empty).Replace("'", "''"));
                    DataRow[] dtmRows = projectData.Dtm.Select(filter, string.Empty);
                    if (dtmRows.Length > 0)
                    {
                        return dtmRows[0] as FdtProjectDataSet.DtmRow;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the project file information.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>The file information for the project name given.</returns>
        private FileInfo GetProjectFileInfo(string projectName)
        {
            this.EnsureProjectLocationIsSet();

            // Example: the project "Plant1" maps to "Plant1.prj" in the project directory. The
            // name is used as given, without any character checks.
            string projectPath = Path.Combine(this.ProjectDirectoryInfo.FullName, string.Format(CultureInfo.InvariantCulture, "{0}.{1}", projectName, FdtProjectManager.ProjectFileExtension));
            return new FileInfo(projectPath);
        }
    }
}
