namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using LANLAVAN.BRAMENO.Fdt.DefaultContext.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Create and delete ProjectRecordImpl.
    /// Provides case-sensitive access to ProjectRecordImpls.
    /// </summary>
    [CLSCompliant(false)]
    public class DbAdapter2 : IDBAdapter2
    {
        /// <summary>
        /// The host is not null-checked. Every member reaches the project manager or context
        /// factory through it.
        /// </summary>
        private readonly IFdtContainerHost host;

        /// <summary>
        /// Stays null until GetDtmCatalogRecord is first called.
        /// </summary>
        private IDTMCatalogRecord2 dtmCatalogRecord2;

        /// <summary>
        /// Initializes a new instance of the <see cref="DbAdapter2"/> class.
        /// </summary>
        /// <param name="host">The parent host of this object.</param>
        public DbAdapter2(IFdtContainerHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Gets Host
        /// </summary>
        /// <value>
        /// Parent host instance.
        /// </value>
        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        /// <summary>
        /// When called generates a new project record in the active FDT project storage system.
        /// </summary>
        /// <param name="projectName">
        /// The name of the project that will be used as an identification of the project within the storage system.
        /// </param>
        /// <param name="userInformation">
        /// The user information to be used to initialize the user field of the ProjectRecord.
        /// Shall be <c>null</c>, if no user information is available.
        /// In this the DataAccessModeEnum passed to create the record is automatically initialized to ExclusiveReadWrite.
        /// </param>
        /// <returns>
        /// The new <see cref="IProjectRecord2"/> object for the new project.
        /// </returns>
        public IProjectRecord2 CreateNewProjectRecord(string projectName, UserInformation userInformation)
        {
            // The project data is created first. The record returned wraps that data set.
            FdtProjectDataSet projectDataSet = this.Host.FdtProjectManager.CreateProjectData(projectName, userInformation);

            return this.Host.FdtProjectManager.GetProjectRecord(projectDataSet);
        }

        /// <summary>
        /// When called deletes the project record in the active FDT project storage system.
        /// </summary>
        /// <param name="projectName">
        /// The name of the project.
        /// </param>
        public void DeleteProjectRecord(string projectName)
        {
            // The data set is looked up by name first, because the release call takes the data
            // set, not the name.
            FdtProjectDataSet projectDataSet = this.Host.FdtProjectManager.GetProjectData(projectName);

            // The record is released before the project is removed from storage.
            this.Host.FdtProjectManager.ReleaseProjectRecord(projectDataSet);
            this.Host.FdtProjectManager.DeleteProject(projectName);
        }

        /// <summary>
        /// When called provides the specific catalog data to access the available DTMs in the active
        /// FDT project storage system.
        /// </summary>
        /// <returns>
        /// The <see cref="IDTMCatalogRecord2"/> that provides the specific catalog data.
        /// </returns>
        public IDTMCatalogRecord2 GetDtmCatalogRecord()
        {
            // Created on the first call. Later calls on this adapter return the same instance,
            // with no locking around the creation.
            return this.dtmCatalogRecord2 ?? (this.dtmCatalogRecord2 = this.Host.ContextFactory.CreateDtmCatalogRecord2());
        }

        /// <summary>
        /// When called provides the ProjectRecordImpl for the given project name that can be found in the active
        /// FDT project storage system.
        /// </summary>
        /// <param name="projectName">
        /// The name of the project that will be used as an identification of the project within the active FDT project storage system.
        /// </param>
        /// <param name="userInformation">
        /// The user information that corresponds to the ProjectRecord.User element for access conflict evaluation.
        /// Shall be <c>null</c> for DataAccessModeEnum.*Read.* modes.
        /// </param>
        /// <param name="dataAccessMode">
        /// The requested DataAccessModeEnum value.
        /// </param>
        /// <param name="competitiveUser">
        /// The UserInformation descriptors of the users that demand the corresponding project with concurrent access.
        /// The access mode of value DataAccessModeEnum.ExclusiveReadWriteRevert prevents access conflicts so that
        /// competitive user arrays will always be empty.
        /// </param>
        /// <returns>
        /// The <see cref="IProjectRecord2"/> of the project found.
        /// </returns>
        /// <exception cref="FdtBusinessException">
        /// if <paramref name="projectName"/> not found in the select context.
        /// </exception>
        public IProjectRecord2 GetProjectRecord(string projectName, UserInformation userInformation, DataAccessModeEnum dataAccessMode, out UserInformation[] competitiveUser)
        {
            // Always an empty array, never null. This method reports no competing users.
            competitiveUser = new UserInformation[] { };
            // Name, user and access mode go unchanged to the project manager, which does the
            // loading.
            FdtProjectDataSet projectDataSet = this.Host.FdtProjectManager.LoadProjectData(projectName, userInformation, dataAccessMode);

            return this.Host.FdtProjectManager.GetProjectRecord(projectDataSet);
        }
    }
}
