// Stand-in for the FDT container runtime's storage adapter callback (OEMFDTContainer.Runtime.Callbacks.IDBAdapter2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>The frame's project and catalog storage as the runtime sees it.</summary>
    public interface IDBAdapter2
    {
        /// <summary>Creates a new project record.</summary>
        IProjectRecord2 CreateNewProjectRecord(string projectName, UserInformation userInformation);

        /// <summary>Deletes a project record.</summary>
        void DeleteProjectRecord(string projectName);

        /// <summary>Gets the DTM catalog record.</summary>
        IDTMCatalogRecord2 GetDtmCatalogRecord();

        /// <summary>Gets the record of an existing project.</summary>
        IProjectRecord2 GetProjectRecord(string projectName, UserInformation userInformation, DataAccessModeEnum dataAccessMode, out UserInformation[] competitiveUser);
    }
}
