namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Keeps the projects: their data sets while open and their files.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtProjectManager
    {
        /// <summary>
        /// Makes the data set of a new project and keeps it open.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <param name="userInformation">The user.</param>
        /// <returns>The data set.</returns>
        FdtProjectDataSet CreateProjectData(string projectName, UserInformation userInformation);

        /// <summary>
        /// Deletes the file of a project.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        void DeleteProject(string projectName);

        /// <summary>
        /// Removes a stored device identification.
        /// </summary>
        /// <param name="physicalDeviceIdentification">The identification.</param>
        void DeletePhysicalDeviceIdentification(IPhysicalDeviceIdentification physicalDeviceIdentification);

        /// <summary>
        /// Gets the DTM table of an open project.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <returns>The table, or <c>null</c> if the project is not open.</returns>
        IDTMTable2 GetDtmTable(string projectName);

        /// <summary>
        /// Gets the data set of an open project.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <returns>The data set, or <c>null</c> if the project is not open.</returns>
        FdtProjectDataSet GetProjectData(string projectName);

        /// <summary>
        /// Gets the record of a project's data set.
        /// </summary>
        /// <param name="projectData">The data set.</param>
        /// <returns>The record.</returns>
        IProjectRecord2 GetProjectRecord(FdtProjectDataSet projectData);

        /// <summary>
        /// Gets the topology table of an open project.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <returns>The table, or <c>null</c> if the project is not open.</returns>
        ITopologyTable2 GetTopologyTable(string projectName);

        /// <summary>
        /// Opens a project from its file.
        /// </summary>
        /// <param name="projectName">The name of the project.</param>
        /// <param name="userInformation">The user.</param>
        /// <param name="dataAccessMode">The access mode.</param>
        /// <returns>The data set.</returns>
        FdtProjectDataSet LoadProjectData(string projectName, UserInformation userInformation, DataAccessModeEnum dataAccessMode);

        /// <summary>
        /// Releases the record of a project's data set.
        /// </summary>
        /// <param name="projectData">The data set.</param>
        void ReleaseProjectRecord(FdtProjectDataSet projectData);

        /// <summary>
        /// Closes the project data. If it has unsaved changes and saveIfDirty is true, the data is saved to the file.
        /// </summary>
        /// <param name="projectName">Name of project to close.</param>
        /// <param name="saveIfDirty">If there are unsaved changes to the dataset and saveIfDirty is true, the dataset is saved to disk.</param>
        void CloseProjectData(string projectName, bool saveIfDirty);

        /// <summary>
        /// Saves the project data to a compressed xml file.
        /// </summary>
        /// <param name="projectName">The project name of the project to save.</param>
        void SaveProjectData(string projectName);

        /// <summary>
        /// Gets the stored identifications of the physical device of a DTM, newest first.
        /// </summary>
        /// <param name="fdtNetworkTopologyNodeDtm">The node of the DTM.</param>
        /// <param name="relevantDate">The time up to which sets are taken.</param>
        /// <param name="numberOfSets">The largest number of sets.</param>
        /// <returns>The identifications.</returns>
        ReadOnlyCollection<IPhysicalDeviceIdentification> GetHistoricalPhysicalDeviceIdentifications(IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm, DateTime relevantDate, int numberOfSets);

        /// <summary>
        /// Restores the data set of a DTM from a file.
        /// </summary>
        /// <param name="dtmNode">The node of the DTM.</param>
        /// <param name="fileInfo">The file.</param>
        /// <returns>True when restored.</returns>
        bool LoadDtmDataSetFromFile(IFdtNetworkTopologyNodeDtm dtmNode, FileInfo fileInfo);

        /// <summary>
        /// Stores the current identification of the physical device of a DTM.
        /// </summary>
        /// <param name="fdtNetworkTopologyNodeDtm">The node of the DTM.</param>
        /// <param name="currentPhysicalDeviceIdentifications">The identification items.</param>
        void UpdatePhysicalDeviceIdentificationSet(IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm, ReadOnlyCollection<IDeviceIdentificationItem> currentPhysicalDeviceIdentifications);

        /// <summary>
        /// Writes the data set of a DTM to a file.
        /// </summary>
        /// <param name="dtmNode">The node of the DTM.</param>
        /// <param name="fileInfo">The file.</param>
        /// <returns>True when written.</returns>
        bool WriteDtmDataSetToFile(IFdtNetworkTopologyNodeDtm dtmNode, FileInfo fileInfo);

        /// <summary>
        /// Gets the names of the stored projects.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<string> AvailableProjects { get; }
    }
}
